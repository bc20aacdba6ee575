/*
 * Runs the character selection screen. It reads the character that CharacterSelect has spawned and
 * shows its price, its stats, its colour and the player's cash. It also turns button presses into
 * purchases, unlocks, upgrades and panel changes. Most handlers first ask PanelManager whether the
 * CharacterSelect panel can take input. Handlers that spend money call CashManager.Buy and open
 * the Buy panel when it returns false. After any change to the selection or to ownership they call
 * ShowCharacterInfo, which rebuilds every button and label from stored state and, through
 * ShowPlayerColor, decides whether Play is enabled.
 */
using UnityEngine;

public class CharacterMenuManager : MonoBehaviour {

	// singleton instance
	internal static CharacterMenuManager instance;

	// buttons
	public GameObject btnUnlock;
	public GameObject btnPlay;
	public UILabel labelCharacterPrice;
	public UILabel labelPlayerCash;
	public GameObject btnCashDoubler;
	public GameObject btnUnlockColor;
	public UISprite sprColorBox;

	// info
	CharacterData characterData;

	/// <summary>
	/// Product ids matched by position in BoughtInApp: entries 0 to 3 add cash and entry 4 unlocks
	/// the cash doubler.
	/// </summary>
	public string[] inApp;

	public UISlider sliderSpeed;
	public UISlider sliderHandling;

	/// <summary>
	/// Cash charged per press of the matching upgrade button, and each press raises the stat by 5.
	/// </summary>
	public float upgradeSpeedPrice;
	public float upgradeHandlingPrice;

	/// <summary>
	/// Player on the character shown last, set in ShowCharacterInfo and read by ShowPlayerColor.
	/// </summary>
	Player player1;

	// character price
	float characterPrice;

	// awake
	void Awake () {
		instance = this;
		// Players who already own the cash doubler never see its purchase button, and BoughtInApp
		// hides it after a new purchase.
		if (CashManager.instance.HasCashDoubler ())
			btnCashDoubler.SetActive (false);
		AdsManager.CacheVideoAd (VPrizes.VPrizes.GetVarInt ("watchvideocash"));
	}

	// Use this for initialization
	void Start () {
		ShowCash ();
		ShowCharacterInfo ();
	}

	//
	// CreateColor
	//
	private Color CreateColor(float r,float g,float b){
		// Scales 0–255 channel values into Unity's 0–1 range with alpha fixed at 1, e.g. 255 ×
		// 0.003921569 ≈ 1.0 and 128 gives about 0.502.
		return new Color(r*0.003921569f,g*0.003921569f,b*0.003921569f,1f);
	}

	public void ShowCash () {
		// N0 adds group separators and drops decimals, so 40000 shows as 40,000 in an English
		// culture.
		labelPlayerCash.text = CashManager.instance.GetCash().ToString("N0");
	}

	//
	// ShowCharacterInfo
	//
	public void ShowCharacterInfo(){
		// Can be null when this runs from Start before CharacterSelect has spawned a model, and
		// then only the buttons are updated.
		GameObject currentCharacter = CharacterSelect.instance.GetCurrentCharacterObject ();
		CharacterDataCar cdc = null;

		if (currentCharacter != null) {
			characterData = currentCharacter.GetComponent(typeof(CharacterData)) as CharacterData;
		
			cdc = currentCharacter.GetComponent (typeof(CharacterDataCar)) as CharacterDataCar;
			characterPrice = cdc.price;
		}

		// button play or buy
		if (CharacterSelect.instance.CanPlayWithSelectedCharacter()) {

			// can play
			btnPlay.SetActive(true);
			btnUnlock.SetActive(false);
			// Sets the colour-unlock button's enabled state to match ownership, then leaves it
			// hidden, because ShowPlayerColor below decides whether it shows.
			btnUnlockColor.SetActive(true);
			btnUnlockColor.GetComponent<UIButton> ().isEnabled = true;
			btnUnlockColor.SetActive (false);
		} else {
			// can't play, show unlock
			btnPlay.SetActive(false);
			btnUnlock.SetActive(true);
			btnUnlockColor.SetActive(true);

			// Disabled for a locked character, so if ShowPlayerColor shows the button again it
			// can't be pressed.
			btnUnlockColor.GetComponent<UIButton> ().isEnabled = false;
			btnUnlockColor.SetActive (false);

			if (cdc != null)
				labelCharacterPrice.text = cdc.price.ToString("N0");
		}

		// car values
		if (cdc != null) {

			player1 = currentCharacter.GetComponent(typeof(Player)) as Player;
			ShowPlayerColor();

			// Percent stats map to slider fill, e.g. a speedPercent of 65 gives 0.65.
			sliderSpeed.value = (cdc.speedPercent / 100f);
			sliderHandling.value = (cdc.handlingPercent / 100f);
		}

		ShowCash ();
	}	

	//
	// BoughtInApp
	//
	public void BoughtInApp(string inapp){
		// Ids are compared in order and the first match wins. An id that matches none changes
		// nothing, but it is compared against all five entries first.
		if (inapp == inApp[0]) {
			CashManager.instance.AddCash(40000f);
			ShowCash ();
		} else if (inapp == inApp[1]) {
			CashManager.instance.AddCash(80000f);
			ShowCash ();
		} else if (inapp == inApp[2]) {
			CashManager.instance.AddCash(300000f);
			ShowCash ();
		} else if (inapp == inApp[3]) {
			CashManager.instance.AddCash(900000f);
			ShowCash ();
		} else if (inapp == inApp[4]) {
			CashManager.instance.UnlockCashDoubler();
			btnCashDoubler.SetActive(false);
		}
	}

	public void ShowPlayerColor(){
		player1.LoadColor();

		// should not show the unlock button
		if (CharacterSelect.instance.CanUseColor(player1.GetColorNumber())) {
			// can use
			btnUnlockColor.SetActive(false);
			btnPlay.GetComponent<UIButton> ().isEnabled = true;
		} else {
			btnUnlockColor.SetActive(true);
			btnPlay.GetComponent<UIButton> ().isEnabled = false;
		}

		Vector3 vColor = player1.GetColor ();
		sprColorBox.color = CreateColor (vColor.x, vColor.y, vColor.z);
	}

	// ====================
	// 	EVENTS
	// ====================
	public void PressNextColor(){
		// The colour arrows skip the canPress check. CharacterSelect cycles and saves the colour,
		// then the swatch and buttons are refreshed.
		CharacterSelect.instance.SelectNextColor ();

		// load the color
		ShowPlayerColor();
	}

	public void PressPreviousColor(){
		CharacterSelect.instance.SelectPreviousColor ();

		// load the color
		ShowPlayerColor();
	}	

	public void PressUnlockColor(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {
			// Every colour costs a flat 200, and ownership is saved for the colour currently
			// selected in CharacterSelect.
			if (CashManager.instance.Buy(200)){
				CharacterSelect.instance.UnlockColor();
				ShowCharacterInfo();
			}else{
				PanelManager.instance.ShowPanel(PanelType.Buy);
			}
		}
	}

	public void PressBackFromBuy(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {
			PanelManager.instance.ShowPanel (PanelType.CharacterSelect);
		}
	}

	public void PressFreeCoins(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {
			FreecashManager.instance.UpdateButtons ();
			PanelManager.instance.ShowPanel (PanelType.FreeCash);
		}
	}

	// press unlock character
	public void PressUnlockCharacter(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {
			// Charges the CharacterData price cached by the last ShowCharacterInfo, so that method
			// must have run for the character shown.
			if (CashManager.instance.Buy(characterData.price)){
				CharacterSelect.instance.UnlockCharacter();

				btnUnlockColor.SetActive(true);
				btnUnlockColor.GetComponent<UIButton> ().isEnabled = true;
				btnUnlockColor.SetActive (false);
				
				ShowCharacterInfo();
			}else{
				PanelManager.instance.ShowPanel(PanelType.Buy);
			}
		}
	}

	// choose character
	public void PressChooseCharacter(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {
			PanelManager.instance.ShowPanel (PanelType.GameMode);

		}
	}	

	// press previous character button
	public void PressPreviousCharacter(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {
			// CharacterSelect does nothing at the first or last index, but the screen is redrawn
			// either way.
			CharacterSelect.instance.PreviousCharacter ();
			ShowCharacterInfo ();
		}
	}

	// press next character button
	public void PressNextCharacter(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {
			CharacterSelect.instance.NextCharacter ();
			ShowCharacterInfo ();
		}
	}	

	// press back button
	public void PressBackCharacterMenu(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {
			PanelManager.instance.ShowPanel(PanelType.MainMenu);
		}
	}

	// press buy credits
	public void PressBuyCoins(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {
			PanelManager.instance.ShowPanel(PanelType.Buy);
		}
	}

	// press upgrade speed
	public void PressUpgradeSpeed(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {

			// Can play?
			if (CharacterSelect.instance.CanPlayWithSelectedCharacter()) {
				
				// get the current character
				GameObject currentCharacter = CharacterSelect.instance.GetCurrentCharacterObject ();
				CharacterDataCar charDataCar = currentCharacter.GetComponent (typeof(CharacterDataCar)) as CharacterDataCar;

				// The limit is checked before Buy, so no cash is spent when the stat can't rise by
				// another 5.
				if (charDataCar.CanUpgradeSpeed(5f)){
					if (CashManager.instance.Buy(upgradeSpeedPrice)) {
						charDataCar.UpgradeSpeed(5f);
						ShowCharacterInfo();
					} else {
						PanelManager.instance.ShowPanel (PanelType.Buy);
					}
				}
			}
		}
	}

	// press upgrade handling
	public void PressUpgradeHandling(){
		if (PanelManager.instance.canPress (PanelType.CharacterSelect)) {
			if (CharacterSelect.instance.CanPlayWithSelectedCharacter()) {
				
				// get the current character
				GameObject currentCharacter = CharacterSelect.instance.GetCurrentCharacterObject ();
				CharacterDataCar charDataCar = currentCharacter.GetComponent (typeof(CharacterDataCar)) as CharacterDataCar;
				
				// Same order as the speed upgrade: check the limit, pay, upgrade, then redraw so
				// the slider moves.
				if (charDataCar.CanUpgradeHandling(5f)){
					if (CashManager.instance.Buy(upgradeHandlingPrice)) {
						charDataCar.UpgradeHandling(5f);
						ShowCharacterInfo();
					} else {
						PanelManager.instance.ShowPanel (PanelType.Buy);
					}
				}
			}
		}
	}
}
