using UnityEngine;

public class FreecashManager : MonoBehaviour {
    
    internal static FreecashManager instance;
    
    public GameObject sectionLikeFB;
    public GameObject sectionFollowTwitter;
    public GameObject sectionWatchVideo;
    
    void Awake () {
        instance = this;
        
        AdsManager.videoAdFinishCallback = gameObject;
    }
    
    public void VideoAdMuteSound(){
        if(PlayerPrefs.GetInt("musicoff") == 0)
            SoundManager.MuteMusic(true);
    }
    
    public void VideoAdUnMuteSound(){
        if(PlayerPrefs.GetInt("musicoff") == 0)
            SoundManager.MuteMusic(false);
    }
    
    public void VideoAdDidFinished(){
        CashManager.instance.AddCash(200f);
        CharacterMenuManager.instance.ShowCash();
        PlayerPrefs.SetInt("playedvideos", PlayerPrefs.GetInt("playedvideos") + 1);
                
        FlurryAnalyticsAndroid.logEvent("Video Ad did finished");
        
        AdsManager.CacheVideoAd(VPrizes.VPrizes.GetVarInt("watchvideocash"));
    }
    
    public void UpdateButtons(){
        AdsManager.CacheVideoAd(VPrizes.VPrizes.GetVarInt("watchvideocash"));
        if(PlayerPrefs.GetInt("likedfb") == 1)
            sectionLikeFB.SetActive(false);
        
        if(PlayerPrefs.GetInt("followtw") == 1)
            sectionFollowTwitter.SetActive(false);
        
    }
    
    public void PressBack(){
        PanelManager.instance.ShowPreviousPanel();
    }
    
    public void PressLikeFB(){
        if(PanelManager.instance.canPress(PanelType.FreeCash)){
            FlurryAnalyticsAndroid.logEvent("LIKE Facebook");
            PlayerPrefs.SetInt("likedfb",1);
            UpdateButtons();
            #if UNITY_WP8
                CashManager.instance.AddCash(10000f);  
            #else
                CashManager.instance.AddCash(1000f);    
            #endif
            CharacterMenuManager.instance.ShowCash();
            Application.OpenURL("http://facebook.com/overstreetgame");
        }
    }
    
    public void PressFollowTwitter(){
        if(PanelManager.instance.canPress(PanelType.FreeCash)){
            FlurryAnalyticsAndroid.logEvent("Follow Twitter");
            PlayerPrefs.SetInt("followtw",1);
            UpdateButtons();
            #if UNITY_WP8
                CashManager.instance.AddCash(10000f);
            #else
                CashManager.instance.AddCash(1000f);    
            #endif
            
            CharacterMenuManager.instance.ShowCash();
            Application.OpenURL("http://twitter.com/overstreetgame");
        }
    }
    
    public void PressWatchVideo(){
        if(PanelManager.instance.canPress(PanelType.FreeCash)){
            FlurryAnalyticsAndroid.logEvent("Watch video ad");
            if(PlayerPrefs.GetInt("playedvideos") >= 1){
                PlayerPrefs.SetInt("playedvideos", 0);
                AdsManager.ShowVideoAd(VPrizes.VPrizes.GetVarInt("secondvideocash"));
            }else{
                
                AdsManager.ShowVideoAd(VPrizes.VPrizes.GetVarInt("watchvideocash"));
            }
            
        }
    }
}
