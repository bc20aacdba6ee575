/*
 * Hands a touching car's collider to this powerup's own player.
 */
using UnityEngine;

public class PowerupCollider : MonoBehaviour {
		
		public Player player;
		
		void OnTriggerEnter (Collider other) {
			if(other.gameObject.tag=="PlayerCollider"){
				player.GetPowerup(other);
			}
		}
}
