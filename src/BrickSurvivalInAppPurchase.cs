/*
 * Connects the game to the Soomla store as a singleton that persists across scenes. Start
 * subscribes to store events once. It then either initializes the store with BrickSurvivalAssets
 * or, if the store is already up, refreshes market details. OnInitialized also refreshes and
 * grants a starter pack on first run. Refreshed market items are cached for other code to read,
 * and regaining focus triggers another refresh. The Buy methods start a purchase by pack item id
 * and show MenuManager's loading panel, which the purchase, cancel and error callbacks hide.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

public class BrickSurvivalInAppPurchase : MonoBehaviour {
	public static BrickSurvivalInAppPurchase instance;

	public List<MarketItem> marketItemList;
	public bool isMarketItemListRefreshed;


	private bool isEventRegistered;

	public void Awake() {
		// Singleton instance
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy(this.gameObject);
			return;
		}
	}

	public void Start() {

		//Register as a listener for StoreEvents
		if (!this.isEventRegistered) {
			StoreEvents.OnCurrencyBalanceChanged 	+= this.OnCurrencyChanged;
			StoreEvents.OnGoodBalanceChanged 		+= this.OnItemChanged;

			StoreEvents.OnMarketItemsRefreshFinished += this.OnMarketItemsRefreshed;

			StoreEvents.OnMarketPurchaseStarted 	+= this.OnPurchaseStart;
			StoreEvents.OnMarketPurchase 			+= this.OnPurchaseEnd;
			StoreEvents.OnMarketPurchaseCancelled 	+= this.OnPurchaseCanceled;
			StoreEvents.OnUnexpectedErrorInStore 	+= this.OnPurchaseError;


			isEventRegistered =true;
		}

		// If the store is not initilized, then start it up with the default assets
		if (!SoomlaStore.Initialized)
		{
			StoreEvents.OnSoomlaStoreInitialized 	+= this.OnInitialized;
			SoomlaStore.Initialize(new BrickSurvivalAssets());
		}
		else
		{
			SoomlaStore.RefreshMarketItemsDetails();
		}
	}

	private void OnInitialized()
	{

		// Unsubscribes so this handler runs only once per registration.
		StoreEvents.OnSoomlaStoreInitialized 	-= this.OnInitialized;

		SoomlaStore.RefreshMarketItemsDetails();

		int iNew=-1;
		//if null setit up to -1 for the first time
		if(!PlayerPrefs.HasKey("NewPlayerFlag"))
			PlayerPrefs.SetInt("NewPlayerFlag", -1);
		iNew=PlayerPrefs.GetInt("NewPlayerFlag");

		if(iNew<1){
			StoreInventory.GiveItem(BrickSurvivalAssets.ITEM_BOMB_ID, 3);
			StoreInventory.GiveItem(BrickSurvivalAssets.ITEM_EASY_ID, 3);
			StoreInventory.GiveItem(BrickSurvivalAssets.ITEM_EXTENDTIME_ID, 3);
			StoreInventory.GiveItem(BrickSurvivalAssets.ITEM_BULLDOZER_ID, 3);

			PlayerPrefs.SetInt("NewPlayerFlag",1);
		}
	}


	private void OnCurrencyChanged(VirtualCurrency iVC, int iAmount, int iAdded) {
	}

	private void OnItemChanged(VirtualGood iVG, int iAmount, int iAdded) {
	}



	private void OnMarketItemsRefreshed(List<MarketItem> iMarketItems) {
		marketItemList = iMarketItems;
		// Other code can poll this flag to know that marketItemList holds refreshed details.
		isMarketItemListRefreshed = true;
	}

	public void OnApplicationFocus (bool iFocus) {
		if (iFocus) {
			if(SoomlaStore.Initialized){
				SoomlaStore.RefreshMarketItemsDetails();
			}

		}
	}

	private void OnPurchaseStart(PurchasableVirtualItem iItem) {

	}
	private void OnPurchaseEnd(PurchasableVirtualItem iItem, string iPayLoad, Dictionary<string, string> iExtra) {
		MenuManager.instance.HideLoadingPanel ();
	}
	private void OnPurchaseCanceled(PurchasableVirtualItem iItem) {
		MenuManager.instance.HideLoadingPanel ();
	}

	private void OnPurchaseError(string msg) {
		Debug.Log(msg);

		MenuManager.instance.HideLoadingPanel ();
		MenuManager.instance.ShowConnectionFail ();
	}

	public void BuyCurrency40000() {
		// The string must match a pack item id in BrickSurvivalAssets, not the market product id.
		StoreInventory.BuyItem ("currencypack_gold_40000");
		MenuManager.instance.ShowLoadingPanel ();
	}

	public void BuyCurrency88000() {
		StoreInventory.BuyItem ("currencypack_gold_88000");
		MenuManager.instance.ShowLoadingPanel ();
	}

	public void BuyCurrency240000() {
		StoreInventory.BuyItem ("currencypack_gold_240000");
		MenuManager.instance.ShowLoadingPanel ();
	}

	public void BuyCurrency600000() {
		StoreInventory.BuyItem ("currencypack_gold_600000");
		MenuManager.instance.ShowLoadingPanel ();
	}

}
