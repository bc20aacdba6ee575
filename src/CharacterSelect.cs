/*
 * Keeps the character choice and colour choices in PlayerPrefs and spawns the chosen character's
 * model under initialPosition. The current index is stored under "gchar" and ownership under
 * "gcharntx" plus the index. Colour ownership and the chosen colour use longer keys built from the
 * same index, so every choice survives a restart. LoadCharacter swaps the model and caches its
 * Player for the colour methods.
 */
using UnityEngine;

public class CharacterSelect : MonoBehaviour {

	// singleton instance
	internal static CharacterSelect instance;

	public Transform[] characters;
	public int currentCharacter;
	public Transform initialPosition;

	Transform currentCharacterTransform;

	public bool playCameraPath;
	public GameObject cameraPath;

	/// <summary>
	/// Index into characters for the spawned model; every per-character PlayerPrefs key is built
	/// from it.
	/// </summary>
	int currentCharacterPos;
	int currentColor;

	Player player1;

	/// <summary>
	/// Runs on every launch, so character 0 is owned even on a fresh install.
	/// </summary>
	void Awake () {
		// the first character is always unlocked
		PlayerPrefs.SetInt ("gcharntx0", 538);

		instance = this;
	}

	//
	// CanPlayWithSelectedCharacter
	//
	public bool CanPlayWithSelectedCharacter(){
		return CanPlayWithCharacter(currentCharacterPos);
	}

	//
	// CanPlayWithCharacter
	//
	public bool CanPlayWithCharacter(int n){
		return PlayerPrefs.GetInt ("gcharntx" + n) == 538;
	}
	
	//
	// CanUseColor
	//
	public bool CanUseColor(int n){
		// Colour 0 is free on every character; any other colour needs the flag that UnlockColor
		// writes for this character index.
		return (n == 0 || PlayerPrefs.GetInt ("gcharntx"+currentCharacterPos+"_c" + n) == 235);
	}

	//
	// SelectNextColor
	//
	public void SelectNextColor(){
		player1.LoadNextColor ();
		SelectColor (player1.GetColorNumber ());
	}
	
	//
	// SelectPreviousColor
	//
	public void SelectPreviousColor(){
		player1.LoadPreviousColor ();
		SelectColor (player1.GetColorNumber ());
	}		

	//
	// SelectColor
	//
	public void SelectColor(int n){
		currentColor = n;
		PlayerPrefs.SetInt ("gcharntx"+currentCharacterPos+"_cc", n);
	}

	//
	// UnlockCharacter
	//
	public void UnlockCharacter(int n){
		PlayerPrefs.SetInt ("gcharntx" + n, 538);
	}

	//
	// UnlockCharacter
	//
	public void UnlockCharacter(){
		// unlock
		PlayerPrefs.SetInt ("gcharntx" + currentCharacterPos, 538);
	}

	//
	// UnlockColor
	//
	public void UnlockColor(){
		Debug.Log ("umlock " + currentColor);
		// Unlocks currentColor, so a colour must already have been selected through SelectColor or
		// LoadCharacter.
		PlayerPrefs.SetInt ("gcharntx"+currentCharacterPos+"_c" + currentColor, 235);
	}

	//
	// LoadCharacter
	// 
	public bool LoadCharacter(int n){
		currentCharacterPos = n;
	
		// The previous model is destroyed so only one spawned character sits under
		// initialPosition.
		if (currentCharacterTransform) {
			Destroy(currentCharacterTransform.gameObject);
		}

		currentCharacterTransform = Instantiate (characters [n], Vector3.zero, Quaternion.identity) as Transform;
		currentCharacterTransform.parent = initialPosition;
		currentCharacterTransform.localPosition = Vector3.zero;
		currentCharacterTransform.localRotation = Quaternion.identity;

		currentCharacterTransform.gameObject.GetComponent<CharacterData> ().Init ();

		player1 = currentCharacterTransform.gameObject.GetComponent (typeof(Player)) as Player;
		currentColor = player1.GetColorNumber ();

		// Reports whether the loaded character is owned, using the same test as
		// CanPlayWithCharacter.
		return PlayerPrefs.GetInt ("gcharntx" + n) == 538;
	}

	//
	// NextCharacter
	//
	public bool NextCharacter(){
		// The index stays within 0..11, so characters needs at least 12 entries. At either end
		// nothing changes and the method returns false.
		if (PlayerPrefs.GetInt ("gchar") < 11) {
			int n = PlayerPrefs.GetInt ("gchar") + 1;
			PlayerPrefs.SetInt ("gchar", n);
			LoadCharacter (n);
			return true;
		}
		return false;
	}

	//
	// PreviousCharacter
	//
	public bool PreviousCharacter(){
		if (PlayerPrefs.GetInt ("gchar") > 0) {
			int n = PlayerPrefs.GetInt ("gchar") - 1;
			PlayerPrefs.SetInt ("gchar", n);
			LoadCharacter (n);
			return true;
		}
		return false;
	}

	//
	// GetCurrentCharacterObject
	//
	public GameObject GetCurrentCharacterObject(){
		if (currentCharacterTransform != null)
			return currentCharacterTransform.gameObject;
		return null;
	}
	
	// Use this for initialization
	void Start () {
		// load current character
		LoadCharacter (PlayerPrefs.GetInt ("gchar"));
		// Saves the loaded model's colour as the selected one before the menu reads it.
		SelectColor (player1.GetColorNumber ());
		CharacterMenuManager.instance.ShowCharacterInfo ();

		if (playCameraPath) {
			cameraPath.SendMessage ("Play");
		}
	}
}
