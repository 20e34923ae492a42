/*
 * Fills one gold shop entry from parallel tables indexed 0 to 5 and wires its buy button to the
 * matching in-app purchase call. Indices 0 to 3 hold purchasable packs, while 4 and 5 have empty
 * product ids and get no click handler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Soomla.Store;
public class ItemMallData : MonoBehaviour {

	public Image icon;
	public Text price;
	public Text information;
	public Text discounts;
	public Button buy;

	public string productId;

	string[] itemMallSpriteList = {
		"sprite/MainMenu/ItemMall/UI_goldcoin_coins01",
		"sprite/MainMenu/ItemMall/UI_goldcoin_coins04",
		"sprite/MainMenu/ItemMall/UI_goldcoin_coins05",
		"sprite/MainMenu/ItemMall/UI_goldcoin_coins06",
		"sprite/MainMenu/ItemMall/UI_goldcoin_coins05",
		"sprite/MainMenu/ItemMall/UI_goldcoin_coins06",
	};
	string[] itemMallPrice = {
		"  40000",
		"  88000",
		"240000",
		"600000",
		"0",
		"0",
	};
	string[] itemMallInformation = {
		string.Empty,
		"+8000 free coins",
		"+40000 free coins",
		"+200000 free coins",
		string.Empty,
		string.Empty,	
	};
	/// <summary>
	/// Fallback price labels, used until the store's own prices are available.
	/// </summary>
	string[] itemMallBuy = {
		"$0.99",
		"$1.99",
		"$4.99",
		"$9.99",
		string.Empty,
		string.Empty,	
	};
	string[] itemMallProductId = {
		"bouncebrick_gold_40000",
		"bouncebrick_gold_88000",
		"bouncebrick_gold_240000",
		"bouncebrick_gold_600000",
		string.Empty,
		string.Empty,
	};
	public void SetItemMallByIndex(int idx){
		icon.sprite =  Resources.Load<Sprite>(itemMallSpriteList[idx]);
		price.text = itemMallPrice[idx];
		information.text = itemMallInformation[idx];
		buy.GetComponentInChildren<Text>().text = itemMallBuy[idx];
		productId = itemMallProductId [idx];
		// Clearing the listeners first keeps them from piling up when the same entry is set more
		// than once.
		buy.onClick.RemoveAllListeners ();
		switch (idx) {
		case 0:
			buy.onClick.AddListener(()=>{BrickSurvivalInAppPurchase.instance.BuyCurrency40000();});
			break;
		case 1:
			buy.onClick.AddListener(()=>{BrickSurvivalInAppPurchase.instance.BuyCurrency88000();});
			break;
		case 2:
			buy.onClick.AddListener(()=>{BrickSurvivalInAppPurchase.instance.BuyCurrency240000();});
			break;
		case 3:
			buy.onClick.AddListener(()=>{BrickSurvivalInAppPurchase.instance.BuyCurrency600000();});
			break;
		}
	}

	public void RefreshItemMallPrice(int idx){
		// Until the store's item list has been refreshed, the hard-coded label is shown. After
		// that, the label becomes the store's price string for the matching productId, and it
		// stays unchanged if no item matches.
		if (BrickSurvivalInAppPurchase.instance.isMarketItemListRefreshed == false) {
			buy.GetComponentInChildren<Text>().text = itemMallBuy[idx];
			return;
		}
		foreach(MarketItem marketItem in BrickSurvivalInAppPurchase.instance.marketItemList){
			if (marketItem.ProductId == productId) {
				buy.GetComponentInChildren<Text>().text = marketItem.MarketPriceAndCurrency;
				break;
			}
		}
	}
	
}
