using UnityEngine;

/// <summary>
/// Keeps one current menu panel plus one step of history; Options and Buy open over the panel
/// behind them. The panels array order must match the PanelType switch, indexes 0 to 6.
/// </summary>
public class PanelManager : MonoBehaviour {
		
		internal static PanelManager instance;
		public GameObject[] panels;
		public GameObject currentPanel;
		public GameObject previousPanel;
		public PanelType currentPanelType;
		private PanelType previousPanelType;
		
		/// <summary>
		/// Shows the inspector-chosen panel type at start. If currentPanel is left empty, no
		/// previous panel is recorded.
		/// </summary>
		void Awake(){
			instance=this;
			ShowPanel(currentPanelType);
		}
		public bool canPress(PanelType p){
			return p==currentPanelType;
		}
		public void ShowPreviousPanel(){
			currentPanel.SetActive(false);
			previousPanel.SetActive(true);
			currentPanelType=previousPanelType;
			currentPanel=previousPanel;
		}
		public void ShowPanel(PanelType p) {
			if(currentPanel!=null){
				previousPanel=currentPanel;
				previousPanelType=currentPanelType;
				if(p!=PanelType.Options && p!=PanelType.Buy){
					currentPanel.SetActive(false);
				}
			}
			switch(p){
				case PanelType.MainMenu:
					currentPanel=panels[0];
					break;
				case PanelType.CharacterSelect:
					currentPanel=panels[1];
					break;
				case PanelType.Options:
					currentPanel=panels[2];
					break;
				case PanelType.Buy:
					currentPanel=panels[3];
					break;
				case PanelType.StageSelect:
					currentPanel=panels[4];
					break;
				case PanelType.GameMode:
					currentPanel=panels[5];
					break;
				case PanelType.FreeCash:
					currentPanel=panels[6];
					break;
			}
			currentPanel.SetActive(true);
			currentPanelType=p;
		}
}
