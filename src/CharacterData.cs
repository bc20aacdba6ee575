/*
 * This is the base for purchasable characters, holding an ID, name and price, with empty
 * overridable persistence hooks.
 */
using UnityEngine;

public class CharacterData : MonoBehaviour {

	public string characterID;
	public string name;
    public float price;



    public virtual void LoadPrefs()
    {
        
    }

    public virtual void SavePrefs()
    {
    }

    public virtual void Init()
    { }
	
}
