/*
 * Win-screen buttons log an analytics event and pass the request to GameManager. ShowCoins counts
 * the coin label up from one to the total on a coroutine.
 */
using UnityEngine;
using System.Collections;

public class WinManager : MonoBehaviour {
		
		internal static WinManager instance;
		
		void Awake () {
			instance=this;
		}
		private IEnumerator CountCoins(int coins){
			// 30 coins give 0.05 s per step, 1.5 s in all. 10 coins give 0.15 s, capped to 0.1.
			// Zero coins give infinity, capped, and the loop does not run.
			float scoredelay=1.5f/coins;
			if(scoredelay>0.1f){
				scoredelay=0.1f;
			}
			for(int n=0;n<coins;n++){
				yield return new WaitForSeconds(scoredelay);
				SetCoins(n+1);
			}
		}
		public void SetScore(string s){
			GameMode.instance.labelWinScore.text=s;
		}
		public void SetCoins(int n){
			GameMode.instance.labelWinCoins.text=n.ToString();
		}
		public void ShowCoins(int n){
			StartCoroutine(CountCoins(n));
		}
		public void PressShare(){
			FlurryAnalyticsAndroid.logEvent("PRESS SHARE",false);
			// float.Parse throws if the score label does not hold a number.
			GameManager.instance.ShareGame((int)float.Parse(GameMode.instance.labelWinScore.text));
		}
		
		public void PressShareVideo(){
			Everyplay.PlayLastRecording();
			FlurryAnalyticsAndroid.logEvent("PRESS Share VIDEO",false);
		}
		
		public void PressNext(){
			FlurryAnalyticsAndroid.logEvent("PRESS NEXT",false);
			GameManager.instance.PlayNext();
		}
		public void PressMenu(){
		FlurryAnalyticsAndroid.logEvent("PRESS MENU",false);
			GameManager.instance.GotoMenu();
		}
}
