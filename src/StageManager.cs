/*
 * Registers itself as the static instance on Awake; it holds no other state.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {
	internal static StageManager instance;
	
	void Awake () {
		instance=this;
	}
}
