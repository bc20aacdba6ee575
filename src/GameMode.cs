/*
 * Base class for game modes. A subclass such as the drag race registers itself as
 * GameMode.instance in its Awake, and GameManager drives the race through these virtual hooks. The
 * defaults do nothing, return empty strings and leave playerWin false, so a mode that overrides
 * nothing never reports a win. GameManager reads the result stored by SetPlayerWin through
 * PlayerWonGame to choose between the win window and the game-over window.
 */
using UnityEngine;


public class GameMode : MonoBehaviour {
    public GameModeType gameMode;
    public string title;
    public GameObject tutorialPanel;
    public GameObject winPanel;
    public GameObject gameOverPanel;
    public Transform[] obstaclePrefab;
    public UILabel labelGameOverScore;
    public UILabel labelGameOverCoins;
    public UILabel labelWinScore;
    public UILabel labelWinCoins;
    
    public GameObject winBtnEveryplay;
    public GameObject gameoverBtnEveryplay;

    bool playerWin;
    
    internal static GameMode instance;
    
    public void SetPlayerWin(bool v){
        playerWin = v;
    }
    
    public bool PlayerWonGame(){
        return playerWin;
    }
    
    public virtual void AddObstacle(){
        
    }
    
    public virtual void InitWorld(){
        
    }
    
    public virtual void PressLeft(){
        
    }
    
    public virtual void PressRight(){
        
    }
    
    public virtual void GetPowerup(GameObject obj){
        
    }
    
    public virtual void Crash(){
        
    }
        
    public virtual string GetScore(){
        return string.Empty;
    }
    
    public virtual string GetLeaderboardName(){
        return string.Empty;
    }
    
    public virtual void StartGame(){}
    
    //Tutorial methods
    public virtual void ShowTutorial(){
        
    }
}
