/*
 * Moves a car forward along z in each physics step at playerSpeed, and sideways toward a lane
 * limit while a turn direction is set. The same component drives the human car and obstacle cars,
 * which are marked with isCPU. Trigger hits reach it through PlayerCollider and PowerupCollider,
 * which call CrashedPlayer or GetPowerup. A crash stops the car, plays one of two crash animations
 * at random, and reports to GameManager only for a non-CPU car. The chosen colour index is stored
 * in PlayerPrefs under a key built from playerType. Movement happens only after StartMoving clears
 * stopped, and only while GameManager's state is Playing.
 */
using UnityEngine;
using PathologicalGames;

public class Player : MonoBehaviour {
		public PlayerType playerType;
		public float playerHandlingSpeed=0.2f;
		public float initSpeed=5;
		public float minSpeed=5;
		public float maxSpeed=180;
		public float accelerationSpeed=0.1f;
		public float accelerationTime=0.2f;
		public float breakSpeed = 1;
		public Material customMaterial;
		public Renderer carRenderer;
		public Vector3[] colorRef;
		public float playerDirection;
		public float playerSpeed;
		public Transform playerTransform;
		public bool stopped;
		public bool isCPU;
		public bool canDespawn=true;
		/// <summary>
		/// Speed thresholds that the car sound compares against playerSpeed, in order, to pick a
		/// pitch band.
		/// </summary>
		public int[] gearRatio;
		public float currentDistance;
		public GameObject childObj;
		private float initialDistance;
		private float moveX;
		private CharacterSound characterSound;
		private PlayerAnimator animator;
		private float distanceFactor = 0.3f;
		/// <summary>
		/// Guards the crash and powerup handlers so each runs once per car; StartMoving sets it
		/// true.
		/// </summary>
		private bool isAlive=false;
		
		void Awake () {
				playerTransform=transform;
				animator = gameObject.GetComponent<PlayerAnimator>();
				characterSound=gameObject.GetComponent<CharacterSound>();
		}
		public void SetPlayerType(){
		}
		public void Init () {
				CharacterDataCar cdc=gameObject.GetComponent<CharacterDataCar>();
				cdc.Init();
				// With handlingPercent 50 and speedPercent 50, the car gets a handling factor of
				// 0.5 and gains 1.0 speed per AcceleratePlayer call.
				playerHandlingSpeed=cdc.handlingPercent * 0.01f;
				accelerationSpeed=cdc.speedPercent * 0.02f;
		}
		public void ResetObstacle(){
			stopped = true;
		}
		
		public void ReachDeleteSensor(){
		}
		
		public Vector3 GetPosition(){
			return playerTransform.position;
		}
		public void StopMoving(){
			stopped=true;
			playerSpeed = 0;
			characterSound.StopMovement();
		}
		/// <summary>
		/// Floors speed at minSpeed rather than zero, and reports to GameManager on every call that
		/// lands below the floor, not just the first.
		/// </summary>
		public void DecSpeed(float s){
			playerSpeed -= s;
			if(playerSpeed < minSpeed){
				playerSpeed = minSpeed;
				GameManager.instance.PlayerReachedMinSpeed(gameObject);
			}
		}
		private Color CreateColor(float r,float g,float b){
			// Scales each 0 to 255 channel so that 255 becomes about 1, with full alpha.
			return new Color(r*0.003921569f,g*0.003921569f,b*0.003921569f,1);
		}
		public void LoadNextColor(){
			
			// Steps the stored index up by one and clamps it at 13; LoadPreviousColor clamps at 0.
			// colorRef must hold an entry for every index reached.
			int n=PlayerPrefs.GetInt("gcharntx"+(int)playerType+"_cc")+1;
			if(n>13){
				n=13;
			}
			SetColor(n);
		}
		public void LoadPreviousColor(){
			int n=PlayerPrefs.GetInt("gcharntx"+(int)playerType+"_cc")-1;
			if(n<0){
				n=0;
			}
			SetColor(n);
		}
		public int GetColorNumber(){
			return PlayerPrefs.GetInt("gcharntx"+(int)playerType+"_cc");
		}
		public void LoadColor(){
			SetColor(PlayerPrefs.GetInt("gcharntx"+(int)playerType+"_cc"));
		}
		public Vector3 GetColor(){
			return colorRef[PlayerPrefs.GetInt("gcharntx"+(int)playerType+"_cc")];
		}
		public void SetColor(int n){
			if(carRenderer.material!=customMaterial){
				carRenderer.material=customMaterial;
			}
			// Writes the colour first, then saves the index, so LoadColor, GetColor and
			// GetColorNumber read back the index just applied.
			carRenderer.material.color=CreateColor(colorRef[n].x,colorRef[n].y,colorRef[n].z);
			PlayerPrefs.SetInt("gcharntx"+(int)playerType+"_cc",n);
		}
		
		public void SetPosition(Vector3 p){
			playerTransform.position=p;
		}
		public void StartMoving(){
			StartMoving(initSpeed);
		}
		public void StartMoving(float speed){
			playerSpeed = speed;
			isAlive=true;
			stopped = false;
			characterSound.StartMovement();
		}
		/// <summary>
		/// At or past the left limit nothing changes and false is returned; otherwise FixedUpdate
		/// keeps the turn going until the limit is reached.
		/// </summary>
		public bool MoveLeft () {
			if(playerTransform.position.x>GameManager.instance.limitLeft){
				playerDirection=-1;
				animator.PlayAnimation(PlayerAnimation.TurnLeft,true);
				return true;
			}
			return false;
		}
		public bool MoveRight () {
			if(playerTransform.position.x<GameManager.instance.limitRight){
				playerDirection=1;
				animator.PlayAnimation(PlayerAnimation.TurnRight,true);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Unlike DecSpeed, this floors speed at zero and sends no notice.
		/// </summary>
		public void DeceleratePlayer () {
			playerSpeed-=accelerationSpeed;
			if(playerSpeed<0){
				playerSpeed=0;
			}
		}
		public void AcceleratePlayer () {
			playerSpeed+=accelerationSpeed;
			if(playerSpeed>maxSpeed){
				playerSpeed=maxSpeed;
			}
		}
		
		/// <summary>
		/// Runs on the other car of a collision and reports PlayerCrash only when this car is the
		/// player's.
		/// </summary>
		public void CrashedByPlayer (GameObject p) {
			// Clearing isAlive here means that when this car's own trigger later fires for the
			// same contact, CrashedPlayer skips it.
			isAlive=false;
			StopMoving();
			if(UnityEngine.Random.Range(0,2)==0){
				animator.PlayAnimation(PlayerAnimation.Crash);
			}else{
				animator.PlayAnimation(PlayerAnimation.CrashAlt);
			}
			if(!isCPU){
				GameManager.instance.PlayerCrash();
			}
		}
		
		public void CrashedPlayer (Collider other) {
			// Both cars' triggers fire for one contact; the first one handled marks both cars
			// dead, so the second does nothing.
			if(isAlive){
				isAlive=false;
				StopMoving();
				// The other collider must carry PlayerCollider; PlayerCollider's tag check is what
				// routes contacts here.
				Player p = other.gameObject.GetComponent<PlayerCollider>().player;
				if(UnityEngine.Random.Range(0,2)==0){
					animator.PlayAnimation(PlayerAnimation.Crash);
				}else{
					animator.PlayAnimation(PlayerAnimation.CrashAlt);
				}
				p.CrashedByPlayer(gameObject);
				if(!isCPU){
					GameManager.instance.PlayerCrash();
				}
			}
		}
		
		public void GetPowerupObj (GameObject obj) {
			GameManager.instance.GetPowerup(obj);
		}
		
		/// <summary>
		/// Reached from PlayerCollider when the other object is tagged PowerupCollider, and from
		/// PowerupCollider with the car's collider. Only a collider without PlayerCollider passes
		/// the check, so the powerup's own Player is marked dead and reports itself to GameManager
		/// once.
		/// </summary>
		public void GetPowerup (Collider other) {
			if(other.gameObject.GetComponent<PlayerCollider>()==null){
				Player owner = other.gameObject.GetComponent<PowerupCollider>().player;
				if(owner.isAlive){
					owner.isAlive=false;
					owner.GetPowerupObj(owner.gameObject);
				}
			}
		}
		void FixedUpdate(){
			if(GameManager.instance!=null){
				if(GameManager.instance.gameState==GameState.Playing && !stopped){
					// With handling 0.2, speed 50, direction 1 and a step of 0.02 s, the car moves
					// 0.2 along x and 1.0 along z.
					playerTransform.position+= new Vector3(playerHandlingSpeed*playerSpeed * playerDirection * Time.deltaTime,0,playerSpeed*Time.deltaTime);
					if(playerDirection==1f){
						// On reaching the limit, x is clamped to it, the turn ends, and the
						// straighten animation plays.
						if(playerTransform.position.x>=GameManager.instance.limitRight){
							playerDirection=0;
							playerTransform.position=new Vector3(GameManager.instance.limitRight,playerTransform.position.y,playerTransform.position.z);
							animator.PlayAnimation(PlayerAnimation.TurnRightBack,false);
						}
					}
					if(playerDirection==-1f){
						if(playerTransform.position.x<=GameManager.instance.limitLeft){
							playerDirection=0;
							playerTransform.position=new Vector3(GameManager.instance.limitLeft,playerTransform.position.y,playerTransform.position.z);
							animator.PlayAnimation(PlayerAnimation.TurnLeftBack,false);
						}
					}
					// At z 1000 the distance is 300 minus initialDistance.
					currentDistance = distanceFactor * playerTransform.position.z - initialDistance;
				}
			}
		}
}
