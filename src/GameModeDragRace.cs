/*
 * Runs a one-on-one drag race against a ladder of opponents saved per mode in PlayerPrefs.
 * InitWorld places the player at limitRight and the opponent at limitLeft on the start line. The
 * player speeds up only by alternating left and right presses, while Update boosts the opponent on
 * a fixed interval. Update ends the race when either car reaches raceDistance, records the result
 * and calls GameManager.GameOver. raceTime holds the start time until the race ends and its length
 * afterwards, and GetScore uses that length.
 */
using UnityEngine;

public class GameModeDragRace : GameMode {
	
	bool tutorialPressLeft;
	bool tutorialPressRight;
	
	public GameObject btnTutorialLeft;
	public GameObject btnTutorialRight;
	public GameObject btnTutorialStartRace;
	public GameObject labelTutorial1;
	public GameObject labelTutorial2;
    public float raceDistance;
	public float playerSpeed = 90f;
	
	/// <summary>
	/// Seconds between opponent boosts; a smaller value makes a faster opponent.
	/// </summary>
	float opponentAcceleration;
	float nextAccelerationTime;
	float topSpeed;
	float raceTime;
	bool scoreSaved;
    
	/// <summary>
	/// 0 before the first press, 1 after a left press, 2 after a right press.
	/// </summary>
	int lastPressSide;
    
    public Transform endpoint;

    //gui
	public UILabel labelSpeed; 
	public UILabel labelDistance;
    
	Player player2; //opponent

	private void Awake(){
		GameMode.instance = this;
        
		GameManager.instance.SetCameraSettings(20,4,20,-14);
	}
	
	/// <summary>
	/// The opponent car plays no sound effects and starts moving as soon as it is placed.
	/// </summary>
	void InitObstacle(Transform t){
        Player p = t.gameObject.GetComponent<Player>();
        t.gameObject.GetComponent<CharacterSound>().hasSFX = false;
    	
        p.StartMoving();
                
	}
	
	void AddOpponent(int opponentIndex){
		float xpos = GameManager.instance.limitLeft;
        
		Transform t = GameManager.instance.AddObstacle(opponentIndex,xpos,GameManager.instance.startLine);
		
		InitObstacle(t);
		
		player2 = t.gameObject.GetComponent<Player>();
		player2.playerSpeed = playerSpeed;
        
        // Worked values: opponent 0 gives 1 - 1/12 + 0.02 = 0.937, which is above 0.5, so it
        // becomes 0.537 seconds between boosts; opponent 11 gives 1 - 1 + 0.02 = 0.02.
        opponentAcceleration = 1f - (opponentIndex+1)/12f + 0.02f;
        
		if(opponentAcceleration > 0.5f){
			opponentAcceleration = opponentAcceleration - 0.4f;
		}
	}
    
    public override void AddObstacle(){
    }
	
	public override void InitWorld(){
		
        // When the "rst" flag is 1, the ladder restarts at opponent 0 and the saved score is
        // cleared, and then the flag clears itself.
        if(PlayerPrefs.GetInt("rst" + gameMode) == 1){
            PlayerPrefs.SetInt("rst" + gameMode, 0);
            PlayerPrefs.SetInt("cuop" + gameMode, 0);
            PlayerPrefs.SetInt("scr" + gameMode, 0);
        }
        
        GameManager.instance.SetInitialObstacleDistance(0);
		
		Player p = GameManager.instance.LoadPlayer();
        
		GameManager.instance.SetPlayer1(p);
        
		p.initSpeed = playerSpeed;
		p.SetPosition(new Vector3(GameManager.instance.limitRight,0,GameManager.instance.startLine)); //5.6 is limitRight
		
		// The saved ladder position is also the opponent's prefab index.
		AddOpponent(PlayerPrefs.GetInt("cuop" + gameMode));
		
        Instantiate(endpoint,new Vector3(0,0,1000),Quaternion.identity);
	}
     
    public override string GetScore(){
        // Each race adds its result to the saved score once, with a floor of 0. For example, with
        // topSpeed 120 and a raceTime of 30 the race adds 300 - 30 = 270.
        if(scoreSaved)
            return PlayerPrefs.GetInt("scr" + gameMode).ToString("N0");
        scoreSaved = true;
        int finalScore = PlayerPrefs.GetInt("scr" + gameMode) + (int)((-raceTime) + (topSpeed * 2.5f));
        if(finalScore < 0){
            finalScore = 0;
        }
        
        PlayerPrefs.SetInt("scr" + gameMode,finalScore);
        return finalScore.ToString("N0");
    }
    
    public override string GetLeaderboardName(){
        return "overstreetdragrace";
    }
    
	/// <summary>
	/// Only alternating presses accelerate. Left counts as the first press or after a right press,
	/// and a second left in a row is ignored.
	/// </summary>
	public override void PressLeft(){
		if(lastPressSide == 2 || lastPressSide == 0){
			lastPressSide = 1;
			GameManager.instance.player1.AcceleratePlayer();
		}
	}
	
	public override void PressRight(){
		if(lastPressSide == 1 || lastPressSide == 0){
			lastPressSide = 2;
			GameManager.instance.player1.AcceleratePlayer();
		}
	}
	
	//TUTORIAL METHODS
	
	public void TutorialComplete(){
		PlayerPrefs.SetInt("tut" + gameMode,1);
		
		labelTutorial1.SetActive(false);
		labelTutorial2.SetActive(true);
		btnTutorialStartRace.SetActive(true);
		
	}
	
    /// <summary>
    /// Input is forced to control type 0 for this mode. Both paths into the race stamp raceTime
    /// with Time.time when the race actually starts.
    /// </summary>
    public override void StartGame(){
        GameManager.instance.ForceInputControls(0);
        
		if(PlayerPrefs.GetInt("tut" + gameMode) == 0){
			GameManager.instance.ShowTutorial(gameMode,true);
			
            ShowTutorial();
		}else{
			GameManager.instance.StartPlaying();
			raceTime = Time.time;
		}
	}
	
    public override void ShowTutorial(){
        labelTutorial1.SetActive(true);
    }
    
	public void PressTutorialStartGame(){
		GameManager.instance.TutorialComplete(gameMode);
		raceTime = Time.time;
	}
    
	/// <summary>
	/// The two tutorial buttons can be pressed in either order; whichever is pressed second
	/// completes the tutorial.
	/// </summary>
	public void PressTutorialMoveLeft(){
		tutorialPressLeft = true;
		btnTutorialLeft.SetActive(false);
		
		if(tutorialPressRight){
			TutorialComplete();
		}
	}
	
	public void PressTutorialMoveRight(){
		tutorialPressRight = true;
		btnTutorialRight.SetActive(false);
		
		if(tutorialPressLeft){
			TutorialComplete();
		}
	}
	
	void Update(){
		if(GameManager.instance.startedRace){
			labelSpeed.text = GameManager.instance.player1.playerSpeed.ToString("N0") + " mph";
			labelDistance.text = GameManager.instance.player1.currentDistance.ToString("N0"); 
            
			if(GameManager.instance.gameState == GameState.Playing){
				// nextAccelerationTime starts at 0, so the opponent boosts on the first Playing
				// frame and then every opponentAcceleration seconds.
				if(Time.time > nextAccelerationTime){
					nextAccelerationTime = Time.time + opponentAcceleration;
					player2.AcceleratePlayer();
				}
				
				if(GameManager.instance.player1.playerSpeed > topSpeed){
					topSpeed = GameManager.instance.player1.playerSpeed;
				}
				
				// The player is checked first, so if both cars cross the line in the same frame,
				// the player wins.
				if(GameManager.instance.player1.currentDistance >= raceDistance){
					// raceTime holds the Time.time the race started, so this gives the race's length.
					raceTime = (Time.time) - raceTime;
					
					int opp = PlayerPrefs.GetInt("cuop" + gameMode) + 1;
					// Beating opponent 11 gives 12, which is stored as 11.
					PlayerPrefs.SetInt("cuop" + gameMode,opp < 12 ? opp : 11);
					
					// Beating any of the 12 opponents counts as a win; after the last one the
					// ladder stays there, so Next races it again.
					if(opp <= 12){
						SetPlayerWin(true);
					}
					else{
						SetPlayerWin(false);
					}
                    
					// Both cars are stopped before GameOver so that neither keeps moving behind
					// the results window.
					GameManager.instance.player1.StopMoving();
					player2.StopMoving();
                    
					GameManager.instance.GameOver();
				}
				else if(player2.currentDistance >= raceDistance){
					raceTime = (Time.time) - raceTime;
					SetPlayerWin(false);

					GameManager.instance.player1.StopMoving();
					player2.StopMoving();
					
					GameManager.instance.GameOver();
				}
			}
		}
	}
}
