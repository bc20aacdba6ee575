/*
 * Base for car sounds; movement calls do nothing unless overridden.
 */
using UnityEngine;

public class CharacterSound : MonoBehaviour {
	public bool hasSFX;
	
	public virtual void StartMovement () {

	}
	public virtual void StopMovement () {
	
	}
}
