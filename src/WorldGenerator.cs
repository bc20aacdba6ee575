/*
 * Spawns ground pieces and obstacle cars from the pool named AssetsPool under CenterAnchor. Each
 * new piece is placed relative to the last one spawned. Ground pieces follow each other at
 * groundDistance intervals. Obstacles are placed no nearer than instantiateObstacleDistance ahead
 * of GameManager's player1. Every obstacle prefab carries a Player, which is marked as CPU.
 */
using UnityEngine;
using PathologicalGames;

public class WorldGenerator : MonoBehaviour {
		
		internal static WorldGenerator instance;
		
		public Transform CenterAnchor;
		public Transform[] groundPrefab;
		public float initialGroundPos;
		public float groundPosY;
		
		private Transform lastGround;
		public float groundDistance=157.9f;
		public float lastObstacleHeight=0;
		private Transform lastObstacle;
		public float initialObstaclePos=400.0f;
		public float instantiateObstacleDistance=160.0f;
		public float obstacleDistance=16f;
		public float obstacleDistanceMin=16.0f;
		public float obstacleDistanceMax=26.0f;
		public int maxPerGroup=2;
		private float farObstacle =0;
		private int groupCount=0;
		private PathologicalGames.SpawnPool assetsPool;
		
		void Awake () {
			instance=this;
			assetsPool=PathologicalGames.PoolManager.Pools["AssetsPool"];
		}
		public void DestroyObstacle (Transform t) {
			// Returns the obstacle to the pool, with 2 passed as the delay.
			assetsPool.Despawn (t, 2);
		}
		public void GenerateStart () {
			farObstacle=0;
			// Four pieces: the first at initialGroundPos and each later one groundDistance beyond
			// the previous one.
			AddGround(0);
			AddGround(0);
			AddGround(0);
			AddGround(0);
		}

		public void AddGround (int groundType) {
			float pos;
			if(lastGround!=null){
				pos=lastGround.localPosition.z+groundDistance;
			}else{
				pos=initialGroundPos;
			}
			lastGround = assetsPool.Spawn(groundPrefab[groundType],Vector3.zero, Quaternion.identity );
			lastGround.parent=CenterAnchor;
			lastGround.localPosition=new Vector3(0,groundPosY,pos);
		}
		public Transform AddObstacle (int obstacleType) {
			return AddObstacle(obstacleType,0,0);
		}
		public Transform AddObstacle (int obstacleType, float xpos) {
			return AddObstacle(obstacleType,xpos,0);
		}
		public Transform AddObstacle (int obstacleType, float xpos,float dist) {
			float pos;
			if(lastObstacle!=null){
				// A dist of zero means a random gap from 16 to 26 with the defaults.
				if(dist==0){
					dist=Random.Range(obstacleDistanceMin,obstacleDistanceMax);
				}
				// With the player at z 100, the threshold is 260. A last obstacle at 200 puts the
				// new one at 260, and a last obstacle at 300 puts it at 300 plus the gap.
				if(lastObstacle.position.z < GameManager.instance.player1.GetPosition().z + instantiateObstacleDistance){
					pos=(GameManager.instance.player1.GetPosition().z + instantiateObstacleDistance);
				}else{
					pos=lastObstacle.localPosition.z+dist;
				}
			}else{
				pos=GameManager.instance.player1.GetPosition().z + instantiateObstacleDistance;
			}
			
			lastObstacle= assetsPool.Spawn(GameMode.instance.obstaclePrefab[obstacleType],Vector3.zero, Quaternion.identity );
			// The prefab must have a Player component; isCPU keeps its crashes from being reported
			// as the player's.
			Player player = lastObstacle.gameObject.GetComponent<Player>();
			player.isCPU=true;
			lastObstacle.parent=CenterAnchor;
			lastObstacle.position= new Vector3(xpos,0,pos);

			return lastObstacle;
		}
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
}
