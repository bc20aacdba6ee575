/*
 * Pause-screen buttons that pass resume and menu requests to the shared GameManager instance.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {
		
		internal static PauseManager instance;
		void Awake(){
			instance=this;
		}
		public void PressContinue(){
			GameManager.instance.UnpauseGame();
		}
		public void PressMenu(){
			GameManager.instance.GotoMenu();
		}
}
