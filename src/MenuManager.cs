/*
 * Drives the main menu. It plays the logo intro, shows the Everyplay button only when a remote
 * variable enables it, and after a boot shows ads once. Most button handlers first ask
 * PanelManager whether the main menu may take input, then log an analytics event and open a panel
 * or an external page.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour {

	internal static MenuManager instance;

	public GameObject logo;
	LTVisual.LeanTweenVisual logoVisualTween;

	public GameObject btnEveryplay;

	void Awake(){
		instance = this;
		logoVisualTween = logo.GetComponent<LTVisual.LeanTweenVisual>();		
		logoVisualTween.Play("intro");
		// A missing evpl variable hides the button; when the variable is present, only the value 1
		// shows it.
		if(VPrizes.VPrizes.GetVar("evpl")!=null){
			btnEveryplay.SetActive( (VPrizes.VPrizes.GetVarInt("evpl")==1) );
		}else if(btnEveryplay!=null){
			btnEveryplay.SetActive(false);
		}
		
	}

	IEnumerator ShowMainAds(){
		AdsManager.CacheMainAds();
		// Clearing fromboot before the wait means later visits to the menu skip this ad sequence
		// until something sets the flag to 1 again. Ads are cached first and shown 0.9 s later.
		PlayerPrefs.SetInt("fromboot" ,0);
		yield return new WaitForSeconds(0.9f);
		AdsManager.ShowMainAds();
		ChartboostSDK.Chartboost.cacheMoreApps(ChartboostSDK.CBLocation.Default);
	}
	void Start () {
		if(PlayerPrefs.GetInt("fromboot")==1){
			StartCoroutine(ShowMainAds()); 
		}
	}

	public void PressPlay(){
		if(PanelManager.instance.canPress(PanelType.MainMenu)){
			FlurryAnalyticsAndroid.logEvent("PRESS PLAY", false);
			PanelManager.instance.ShowPanel(PanelType.CharacterSelect);
		}
	}
	public void PressSettings(){
		if(PanelManager.instance.canPress(PanelType.MainMenu)){
			PanelManager.instance.ShowPanel(PanelType.Options);
		}
	}
		

	public void PressFB(){
		if(PanelManager.instance.canPress(PanelType.MainMenu)){
			FlurryAnalyticsAndroid.logEvent("PRESS Facebook", false);
			Application.OpenURL("http://facebook.com/overstreetgame");
		}
	}
	public void PressTwitter(){
		if(PanelManager.instance.canPress(PanelType.MainMenu)){
			FlurryAnalyticsAndroid.logEvent("PRESS Twitter", false);
			Application.OpenURL("http://twitter.com/overstreetgame");
		}
	}
	
	bool CheckInternetConnection(){
		if(Application.internetReachability != NetworkReachability.NotReachable && Network.player.ipAddress.ToString() !="127.0.0.1"){
			return true;
		}else{ 
			return false;
		}
		
	}

	public void PressMoreGames(){

		// Nothing happens offline or while another panel holds input. A remote moregames value of
		// 1 opens the Chartboost more-apps screen. Any other value, or a missing variable, opens a
		// web page chosen by the current store, and stores not listed get nothing.
		if(CheckInternetConnection() && PanelManager.instance.canPress(PanelType.MainMenu)){
			
		int moreGames = 0;
		if(VPrizes.VPrizes.GetVar("moregames")!=null)
			moreGames = VPrizes.VPrizes.GetVarInt("moregames");
			 
		if(moreGames==1){
			ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
		}else{
			FlurryAnalyticsAndroid.logEvent("Press More Games", false);
			if(VPrizes.VPrizes.currentStore == VPrizes.VPrizesPlatform.AmazonStore){
				EtceteraAndroid.showWebView("http://games.example/androidgames.php?from=overstreettr");
			}else if(VPrizes.VPrizes.currentStore == VPrizes.VPrizesPlatform.GooglePlay){
				EtceteraAndroid.showWebView("http://games.example/amazongames.php?from=overstreettr");
			}else if(VPrizes.VPrizes.currentStore == VPrizes.VPrizesPlatform.tstore){
				EtceteraAndroid.showWebView("http://games.example/samsunggames.php?from=overstreettr");
			}
		}
				
			
		}
	}
	
	public void PressEveryplay(){
		// Unlike the other buttons, this one is not gated by PanelManager.canPress.
		Everyplay.PlayLastRecording();
		FlurryAnalyticsAndroid.logEvent("PRESS Everyplay", false);
	}
	
	public void PressLeaderboards(){
		if(PanelManager.instance.canPress(PanelType.MainMenu)){
			FlurryAnalyticsAndroid.logEvent("Press Leaderboards", false);
			
		}
	}
	
	public void CloseSettings(){
		
	}
}
