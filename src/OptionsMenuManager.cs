/*
 * Backs the options panel. The music and sound switches flip PlayerPrefs flags and mute
 * SoundManager to match. The steering buttons switch the stored control mode and show the button
 * for the new choice. Awake and OnEnable restore the toggles and the steering button from
 * PlayerPrefs.
 */
using UnityEngine;

public class OptionsMenuManager : MonoBehaviour {

	public UIToggle musicToggle;
	public UIToggle soundToggle;
	public GameObject btnTouch;
	public GameObject btnSwipe;
	public GameObject btnTilt;

	public void PressMusicSwitch(){

		if(PanelManager.instance.canPress(PanelType.Options)){

			// A flag of 1 means muted. A missing flag reads as 0, so music starts on and the first
			// press mutes it.
			if(PlayerPrefs.GetInt("musicoff")==1){
				PlayerPrefs.SetInt("musicoff",0);
				SoundManager.MuteMusic(false);
				musicToggle.value = true;
			}else{
				PlayerPrefs.SetInt("musicoff",1);
				SoundManager.MuteMusic(true);
				musicToggle.value = false;
			}

		}
	}

	public void PressSoundSwitch(){
		if(PanelManager.instance.canPress(PanelType.Options)){

			if(PlayerPrefs.GetInt("soundoff")==1){
				PlayerPrefs.SetInt("soundoff",0);
				SoundManager.MuteSFX(false);
				soundToggle.value = true;
			}else{
				PlayerPrefs.SetInt("soundoff",1);
				SoundManager.MuteSFX(true);
				soundToggle.value = false;
			}

		}
	}

	public void PressSteeringTouch(){

		if(PanelManager.instance.canPress(PanelType.Options)){
			btnTouch.SetActive(false);
			btnSwipe.SetActive(true);
			PlayerPrefs.SetInt("sterring",1);
		}
	}

	public void PressSteeringSwipe(){

		if(PanelManager.instance.canPress(PanelType.Options)){
			btnSwipe.SetActive(false);
			btnTouch.SetActive(true);
			PlayerPrefs.SetInt("sterring",0);
		}

	}
	public void PressSteeringTilt(){
		
		if(PanelManager.instance.canPress(PanelType.Options)){
			btnTilt.SetActive(false);
			btnTouch.SetActive(true);
			PlayerPrefs.SetInt("sterring",0);
		}
		
	}

	void Awake(){
	
		musicToggle.value = (PlayerPrefs.GetInt("musicoff")==0);
		soundToggle.value = (PlayerPrefs.GetInt("soundoff")==0);

	}
	
	void OnEnable()
	{
		
		// A stored value of 1 shows the swipe button and 2 the tilt button; 0 or any other value
		// shows the touch button.
		switch(PlayerPrefs.GetInt("sterring")){
			
			case 1:
					btnSwipe.SetActive(true);
				break;
			case 2:
					btnTilt.SetActive(true);
				break;
			default:
				btnTouch.SetActive(true);
				break;
			
		}
		
	}
	
	

	
	
	public void PressClose(){
		if(PanelManager.instance.canPress(PanelType.Options)){
			PanelManager.instance.ShowPanel(PanelType.MainMenu);
		}
		// CloseSettings runs even when canPress refuses the switch back to the main menu.
		MenuManager.instance.CloseSettings();
	}
}
