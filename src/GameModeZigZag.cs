/*
 * Runs a zigzag lane-switching mode. InitWorld places the player at the start line in the right
 * lane and spawns twenty self-moving opponents at random spacing and lanes. StartGame either shows
 * a tutorial that needs one left and one right press or starts play immediately. While playing,
 * the player speeds up one step every 0.2 seconds, and the labels show speed and distance once the
 * race has started.
 */
using UnityEngine;

public class GameModeZigZag : GameMode {
	
	public float obstacleDistanceMin;
	public float obstacleDistanceMax;
	public int randomObstacles = 0;
	
	public float instantiateObstacleDistance;
	
	public float opponentSpeed;
	public float playerSpeed;
	
	private float nextAccelerationTime;
	
	public string audioHandling;
	public string audioCrash;
	
	//TUTORIAL
	bool tutorialPressLeft;
	bool tutorialPressRight;
	
	public GameObject btnTutorialRight;
	public GameObject btnTutorialLeft;
	public GameObject btnTutorialStartRace;
	
	public GameObject labelTutorial1;
	public GameObject labelTutorial2;
	
	public UILabel labelSpeed;
	public UILabel labelDistance;
	
	Player player1;

	void Awake(){
		// Registers this object as GameMode.instance, which GameOverManager uses to reach the
		// game-over labels.
		instance=this;
	}
	
	void InitObstacle(Transform t){
		
		Player p;
		
		p = t.gameObject.GetComponent<Player>();
		// Opponents are started at opponentSpeed and silenced. Both the Player and the
		// CharacterSound components must be present on the spawned object.
		t.gameObject.GetComponent<CharacterSound>().hasSFX = false;
		p.StartMoving(opponentSpeed);
		
	}
	public override void AddObstacle(){
		
		float xpos;
		int objectIndex;
		
		// Spacing is a float drawn from the inclusive obstacleDistanceMin to obstacleDistanceMax
		// range. The prefab index excludes randomObstacles itself, so a value of 2 gives 0 or 1.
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
		// Initial spacing must be set before any obstacle is added below.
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
		// The distance is rounded to a whole number with group separators, so 987.5 becomes 988.
		return player1.currentDistance.ToString("N0");
	}
	public override string GetLeaderboardName(){
			
		return "overstreetzigzag";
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
	
	void Update(){
		if(GameManager.instance.gameState == GameState.Playing){
			if(Time.time > nextAccelerationTime){
				// The timer caps acceleration at one step per 0.2 seconds, and no branch here ever
				// slows the player.
				nextAccelerationTime = Time.time + 0.2f;
				GameManager.instance.player1.AcceleratePlayer();
			}
		}
		
		if(GameManager.instance.startedRace){
			labelSpeed.text = GameManager.instance.player1.playerSpeed.ToString("N0")+ " mph";
			labelDistance.text =GameManager.instance.player1.currentDistance.ToString("N0");
		}
	}
	
	public void TutorialComplete()
	{
		// An unset PlayerPrefs key reads as 0, so the tutorial shows until this stores 1 for the
		// mode.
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
		}
	}
	public override void ShowTutorial(){
		labelTutorial1.SetActive(true);
	}
	public void PressTutorialStartGame(){
		GameManager.instance.TutorialComplete(gameMode);
	}
	public void PressTutorialMoveLeft(){
		// Each tutorial button hides after its press, and the second of the two completes the
		// tutorial.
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
