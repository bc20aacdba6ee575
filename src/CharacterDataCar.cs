/*
 * A car character whose speed and handling percentages are kept in PlayerPrefs under keys built
 * from characterID. Upgrades raise them up to limits set in the inspector. Init loads the saved
 * values, and each upgrade writes its new value at once.
 */
using UnityEngine;

public class CharacterDataCar : CharacterData{
	public float speedPercent;
	public float handlingPercent;
	public float limitSpeedPercent;
	public float limitHandlingPercent;

    public override void Init()
    {
        base.Init();
        LoadPrefs();
    }

    public override void LoadPrefs()
    {
        // PlayerPrefs returns 0 for a missing key, so a stored speed of 0 saves the current field
        // values as defaults before reading them back.
        if (PlayerPrefs.GetFloat(characterID + "_speed") == 0)
        {
            SavePrefs();
        }
        speedPercent = PlayerPrefs.GetFloat(characterID + "_speed");
		handlingPercent = PlayerPrefs.GetFloat(characterID + "_handling");
    }

    public override void SavePrefs()
    {
		PlayerPrefs.SetFloat (characterID + "_speed", speedPercent);
		PlayerPrefs.SetFloat (characterID + "_handling", handlingPercent);
    }

	public bool CanUpgradeSpeed(float u){
		return (speedPercent +u <= limitSpeedPercent);
		}
	public bool CanUpgradeHandling(float u){
		return (handlingPercent +u <= limitHandlingPercent);
		}
	
	public bool UpgradeSpeed( float u){
		// The limit is inclusive: at 80 with a limit of 100, an upgrade of 20 succeeds and a
		// further 1 fails.
		if (speedPercent +u <= limitSpeedPercent) {
			speedPercent+=u;
			PlayerPrefs.SetFloat (characterID + "_speed", speedPercent);
			return true;
		} 
		return false;
	}
	public bool UpgradeHandling(float u){
		if (handlingPercent +u <= limitHandlingPercent) {
			handlingPercent+=u;
			PlayerPrefs.SetFloat (characterID + "_handling", handlingPercent);
			return true;
		}
		return false;
	}

}
