/*
 * Keeps the player's cash balance and a doubler flag in PlayerPrefs, behind an instance that
 * persists across scenes. Prize money goes through AddWonCash, which doubles it when the flag is
 * set. Purchases go through Buy, which checks the balance before subtracting.
 */
using UnityEngine;

public class CashManager : MonoBehaviour {

    internal static CashManager instance;


    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    public void UnlockCashDoubler()
    {
        // HasCashDoubler checks for this exact integer, so any other stored value counts as
        // locked.
        PlayerPrefs.SetInt("gcdblr", 325);

    }
    public bool HasCashDoubler()
    {
        return (PlayerPrefs.GetInt("gcdblr") == 325);
    }
    public float GetCash()
    {
        return PlayerPrefs.GetFloat("cmgc");
    }
    public void AddWonCash(float c)
    {
        if (HasCashDoubler()) c *= 2;
        AddCash(c);


    }
    public void AddCash(float c)
    {
        PlayerPrefs.SetFloat("cmgc", PlayerPrefs.GetFloat("cmgc")+c);

    }

    public void SubCash(float c)
    {
        PlayerPrefs.SetFloat("cmgc", PlayerPrefs.GetFloat("cmgc") - c);
    }

    public void SetCash(float c)
    {
        PlayerPrefs.SetFloat("cmgc", c);
    }

    public  bool Buy(float c)
    {
 
        // The check is inclusive: with a balance of 100, Buy(100) succeeds and leaves 0.
        if (c <= PlayerPrefs.GetFloat("cmgc"))
        {
            SubCash(c);
            return true;
        }
        return false;
        
     
}

}
