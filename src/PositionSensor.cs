/*
 * Keeps this object 100 units ahead of the tracked player along z, at x and y zero, in every
 * frame. SetPlayer chooses which car is tracked. It also holds a list of transforms that callers
 * add to and clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class PositionSensor : MonoBehaviour {
	
		internal static PositionSensor instance;
		public Player player1;
		private float minDistance = 100;
		private Transform player1Transform;
		public Transform myTransform;
		public List<Transform> players;
		
		
		void Awake(){
			instance=this;
			myTransform=transform;
			player1Transform=transform;
		}
		
		public void AddPlayer(Transform p){
			players.Add(p);
		}
		public void ClearPlayers(){
			players.Clear();
		}
		
		public void SetPlayer(Player player){
			player1=player;
			player1Transform=player.gameObject.transform;
		}
		void Update(){
			myTransform.position=new Vector3(0,0,player1Transform.position.z+minDistance);
		}
}
