/*
 * Relays Unibill billing callbacks to static events that other code can subscribe to, and records
 * whether billing became ready. Start checks that an inventory resource exists, then hooks its
 * handlers onto Unibiller. Only after that does it initialise billing, and only when a network
 * connection is available. The object survives scene loads, so the hooks stay live.
 */
using System;
using UnityEngine;

public class InAppPurchase : MonoBehaviour
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseRefunded;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseComplete;

	static bool canBuy;

	void Awake()
	{
		// We will never destroy the script.
		DontDestroyOnLoad(gameObject);
	}
	
	public static bool CanBuy(){
		return canBuy;
	}

	bool CheckInternetConnection(){
		// Counts as online only when Unity reports some reachability and the device address is not
		// the loopback address.
		if(Application.internetReachability != NetworkReachability.NotReachable && Network.player.ipAddress.ToString() !="127.0.0.1"){
			return true;
		}else{ 
			return false;
		}
		
	}

	

	void BillerReady(UnibillState state)
	{
		// canBuy is only ever set to true, so once billing is ready, CanBuy reports true for the
		// rest of the session.
		canBuy = true;
		// Each relay null-checks its event, because an event with no subscribers is null.
		if(onBillerReady != null)
			onBillerReady(state);
	}
	
	void TransactionsRestored(bool success)
	{
		if(onTransactionsRestored != null)
			onTransactionsRestored(success);
	}
	
	void Purchased(PurchasableItem item)
	{
		if(onPurchaseComplete != null)
			onPurchaseComplete(item);
	}
	
	void PurchaseCancelled(PurchasableItem item)
	{
		if(onPurchaseCancelled != null)
			onPurchaseCancelled(item);
	}
	
	void PurchaseFailed(PurchasableItem item)
	{
		if(onPurchaseFailed != null)
			onPurchaseFailed(item);
	}

	void InitUnibill(){

		if(CheckInternetConnection()){
			Unibiller.Initialise();
		}

	}
	// Use this for initialization
	public void Start ()
	{
		if(Resources.Load("unibillInventory.json") == null)
		{				
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}
		
		// Handlers are attached before InitUnibill so that callbacks raised once initialisation
		// starts have a listener.
		Unibiller.onBillerReady += BillerReady;
		Unibiller.onTransactionsRestored += TransactionsRestored;
		Unibiller.onPurchaseCancelled += PurchaseCancelled;
		Unibiller.onPurchaseFailed += PurchaseFailed;
		Unibiller.onPurchaseComplete += Purchased;
		InitUnibill();

	}

}
