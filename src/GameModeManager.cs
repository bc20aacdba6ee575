/*
 * Runs the game-mode menu. Each select method works only when PanelManager allows presses on the
 * GameMode panel. It stores the chosen mode and a reset flag in PlayerPrefs, then loads the Game
 * scene, where GameManager and the mode read them back. The back button uses the same guard.
 */
using UnityEngine;

/// <summary>
/// Saved "gmode" values are these members' ints, so reordering or inserting members would make
/// existing saves pick a different mode.
/// </summary>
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
            // GameManager.Awake reads "gmode" as a GameModeType to pick the mode object.
            PlayerPrefs.SetInt("gmode", (int)GameModeType.FuelPower);
            
            Application.LoadLevel("Game");
        }
    }
    
    public void SelectGameModeZigZag(){
        if(PanelManager.instance.canPress(PanelType.GameMode)){
            // Concatenation uses the enum's name, so the key is "rstZigZag", not a number.
            PlayerPrefs.SetInt("rst" + GameModeType.ZigZag, 1);
            PlayerPrefs.SetInt("gmode", (int)GameModeType.ZigZag);
            
            Application.LoadLevel("Game");
        }
    }
    
    public void SelectGameModeTraffic(){
        if(PanelManager.instance.canPress(PanelType.GameMode)){
            PlayerPrefs.SetInt("rst" + GameModeType.Traffic, 1);
            PlayerPrefs.SetInt("gmode", (int)GameModeType.Traffic);
            
            Application.LoadLevel("Game");
        }
    }
    
    public void SelectGameModeDragRace(){
        if(PanelManager.instance.canPress(PanelType.GameMode)){
            PlayerPrefs.SetInt("rst" + GameModeType.DragRace, 1);   
            PlayerPrefs.SetInt("gmode", (int)GameModeType.DragRace);
            
            Application.LoadLevel("Game");
        }
    }
    
    public void PressBack(){
        if(PanelManager.instance.canPress(PanelType.GameMode)){
            PanelManager.instance.ShowPreviousPanel();
        }
    }
}
