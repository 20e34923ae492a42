using UnityEngine;
using Soomla.Store;

/// <summary>
/// Store catalogue passed to SoomlaStore.Initialize; the ids below are what purchases and balances
/// refer to.
/// </summary>
public class BrickSurvivalAssets : IStoreAssets {
	/// <summary>
	/// Soomla compares this number to decide whether to reload the stored catalogue, so raise it
	/// whenever the assets change.
	/// </summary>
	public int GetVersion(){ return 5; }
	/** Static Final Members **/
	public const string CURRENCY_ID_GOLD       = 	"currency_gold";
	/// <summary>
	/// A second virtual currency, kept apart from gold, that the character purchase status is
	/// stored under.
	/// </summary>
	public const string character_Buy_Status = "character_Buy_Status";

	public static VirtualCurrency CURRENCY_GOLD = 
	new VirtualCurrency(
		"Gold",								// name
		"Gold coins which can be used to purchase good stuffs.",	// description
		CURRENCY_ID_GOLD						// item id
	);

	public static VirtualCurrency CHARACTER_BUY_STATUS = 
		new VirtualCurrency(
			"character_Buy_Status",								// name
			"character_Buy_Status.",	// description
			character_Buy_Status						// item id
		);

	/// <summary>
	/// The product id must match the product set up in the app store; the item id is what BuyItem
	/// uses.
	/// </summary>
	public const string CURRENCYPACK_PID_GOLD_40000 = "bouncebrick_gold_40000" ;
	public static VirtualCurrencyPack CURRENCYPACK_GOLD_40000 = 
	new VirtualCurrencyPack(
		"40000 gold",								// name
		"Get 40000 gold coins",					// description
		"currencypack_gold_40000",       			// item id
		40000,										// number of currencies in the pack
		CURRENCY_ID_GOLD,						// the currency associated with this pack
		// purchase type with PurchaseWithMarket
		new PurchaseWithMarket(CURRENCYPACK_PID_GOLD_40000, 0.99)
	);

	/// <summary>
	/// 88000 gold for 1.99.
	/// </summary>
	public const string CURRENCYPACK_PID_GOLD_88000 = "bouncebrick_gold_88000" ;
	public static VirtualCurrencyPack CURRENCYPACK_GOLD_88000 = 
	new VirtualCurrencyPack(
		"88000 gold",								// name
		"Get 88000 gold coins",					// description
		"currencypack_gold_88000",       			// item id
		88000,										// number of currencies in the pack
		CURRENCY_ID_GOLD,						// the currency associated with this pack
		// purchase type with PurchaseWithMarket
		new PurchaseWithMarket(CURRENCYPACK_PID_GOLD_88000, 1.99)
	);

	/// <summary>
	/// 240000 gold for 4.99.
	/// </summary>
	public const string CURRENCYPACK_PID_GOLD_240000 = "bouncebrick_gold_240000" ;
	public static VirtualCurrencyPack CURRENCYPACK_GOLD_240000 = 
	new VirtualCurrencyPack(
		"240000 gold",								// name
		"Get 240000 gold coins",					// description
		"currencypack_gold_240000",       			// item id
		240000,										// number of currencies in the pack
		CURRENCY_ID_GOLD,						// the currency associated with this pack
		// purchase type with PurchaseWithMarket
		new PurchaseWithMarket(CURRENCYPACK_PID_GOLD_240000, 4.99)
	);

	/// <summary>
	/// 600000 gold for 9.99.
	/// </summary>
	public const string CURRENCYPACK_PID_GOLD_600000 = "bouncebrick_gold_600000" ;
	public static VirtualCurrencyPack CURRENCYPACK_GOLD_600000 = 
	new VirtualCurrencyPack(
		"600000 gold",								// name
		"Get 600000 gold coins",					// description
		"currencypack_gold_600000",       			// item id
		600000,										// number of currencies in the pack
		CURRENCY_ID_GOLD,						// the currency associated with this pack
		// purchase type with PurchaseWithMarket
		new PurchaseWithMarket(CURRENCYPACK_PID_GOLD_600000, 9.99)
	);


	//SingleUseVG = not has history
	public const string ITEM_RANDOM_ID     = 	"item_random";
	/// <summary>
	/// Boosters are bought with gold; the prices must stay in line with CharacterDefine.itemPrice.
	/// </summary>
	public static SingleUseVG ITEM_RANDOM =
	new SingleUseVG(
		"Random",								// name
		"Random",				// description
		ITEM_RANDOM_ID,						// item id
		new PurchaseWithVirtualItem(CURRENCY_ID_GOLD,5000)
	);

	public const string ITEM_BOMB_ID     = 	"item_bomb";
	public static SingleUseVG ITEM_BOMB =
		new SingleUseVG(
			"Bomb",								// name
			"Bomb",				// description
			ITEM_BOMB_ID,						// item id
			new PurchaseWithVirtualItem(CURRENCY_ID_GOLD,5000)
		);

	public const string ITEM_EASY_ID     = 	"item_easy";
	public static SingleUseVG ITEM_EASY =
		new SingleUseVG(
			"Easy",								// name
			"Easy",				// description
			ITEM_EASY_ID,						// item id
			new PurchaseWithVirtualItem(CURRENCY_ID_GOLD,10000)
		);

	public const string ITEM_EXTENDTIME_ID     = 	"item_extendtime";
	public static SingleUseVG ITEM_EXTENDTIME =
		new SingleUseVG(
			"Extend Time",								// name
			"Extend Time",				// description
			ITEM_EXTENDTIME_ID,						// item id
			new PurchaseWithVirtualItem(CURRENCY_ID_GOLD,5000)
		);

	public const string ITEM_BULLDOZER_ID     = 	"item_bulldozer";
	public static SingleUseVG ITEM_BULLDOZER =
		new SingleUseVG(
			"Bulldozer",								// name
			"Bulldozer",				// description
			ITEM_BULLDOZER_ID,						// item id
			new PurchaseWithVirtualItem(CURRENCY_ID_GOLD,12000)
		);

	/** IStoreAssets implementation **/

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{CURRENCY_GOLD,CHARACTER_BUY_STATUS};
	}

	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{ITEM_RANDOM, ITEM_BOMB, ITEM_EASY, ITEM_EXTENDTIME, ITEM_BULLDOZER};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{CURRENCYPACK_GOLD_40000,CURRENCYPACK_GOLD_88000,CURRENCYPACK_GOLD_240000,CURRENCYPACK_GOLD_600000};
	}

	public VirtualCategory[] GetCategories() {
		// No categories are defined, so an empty array is returned.
		return new VirtualCategory[]{};
	}
}
