using UnityEngine;

public enum GameModeType{
    Traffic,
    DragRace,
    ZigZag,
    FuelPower
}

public class GameModeManager : MonoBehaviour {

    internal static GameModeManager instance;
    
    void Awake(){
        instance = this;
    }

    public void SelectGameModeFuel(){
        if(PanelManager.instance.canPress(PanelType.GameMode)){
            // The "rst" flag tells the mode's InitWorld to clear its saved opponent and score
            // progress on the next load.
            PlayerPrefs.SetInt("rst" + GameModeType.FuelPower, 1);
            // These "gmode" numbers must match the GameModeType order that GameManager.Awake
            // reads.
            PlayerPrefs.SetInt("gmode", 3);
            
            Application.LoadLevel("Game");
        }
    }
    
    public void SelectGameModeZigZag(){
        if(PanelManager.instance.canPress(PanelType.GameMode)){
            PlayerPrefs.SetInt("rst" + GameModeType.ZigZag, 1);
            PlayerPrefs.SetInt("gmode", 2);
            
            Application.LoadLevel("Game");
        }
    }
    
    public void SelectGameModeTraffic(){
        if(PanelManager.instance.canPress(PanelType.GameMode)){
            PlayerPrefs.SetInt("rst" + GameModeType.Traffic, 1);
            PlayerPrefs.SetInt("gmode", 0);
            
            Application.LoadLevel("Game");
        }
    }
    
    public void SelectGameModeDragRace(){
        if(PanelManager.instance.canPress(PanelType.GameMode)){
            PlayerPrefs.SetInt("rst" + GameModeType.DragRace, 1);   
            PlayerPrefs.SetInt("gmode", 1);
            
            Application.LoadLevel("Game");
        }
    }
    
    public void PressBack(){
        if(PanelManager.instance.canPress(PanelType.GameMode)){
            PanelManager.instance.ShowPreviousPanel();
        }
    }
}
