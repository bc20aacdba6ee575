/*
 * Drives the game-over screen. It writes the score and an animated coin count into labels held by
 * the current GameMode, and turns its buttons into analytics events plus GameManager calls for
 * sharing, replaying and returning to the menu.
 */
using UnityEngine;
using System.Collections;

public class GameOverManager : MonoBehaviour {
	
	internal static GameOverManager instance;
	void Awake(){
		instance = this;
	}

	IEnumerator CountCoins(int coins){
		
		// Spreads the count over about 1.5 s, capped at 0.1 s per step. Thirty coins wait 0.05 s
		// each, and five coins wait 0.1 s each, 0.5 s in total. Zero coins gives an infinite delay
		// that gets capped, and the loop never runs.
		float scoredelay = 1.5f/coins;
		if(scoredelay>0.1f) scoredelay = 0.1f;
		
		for(int n=0;n<coins;){
			n++;
			yield return new WaitForSeconds(scoredelay);
			SetCoins(n);
		}
		
	}
	
	public void SetScore(string s){
		GameMode.instance.labelGameOverScore.text = s;

	}
	public void SetCoins(int n){
		GameMode.instance.labelGameOverCoins.text = n.ToString();
	}
	
	public void ShowCoins(int n){
		StartCoroutine( CountCoins(n) ); 
	}
	public void PressShare(){
		FlurryAnalyticsAndroid.logEvent("PRESS SHARE", false);
		// The score is read back from the label text and truncated to an int.
		GameManager.instance.ShareGame( (int)float.Parse(GameMode.instance.labelGameOverScore.text));
	}
	public void PressShareVideo(){
		Everyplay.PlayLastRecording();
		FlurryAnalyticsAndroid.logEvent("PRESS Share VIDEO", false);
	}
	public void PressPlayAgain(){
		FlurryAnalyticsAndroid.logEvent("PRESS PLAY AGAIN", false);
		GameManager.instance.PlayAgain();
		
	}
	public void PressMenu(){
		FlurryAnalyticsAndroid.logEvent("PRESS MENU", false);
		GameManager.instance.GotoMenu();
	}
}
