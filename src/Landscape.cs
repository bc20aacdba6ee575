/*
 * Each frame, moves this object to the target's z position with x and y held at zero.
 */
using UnityEngine;

public class Landscape : MonoBehaviour {

	private Transform mTransform;
	
	public Transform target;
	
	void Awake(){
		mTransform = transform;
	}
	void Update(){
		mTransform.position = new Vector3( 0 , 0 , target.position.z);
		
	}
}
