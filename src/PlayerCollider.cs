/*
 * Routes trigger hits by tag: another car's collider counts as a crash, and a powerup collider as
 * a pickup.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour {
		
		public Player player;
		
		void OnTriggerEnter (Collider other) {
			if(other.gameObject.tag=="PlayerCollider"){
				player.CrashedPlayer(other);
			}else if(other.gameObject.tag=="PowerupCollider"){
				player.GetPowerup(other);
			}
		}
}
