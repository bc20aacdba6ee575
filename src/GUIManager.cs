/*
 * Each frame, once a Traffic-mode race has started, shows player 1's speed in mph and distance,
 * both rounded to whole numbers.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	public UILabel labelSpeed; 
	public UILabel labelDistance;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(GameMode.instance.gameMode == GameModeType.Traffic && GameManager.instance.startedRace){
			labelSpeed.text = GameManager.instance.player1.playerSpeed.ToString("N0") + " mph";
			labelDistance.text = GameManager.instance.player1.currentDistance.ToString("N0"); 
        }
	}
}
