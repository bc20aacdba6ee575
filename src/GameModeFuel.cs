/*
 * Runs a fuel-limited lane-switching mode. InitWorld places the player and twenty obstacles
 * through GameManager. StartGame either shows a two-button tutorial or starts play and loads the
 * first gallon. While playing, Update raises difficulty by distance covered. On a timed tick it
 * accelerates the player while the fuel timer runs, or decelerates it once the fuel is gone, and
 * calls GameOver when speed reaches zero. GetPowerup reloads the fuel timer.
 */
using UnityEngine;
public class GameModeFuel : GameMode {
	
	public float obstacleDistanceMin;
	public float obstacleDistanceMax;
	public int randomObstacles = 0;
	
	public float instantiateObstacleDistance;
	
	public float opponentSpeed;
	public float playerSpeed;
	
	private float nextAccelerationTime;
	
	public string audioHandling;
	public string audioCrash;
	public string audioPowerup;
	
	//TUTORIAL
	
	bool tutorialPressLeft;
	bool tutorialPressRight;
	
	public GameObject btnTutorialRight;
	public GameObject btnTutorialLeft;
	public GameObject btnTutorialStartRace;
	
	public GameObject labelTutorial1;
	public GameObject labelTutorial2;
	
	public float gallonTime;
	int fuelgallon;
	float fuelTimer;
	
	bool canAccelerate;
	
	public UILabel labelSpeed;
	public UILabel labelDistance;
	
	int difficultyLevel;
	int maxLevel;
	public float[] distanceLevel;
	public float[] obstacleDistanceLevel;
	
	Player player1;

	void Awake(){
		maxLevel = distanceLevel.Length;
		instance=this;
	}

	/// <summary>
	/// Each spawned obstacle moves on its own at opponentSpeed with its sound effects switched off.
	/// The object needs both a Player and a CharacterSound component.
	/// </summary>
	void InitObstacle(Transform t){
		Player p;
		
		p = t.gameObject.GetComponent<Player>();
		t.gameObject.GetComponent<CharacterSound>().hasSFX = false;
		p.StartMoving(opponentSpeed);
		
	}
	
	public override void AddObstacle(){
		float xpos;
		int objectIndex;
		
		// Float Range includes both ends, so spacing falls anywhere in [obstacleDistanceMin,
		// obstacleDistanceMax]. Int Range excludes its top, so randomObstacles 3 gives index 0, 1
		// or 2, and a value of zero or less always uses index 0.
		float distance = UnityEngine.Random.Range(obstacleDistanceMin,obstacleDistanceMax);
		
		if(randomObstacles>0)
			objectIndex = UnityEngine.Random.Range(0,randomObstacles);
		else
			objectIndex = 0;
		if(UnityEngine.Random.Range(0, 2) == 0)
			xpos = GameManager.instance.limitLeft;
		else
			xpos = GameManager.instance.limitRight;

		Transform t = GameManager.instance.AddObstacle(objectIndex,xpos,distance);
		InitObstacle(t);
	
	}

	public override void InitWorld(){
		GameManager.instance.SetInitialObstacleDistance(instantiateObstacleDistance);

		//LOAD PLAYER
		player1 = GameManager.instance.LoadPlayer();
		GameManager.instance.SetPlayer1(player1);
		player1.initSpeed = playerSpeed;
		player1.SetPosition(new Vector3( GameManager.instance.limitRight,0,GameManager.instance.startLine ));
		
		//ADD OBSTACLES
		for(int i=0;i<20;i++)
			AddObstacle();
	}
	public override string GetScore(){
		return player1.currentDistance.ToString("N0");
	}
	
	public override string GetLeaderboardName(){
		
		return "overstreetfuelpower";
	}
	

	
	public override void Crash(){
		SetPlayerWin(false);
		SoundManager.PlaySFX(SoundManager.Load(audioCrash));
		
		
	}
	public override void PressLeft(){
		if(GameManager.instance.player1.MoveLeft())
			SoundManager.PlaySFX(SoundManager.Load(audioHandling));
	}
	
	public override void PressRight(){
		if(GameManager.instance.player1.MoveRight())
			SoundManager.PlaySFX(SoundManager.Load(audioHandling));
	}
	public override void GetPowerup(GameObject obj){
		SoundManager.PlaySFX(SoundManager.Load(audioPowerup));
		fuelgallon++;
		LoadFuelGallon();
	}
	
	void Update(){
		if(GameManager.instance.gameState == GameState.Playing){
			
			// Fuel remains while the current time has not passed fuelTimer. For example,
			// gallonTime 10 loaded at time 5 allows acceleration until time 15, and after that
			// each tick decelerates.
			canAccelerate = (Time.time<=fuelTimer);
			
			// Moves up at most one level per frame. With distanceLevel {500, 1000}, reaching 500
			// sets level 1 and makes obstacleDistanceLevel[1] the maximum spacing for later
			// obstacles.
			if(difficultyLevel < maxLevel && player1.currentDistance>= distanceLevel[difficultyLevel]){
				difficultyLevel++;
				obstacleDistanceMax = obstacleDistanceLevel[difficultyLevel];
			}
			
			if(Time.time > nextAccelerationTime){
				nextAccelerationTime = Time.time + player1.accelerationTime;
				if(canAccelerate)
					GameManager.instance.player1.AcceleratePlayer();
				else
					GameManager.instance.player1.DeceleratePlayer();
				
				// Only an exact speed of zero ends the run, checked right after this tick's speed
				// change.
				if(player1.playerSpeed == 0){
					player1.StopMoving();
					GameManager.instance.GameOver();
				}
			}
		}
		
		if(GameManager.instance.startedRace){
			labelSpeed.text = GameManager.instance.player1.playerSpeed.ToString("N0")+ " mph";
			labelDistance.text =GameManager.instance.player1.currentDistance.ToString("N0");
		}
	}
	
	public void TutorialComplete()
	{
		// PlayerPrefs.GetInt returns 0 for an unset key, so the first StartGame shows the
		// tutorial, and storing 1 here makes later runs skip it.
		PlayerPrefs.SetInt("tut" + gameMode, 1);
		
		labelTutorial1.SetActive(false);
		labelTutorial2.SetActive(true);
		
		btnTutorialStartRace.SetActive(true);

	}
	
	public override void StartGame(){
		GameManager.instance.UseDefaultInputControls();
		//if there is no tutorial
		if(PlayerPrefs.GetInt("tut" + gameMode) == 0){
			GameManager.instance.ShowTutorial(gameMode,true);
			ShowTutorial();
		}else{
			GameManager.instance.StartPlaying();
			// The first gallon is loaded when the race starts, here or from the tutorial.
			LoadFuelGallon();
		}
	}
	
	/// <summary>
	/// Restarts rather than extends the fuel window: it ends gallonTime seconds from now, however
	/// much time was left before.
	/// </summary>
	void LoadFuelGallon(){
		
		fuelTimer = (Time.time+gallonTime);
		canAccelerate = true;
	}
	
	public override void ShowTutorial(){
		labelTutorial1.SetActive(true);
	}
	
	public void PressTutorialStartGame(){
		GameManager.instance.TutorialComplete(gameMode);
		LoadFuelGallon();
	}
	public void PressTutorialMoveLeft(){
		// Both tutorial buttons must be pressed, in either order. Each is hidden after its press,
		// and the second press completes the tutorial.
		tutorialPressLeft = true;
		btnTutorialLeft.SetActive(false);
		if(tutorialPressRight)
			TutorialComplete();			
	}
	public void PressTutorialMoveRight(){
		tutorialPressRight = true;
		btnTutorialRight.SetActive(false);
		if(tutorialPressLeft)
			TutorialComplete();			
	}
	
}
