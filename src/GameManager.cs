/*
 * Runs one race scene around the active GameMode. Awake switches on one mode object chosen by the
 * saved "gmode". Start builds the world, lets that mode set up the players, aims the camera, and
 * then calls the mode's StartGame, which in the drag race either calls StartPlaying or shows a
 * tutorial first. During play, input and crashes are forwarded to GameMode.instance only while
 * gameState is Playing and the game is not paused. GameOver runs once per race and may insert a
 * rate prompt; a coroutine then shows the win or game-over panel, pays cash, stops Everyplay, and
 * finally sets Time.timeScale to 0, which the scene-loading methods undo.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Of these states, the code shown sets only Playing (in StartPlaying) and GameOver (in GameOver).
/// </summary>
public enum GameState{
	Menu,
	Playing,
	Reward,
	Power,
	GameOver
}

public class GameManager : MonoBehaviour {
	public FollowCamera gameCamera;
	
	internal static GameManager instance;
	
	GameObject playerObj;
	
	///GUI
	CModalWindow currentModal;
	CModalWindow previousModal;
	
	public Player player1;
	public float limitLeft = -5.6f;
	public float limitRight = 5.6f;
	public GameState gameState;
	public bool startedRace;
	
	/// <summary>
	/// Character prefabs, indexed either by the saved "gchar" value or by a PlayerType cast to int
	/// in LoadPlayer.
	/// </summary>
	public Transform[] players;
	
	internal int currentScore;
	internal int currentCoins;
    public int maxgroundtypes;
	
	public TimerEvent timerDecreaseSpeed;
	
	public float startLine = 11.38681f;
	public float decreaseSpeed = 1f;
    
    /// <summary>
    /// Divisor that turns a race score into cash: a score of 270 pays 270 / 80 = 3.375.
    /// </summary>
    public float coinsWinner = 80f;
    
    public GameObject panelPause;
    
    public GameObject panelGameOver;
    public GameObject panelRate;
    /// <summary>
    /// One object per mode, in the order Traffic, DragRace, ZigZag, FuelPower, matching the
    /// branches in Awake.
    /// </summary>
    public GameObject[] gameModeObj;
    
    /// <summary>
    /// Blocks PressLeft, PressRight and PressPause. It is set by PauseGame, and also by GameOver so
    /// that input stops once a race ends.
    /// </summary>
    public bool isGamePaused;
	
	#region Unity functions

	public void Awake()
	{
		// Set before any mode object is switched on, because a mode's Awake (the drag race's calls
		// SetCameraSettings) uses GameManager.instance.
		instance = this;
        
        // Only one mode object is activated; a saved value that matches none of the four leaves
        // all of them off.
        if(PlayerPrefs.GetInt("gmode") == (int) GameModeType.Traffic)
            gameModeObj[0].SetActive(true);
        else if(PlayerPrefs.GetInt("gmode") == (int) GameModeType.DragRace)
            gameModeObj[1].SetActive(true);
        else if(PlayerPrefs.GetInt("gmode") == (int) GameModeType.ZigZag)
            gameModeObj[2].SetActive(true);
        else if(PlayerPrefs.GetInt("gmode") == (int) GameModeType.FuelPower)
            gameModeObj[3].SetActive(true);
	}
	
	void Start () {
        
        WorldGenerator.instance.GenerateStart();
        
        // Order matters: in the drag race, InitWorld creates player1 and registers it through
        // LoadPlayer and SetPlayer1, so setting the camera target and calling player1.Init must
        // come after it.
        GameMode.instance.InitWorld();
        
        //set the camera target
        gameCamera.SendMessage("SetTarget",player1.playerTransform);
		player1.Init();
		
		player1.LoadColor();
        
        GameMode.instance.StartGame();

        AdsManager.CacheGameOverAds();
	}
    
    public void UseDefaultInputControls(){
        InputManager.instance.UseDefaultControls();
    }
    
    public void ForceInputControls(int controlType){
        InputManager.instance.ForceControls(controlType);
    }
    
    public void PressLeft(){
        if(gameState == GameState.Playing && !isGamePaused){
            GameMode.instance.PressLeft();
        }
    }
    
    public void PressRight(){
        if(gameState == GameState.Playing && !isGamePaused){
            GameMode.instance.PressRight();
        }
    }
    
    public void PressCenter(){
        
    }
    
    public void PressPause(){
        if(gameState == GameState.Playing && !isGamePaused){
            PauseGame();
        }
    }
    
	#endregion 	
    
    /// <summary>
    /// Shows the game-over results after f seconds; ShowGameOverOrWin starts it with 0.6.
    /// </summary>
    IEnumerator GameOverWindow(float f){
        yield return new WaitForSeconds(f);
        
        // The Everyplay button is shown only when the remote "evpl" variable exists and equals 1;
        // otherwise it is hidden.
        if(VPrizes.VPrizes.GetVar("evpl") != null && GameMode.instance.gameoverBtnEveryplay != null)
            GameMode.instance.gameoverBtnEveryplay.SetActive(VPrizes.VPrizes.GetVarInt("evpl") == 1);
        else if(GameMode.instance.gameoverBtnEveryplay != null)
            GameMode.instance.gameoverBtnEveryplay.SetActive(false);
        
        GameMode.instance.gameOverPanel.SetActive(true);
        
        // float.Parse's default styles accept the group separators that the "N0" format adds. With
        // coinsWinner 80, a score of 270 adds 3.375 cash, and ShowCoins shows 3.
        float coins = float.Parse(GameMode.instance.GetScore());
        
        if(coins > 0){
            coins = coins / coinsWinner;
            CashManager.instance.AddWonCash(coins);
        }
        
        GameOverManager.instance.ShowCoins((int)coins);
        
        yield return new WaitForSeconds(0.5f);
        
        if(PlayerPrefs.GetInt("gamevideodisabled") == 0){
            Everyplay.SetMetadata("gamemode", GameMode.instance.title); 
            // GetScore is called again here; drag race saves its score back only once per race.
            Everyplay.SetMetadata("score", (int) (float.Parse(GameMode.instance.GetScore()))); 
            Everyplay.StopRecording();
        }
        
        // Counts game overs and shows ads on every Nth one, where N is "timestoshowgoads". With N
        // = 3, the third game over shows ads and resets the count to 0; with N unset (0), the
        // check passes every time.
        PlayerPrefs.SetInt("timesgameover", PlayerPrefs.GetInt("timesgameover") + 1);
        if(PlayerPrefs.GetInt("timesgameover") >= PlayerPrefs.GetInt("timestoshowgoads")){
            PlayerPrefs.SetInt("timesgameover", 0);
            AdsManager.ShowGameOverAds();
        }
        
        yield return new WaitForSeconds(0.2f);
        // Time is frozen last because WaitForSeconds runs on scaled time, so freezing any earlier
        // would leave this coroutine waiting forever.
        Time.timeScale = 0;
    }
    
    /// <summary>
    /// The same sequence as GameOverWindow, but it uses WinManager and the win panel and does not
    /// count toward ads.
    /// </summary>
    IEnumerator WinWindow(float f){ 
        yield return new WaitForSeconds(f);
        
        if(VPrizes.VPrizes.GetVar("evpl") != null && GameMode.instance.winBtnEveryplay != null)
            GameMode.instance.winBtnEveryplay.SetActive(VPrizes.VPrizes.GetVarInt("evpl") == 1);
        else if(GameMode.instance.winBtnEveryplay != null)
            GameMode.instance.winBtnEveryplay.SetActive(false);
        
        GameMode.instance.winPanel.SetActive(true);
        
        float coins = float.Parse(GameMode.instance.GetScore());
        
        if(coins > 0){
            coins = coins / coinsWinner;
            CashManager.instance.AddWonCash(coins);
        }
        
        WinManager.instance.ShowCoins((int)coins);
        
        yield return new WaitForSeconds(0.5f);
        
        if(PlayerPrefs.GetInt("gamevideodisabled") == 0){
            Everyplay.SetMetadata("gamemode", GameMode.instance.title); 
            Everyplay.SetMetadata("score", (int) (float.Parse(GameMode.instance.GetScore()))); 
            
            Everyplay.StopRecording();
        }
        
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 0;
    }
    
	public void GameOver()
	{
        // Guards against a second crash or finish in the same race running the end sequence twice.
        if(gameState != GameState.GameOver){
            
            gameState = GameState.GameOver;
            
            if(GameMode.instance.PlayerWonGame()){
				// This is the first GetScore call of the race, so in the drag race it is the call
				// that saves the new total.
				WinManager.instance.SetScore(GameMode.instance.GetScore());
			}else{
				GameOverManager.instance.SetScore(GameMode.instance.GetScore());
			}
            
            isGamePaused = true;
            
            // The per-mode counter "pt"+mode rises by one on each game over until it equals the
            // remote value of the same name, and after that every game over goes through
            // ShowUnlockCharacter. With a remote value of 3, the fourth game over is the first to
            // reach it.
            if(VPrizes.VPrizes.GetVar("pt" + GameMode.instance.gameMode) != null && PlayerPrefs.GetInt("pt" + GameMode.instance.gameMode) == VPrizes.VPrizes.GetVarInt("pt" + GameMode.instance.gameMode)){
                ShowUnlockCharacter();
            }else{
                PlayerPrefs.SetInt("pt" + GameMode.instance.gameMode, PlayerPrefs.GetInt("pt" + GameMode.instance.gameMode) + 1);
                
                ShowGameOverOrWin();
            }
        }
        
	}
    
    /// <summary>
    /// Opens the store page for Google Play or Amazon (nothing for other stores), then continues to
    /// the results window.
    /// </summary>
    public void RateGame(){
        if(VPrizes.VPrizes.currentStore == VPrizes.VPrizesPlatform.GooglePlay){
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvinor.overstreet");
        }else if(VPrizes.VPrizes.currentStore == VPrizes.VPrizesPlatform.AmazonStore){
            Application.OpenURL("amzn://apps/android?p=com.obvinor.overstreet");
        }
        
        ShowGameOverOrWin();
    }
    
    /// <summary>
    /// Builds a Facebook feed dialog URL, with the text, the link and the redirect each
    /// URL-escaped.
    /// </summary>
    string GetShareFBString(string t, string link){
        return "https://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&display=popup&description=" + WWW.EscapeURL(t) + "&link=" + WWW.EscapeURL(link) + "&redirect_uri=" + WWW.EscapeURL("http://studio.example/fbpage/");
    }
    
    /// <summary>
    /// Shares only on the Google Play and Amazon stores; on any other store nothing happens.
    /// </summary>
    public void ShareGame(int score){
        string t = score + " on #overstreet " + GameMode.instance.title + " @examplestudio";
        
        if(VPrizes.VPrizes.currentStore == VPrizes.VPrizesPlatform.GooglePlay){
            EtceteraAndroid.showWebView(GetShareFBString(t +" #GooglePlay", "http://bit.ly/15DU8no"));
        }
        else if(VPrizes.VPrizes.currentStore == VPrizes.VPrizesPlatform.AmazonStore){
            EtceteraAndroid.showWebView(GetShareFBString(t + " #AmazonAppStore", "amzn://apps/android?p=com.obvinor.overstreet"));
        }
    }
    
    /// <summary>
    /// Shows the rate prompt unless PressRateToUnlock has already stored 538 in "gcharntx1".
    /// </summary>
    public void ShowUnlockCharacter(){
        if(PlayerPrefs.GetInt("gcharntx1") != 538){
            panelRate.SetActive(true);
            FlurryAnalyticsAndroid.logEvent("SHOW RATE to unlock character");
        }else{
            ShowGameOverOrWin();
        }
    }
    
    public void PressRateToUnlock(){
        panelRate.SetActive(false);
        RateGame();

        FlurryAnalyticsAndroid.logEvent("RATED to unlock characters");
        
        PlayerPrefs.SetInt("gcharntx1", 538);
    }
    
    private void ShowGameOverOrWin(){
        if(GameMode.instance.PlayerWonGame()){
            StartCoroutine(WinWindow(0.6f));
        }else{
            StartCoroutine(GameOverWindow(0.6f));
        }
    }
    
    /// <summary>
    /// Declining only logs and continues; no marker is stored, so the prompt returns at the next
    /// qualifying game over.
    /// </summary>
    public void PressCancelToUnlock(){
        panelRate.SetActive(false);
        FlurryAnalyticsAndroid.logEvent("CANCEL RATE to unlock character");

        ShowGameOverOrWin();
    }
    
    #region PUBLIC FUNCTIONS
    
    public void PlayerReachedMinSpeed(GameObject po){
        
    }
    
    /// <summary>
    /// A TimerDecreaseSpeed event lowers player1's speed by decreaseSpeed; StartPlaying starts that
    /// timer.
    /// </summary>
    public void TimerEvent(TimerType t){
        
        switch(t){
            case TimerType.TimerDecreaseSpeed:
                player1.DecSpeed(decreaseSpeed);
                break;
        }
    }
    
    /// <summary>
    /// The mode applies the powerup's effect first, and WorldGenerator then removes the object.
    /// </summary>
    public void GetPowerup(GameObject obj){
        GameMode.instance.GetPowerup(obj);
        
        WorldGenerator.instance.DestroyObstacle(obj.transform);
    }
    
    /// <summary>
    /// Crashes after the race has ended are ignored. Otherwise the mode reacts, the camera shakes
    /// for 0.4 seconds, and the race ends.
    /// </summary>
    public void PlayerCrash(){
        if(gameState == GameState.GameOver){
            
        }else{
            GameMode.instance.Crash();
            
            StartCoroutine(gameCamera.ShakeGround(0.4f,0.06f));
            
            GameOver();
        }
    }
    
    public Transform AddObstacle(int obstacleType, float xpos, float dist){
        return WorldGenerator.instance.AddObstacle(obstacleType,xpos,dist);
    }
    
    public Transform AddObstacle(int obstacleType, float xpos){
        return WorldGenerator.instance.AddObstacle(obstacleType,xpos);
    }
    
    public void AddObstacle(){
        GameMode.instance.AddObstacle();
    }
    
    public void SetInitialObstacleDistance(float f){
        WorldGenerator.instance.instantiateObstacleDistance = f;
    }
    
	public void AddGround()
	{
        // Random.Range with ints excludes its upper bound, so the ground type is 0 to
        // maxgroundtypes - 1.
        int groundType = UnityEngine.Random.Range(0, maxgroundtypes);
        WorldGenerator.instance.AddGround(groundType);
	}
	
	public void SetPlayer1(Player p){
		player1 = p;
		playerObj = p.gameObject;
	}
    
    /// <summary>
    /// Instantiates the saved "gchar" character at the origin; callers move it afterwards, as the
    /// drag race does with SetPosition.
    /// </summary>
    public Player LoadPlayer(){
        Transform player = Instantiate(players[PlayerPrefs.GetInt("gchar")],Vector3.zero,Quaternion.identity) as Transform; 
    
        return player.gameObject.GetComponent<Player>();
    }
    
    public Player LoadPlayer(PlayerType playerType){
        Transform player = Instantiate(players[(int)playerType],Vector3.zero,Quaternion.identity) as Transform; 
    
        return player.gameObject.GetComponent<Player>();
    }
    
    /// <summary>
    /// Everyplay calls here and in the other recording steps are skipped whenever
    /// "gamevideodisabled" is nonzero.
    /// </summary>
    public void PauseGame(){
        if(!isGamePaused){
            
            if(PlayerPrefs.GetInt("gamevideodisabled") == 0)
                Everyplay.PauseRecording();
            
            Time.timeScale = 0;
            
            panelPause.SetActive(true);
            isGamePaused = true;
        }
    }
    
    public void GotoMenu(){
        // Time.timeScale carries over into the loaded scene, so it is reset here from the 0 left
        // by pausing or by the results windows.
        Time.timeScale = 1;
        Application.LoadLevel("Menu");
    }
    
    public void PlayNext(){
        Time.timeScale = 1;
        Application.LoadLevel("Game");
    }
        
    public void PlayAgain(){
        Time.timeScale = 1;
        Application.LoadLevel("Game");
    }
    
    public void UnpauseGame(){
        panelPause.SetActive(false);
        isGamePaused = false;
        
        Time.timeScale = 1;
        
        if(PlayerPrefs.GetInt("gamevideodisabled") == 0)
            Everyplay.ResumeRecording();
    }
    
    /// <summary>
    /// Only the active mode's tutorial panel is toggled; gm is not used.
    /// </summary>
    public void ShowTutorial(GameModeType gm, bool vis){
        GameMode.instance.tutorialPanel.SetActive(vis);
    }
    
    public void SetCameraSettings(float distance, float height, float angle, float angleY){
        gameCamera.SetDistance(distance);
        gameCamera.SetAngle(angle);
        gameCamera.SetAngleY(angleY);
        gameCamera.SetHeight(height);
    }

    public void TutorialComplete(GameModeType gm){
        ShowTutorial(gm, false);
        StartPlaying();
    }
    
    /// <summary>
    /// Setting Playing is what lets the input methods through; the speed-decay timer and recording
    /// also start here.
    /// </summary>
    public void StartPlaying(){
        gameState = GameState.Playing;
        
        player1.StartMoving();
        timerDecreaseSpeed.StartTimer();
        
        startedRace = true;
        
        if(PlayerPrefs.GetInt("gamevideodisabled") == 0)
            Everyplay.StartRecording();
        
    }
    
    #endregion
}
