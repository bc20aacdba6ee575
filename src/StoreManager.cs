/*
 * Store panel buttons start purchases, restores and back navigation. Each buy button buys from
 * itemsTobuy at a fixed index, and only when InAppPurchase.CanBuy allows it. A completed purchase
 * is passed to shopManager by its item id, and then PanelManager shows the panel behind the store.
 * The cancel, fail, ready and restore handlers are subscribed but do nothing.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour {
	
		internal static StoreManager instance;
		private InAppPurchase inappPurchase;
		public string[] itemsTobuy;
		public GameObject shopManager;
		void Awake () {
				instance=this;
				// If no object named InAppPurchase exists, inappPurchase stays null; the buttons
				// call static methods instead.
				GameObject gobj = GameObject.Find("InAppPurchase");
				if(gobj!=null){
					inappPurchase = gobj.GetComponent<InAppPurchase>();
				}
		}
		
		/// <summary>
		/// The InAppPurchase events are static and outlive this object, so every handler added here
		/// is removed in OnDisable, its twin.
		/// </summary>
		void OnEnable () {
				InAppPurchase.onBillerReady += onBillerReady;
				InAppPurchase.onTransactionsRestored += onTransactionsRestored;
				InAppPurchase.onPurchaseCancelled +=onCancelled;
				InAppPurchase.onPurchaseFailed +=onFailed;
				InAppPurchase.onPurchaseComplete +=onPurchased;
		}
		
		void OnDisable () {
				InAppPurchase.onBillerReady -= onBillerReady;
				InAppPurchase.onTransactionsRestored -= onTransactionsRestored;
				InAppPurchase.onPurchaseCancelled -=onCancelled;
				InAppPurchase.onPurchaseFailed -=onFailed;
				InAppPurchase.onPurchaseComplete -=onPurchased;
		}
		
		private void onBillerReady (UnibillState state) {
		}
		
		private void onTransactionsRestored (bool success) {
		}

		private void onPurchased (PurchasableItem item) {
				// The id goes through SendMessage to a BoughtInApp method on shopManager, which
				// must exist there, before the store panel closes.
				shopManager.SendMessage("BoughtInApp",item.Id);
				PanelManager.instance.ShowPreviousPanel();
		}
		
		private void onCancelled (PurchasableItem item) {
		}
		private void onFailed (PurchasableItem item) {
		}
		public void PressBack(){
			PanelManager.instance.ShowPreviousPanel();
		}
		public void PressRestore(){
			Unibiller.restoreTransactions();
		}
		/// <summary>
		/// Buttons one to five read indexes 0 to 4, so itemsTobuy needs five entries for every
		/// button to work.
		/// </summary>
		public void PressBuyItem1(){
			if(InAppPurchase.CanBuy()){
				Unibiller.initiatePurchase(itemsTobuy[0],string.Empty);
			}
		}
		public void PressBuyItem2(){
			if(InAppPurchase.CanBuy()){
				Unibiller.initiatePurchase(itemsTobuy[1],string.Empty);
			}
		}
		public void PressBuyItem3(){
			if(InAppPurchase.CanBuy()){
				Unibiller.initiatePurchase(itemsTobuy[2],string.Empty);
			}
		}
		public void PressBuyItem4(){
			if(InAppPurchase.CanBuy()){
				Unibiller.initiatePurchase(itemsTobuy[3],string.Empty);
			}
		}
		public void PressBuyItem5(){
			if(InAppPurchase.CanBuy()){
				Unibiller.initiatePurchase(itemsTobuy[4],string.Empty);
			}
		}
}
