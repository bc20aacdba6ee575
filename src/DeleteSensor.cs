/*
 * Trigger volume that removes objects passing it. Ground sensors are removed only when
 * deleteGround is set. Objects tagged PlayerCollider or PowerupCollider are scored through
 * GameManager and handed back to WorldGenerator.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections;

public class DeleteSensor : MonoBehaviour {

	// assets pool
	PathologicalGames.SpawnPool assetsPool;

	public bool deleteGround;

	void Awake () {
	
	}

	//
	// AddObstacle
	//
	IEnumerator AddObstacle(GameObject gob){
		yield return new WaitForSeconds(1.5f);

		gob.SendMessage("ResetObstacle");
		WorldGenerator.instance.DestroyObstacle (gob.transform);
	}

	//
	// OnTriggerEnter
	//
	void OnTriggerEnter(Collider other) {
		if (deleteGround) {
			if (other.gameObject.tag == "sensorGround") {
				// add points
				GameManager.instance.AddGround();
				WorldGenerator.instance.DestroyObstacle (other.gameObject.transform);
			}
		}
		
		if (other.gameObject.tag == "PlayerCollider" || other.gameObject.tag == "PowerupCollider") {
			// The tagged collider is a child, and its parent must carry a Player. A parent that
			// can't despawn yet gets ReachDeleteSensor instead of being removed.
			GameObject obstacle = other.gameObject.transform.parent.gameObject;

			if (obstacle.GetComponent<Player>().canDespawn){
				GameManager.instance.AddObstacle();
				WorldGenerator.instance.DestroyObstacle (obstacle.transform);
			}else{
				obstacle.SendMessage("ReachDeleteSensor");
			}
		}
	}
}
