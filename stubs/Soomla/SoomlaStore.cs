// Stand-in for the Soomla Store SDK: the store, its events and the inventory. Balances are kept in
// PlayerPrefs ("soomla.balance.<itemId>"), as Soomla keeps them on the device; billing answers unpaid
// unless a test sets StoreBilling.Answer.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static System.Action OnSoomlaStoreInitialized;
		public static System.Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static System.Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static System.Action<List<MarketItem>> OnMarketItemsRefreshFinished;
		public static System.Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static System.Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static System.Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static System.Action<string> OnUnexpectedErrorInStore;
	}

	/// <summary>The catalogue given to SoomlaStore.Initialize.</summary>
	public static class StoreInfo
	{
		public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
		public static List<VirtualGood> Goods = new List<VirtualGood>();
		public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();

		internal static VirtualItem Find(string itemId)
		{
			return Currencies.Concat<VirtualItem>(Goods).Concat(CurrencyPacks).FirstOrDefault(i => i.ItemId == itemId);
		}
	}

	public static class SoomlaStore
	{
		public static bool Initialized { get; internal set; }

		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.Currencies = assets.GetCurrencies().ToList();
			StoreInfo.Goods = assets.GetGoods().ToList();
			StoreInfo.CurrencyPacks = assets.GetCurrencyPacks().ToList();
			Initialized = true;
			StoreEvents.OnSoomlaStoreInitialized?.Invoke();
		}

		/// <summary>Answers with a MarketItem per market pack, priced from the catalogue ("$0.99").</summary>
		public static void RefreshMarketItemsDetails()
		{
			var items = new List<MarketItem>();
			foreach (var pack in StoreInfo.CurrencyPacks)
			{
				var market = pack.PurchaseType as PurchaseWithMarket;
				if (market == null) continue;
				market.MarketItem.MarketPriceAndCurrency = "$" + market.MarketItem.Price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
				items.Add(market.MarketItem);
			}
			StoreEvents.OnMarketItemsRefreshFinished?.Invoke(items);
		}
	}

	public static class StoreInventory
	{
		public static int GetItemBalance(string itemId)
		{
			return PlayerPrefs.GetInt("soomla.balance." + itemId, 0);
		}

		public static void GiveItem(string itemId, int amount)
		{
			int balance = GetItemBalance(itemId) + amount;
			PlayerPrefs.SetInt("soomla.balance." + itemId, balance);
			var item = StoreInfo.Find(itemId);
			if (item is VirtualCurrency) StoreEvents.OnCurrencyBalanceChanged?.Invoke((VirtualCurrency)item, balance, amount);
			else if (item is VirtualGood) StoreEvents.OnGoodBalanceChanged?.Invoke((VirtualGood)item, balance, amount);
		}

		public static void TakeItem(string itemId, int amount)
		{
			GiveItem(itemId, -amount);
		}

		/// <summary>Buys a market pack: started, then the billing's answer (StoreBilling.Answer).</summary>
		public static void BuyItem(string itemId)
		{
			var pack = StoreInfo.Find(itemId) as VirtualCurrencyPack;
			if (pack == null || !(pack.PurchaseType is PurchaseWithMarket))
			{
				Debug.Log("Soomla: " + itemId + " is not a market item");
				return;
			}
			StoreEvents.OnMarketPurchaseStarted?.Invoke(pack);
			var go = new GameObject("SoomlaBilling");
			Object.DontDestroyOnLoad(go);
			go.AddComponent<BillingAnswerer>().pack = pack;
		}
	}

	/// <summary>The billing answers a second later, as a device's store sheet answers after the buy call returns.</summary>
	class BillingAnswerer : MonoBehaviour
	{
		internal VirtualCurrencyPack pack;

		void Start()
		{
			Invoke("Answer", 1f);
		}

		void Answer()
		{
			Debug.Log("Soomla: billing answers " + StoreBilling.Answer + " for " + pack.ItemId);
			if (StoreBilling.Answer == BillingAnswer.Unpaid)
				StoreEvents.OnMarketPurchaseCancelled?.Invoke(pack);
			else if (StoreBilling.Answer == BillingAnswer.Fail)
				StoreEvents.OnUnexpectedErrorInStore?.Invoke("billing failed for " + pack.ItemId);
			else
			{
				StoreEvents.OnMarketPurchase?.Invoke(pack, "", new Dictionary<string, string>());
				StoreInventory.GiveItem(pack.CurrencyItemId, pack.CurrencyAmount);
			}
			Destroy(gameObject);
		}
	}

	public enum BillingAnswer { Unpaid, Pay, Fail }

	/// <summary>Test hook only (nothing in the game sets it): the billing's answer, and a new launch.</summary>
	public static class StoreBilling
	{
		public static BillingAnswer Answer = BillingAnswer.Unpaid;

		/// <summary>Forgets the store's start, every event handler and the answer set, as a new launch does.</summary>
		public static void NewLaunch()
		{
			Answer = BillingAnswer.Unpaid;
			SoomlaStore.Initialized = false;
			StoreEvents.OnSoomlaStoreInitialized = null;
			StoreEvents.OnCurrencyBalanceChanged = null;
			StoreEvents.OnGoodBalanceChanged = null;
			StoreEvents.OnMarketItemsRefreshFinished = null;
			StoreEvents.OnMarketPurchaseStarted = null;
			StoreEvents.OnMarketPurchase = null;
			StoreEvents.OnMarketPurchaseCancelled = null;
			StoreEvents.OnUnexpectedErrorInStore = null;
		}
	}
}
