using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and error paths that the start-up and menu tests rest on; the house-ad server does not answer.</summary>
public class MenuRulesTests : GameTest
{
	public MenuRulesTests() : base(false) { }

	static Toggle[] LockedByRandom()
	{
		return new[] { "Bomb", "Easy", "ExtendTime", "Bulldozer" }.Select(n => Named(n + "Toggle").GetComponent<Toggle>()).ToArray();
	}

	/// <summary>With no house ad, every 5th launch shows admob when (launch / 5) % 2 is AdType, else chartboost; other launches none.</summary>
	[Theory]
	[InlineData(0, 5, "Chartboost interstitial shown", "Admob interstitial")]
	[InlineData(1, 5, "Admob interstitial android-interstitial shown", "Chartboost")]
	[InlineData(0, 4, "Load fake AD failed!", "interstitial")]
	public void StartUpAdByLaunchCountAndAdType(int adType, int launch, string shown, string notShown)
	{
		PlayerPrefs.SetInt("AdType", adType);
		PlayerPrefs.SetInt("PlayerTimes", launch - 1);
		Do("wait 4");
		Assert.Equal(launch, PlayerPrefs.GetInt("PlayerTimes"));
		Assert.Contains(shown, Log.ToString());
		Assert.DoesNotContain(notShown, Log.ToString());
		Assert.Null(Named("fakeAD"));
	}

	/// <summary>A house-ad image taller than 80% of the screen is scaled down to it, keeping its shape.</summary>
	[Fact]
	public void FakeAdAtMost80PercentOfScreen()
	{
		Do("wait 4");
		Find<ADManager>().showFakeAD(new Texture2D(500, 2048));
		Assert.Equal(new Vector2(250, 1024), Named("fakeAD").GetComponent<RectTransform>().sizeDelta);
	}

	/// <summary>Exactly the price opens the check panel; gold lost before Buy makes Buy do nothing.</summary>
	[Fact]
	public void TooLittleGoldAtBuy()
	{
		ToMenu();
		StoreInventory.GiveItem("currency_gold", 36000);
		Do("click RightArrow", "wait 0.3", "click GoButton");
		Assert.True(IsOpen("CheckPanel"));
		StoreInventory.TakeItem("currency_gold", 1);
		Do("click Buy");
		Assert.True(IsOpen("CheckPanel"));
		Assert.Equal(35999, Gold);
		Assert.Equal(0, GamePlayer.instance.characterBuyStatus);
	}

	/// <summary>Random turns the other four off and locks them, so clicks on them do nothing; turning it off unlocks them, still off.</summary>
	[Fact]
	public void RandomLock()
	{
		ToMenu();
		Do("click GoButton", "click EasyToggle", "click RandomToggle", "click BulldozerToggle");
		Assert.Equal(GameDefine.UseItemStatus.RANDOM, GamePlayer.instance.itemUse);
		Assert.All(LockedByRandom(), t => Assert.False(t.isOn || t.interactable));
		Do("click RandomToggle");
		Assert.Equal(0, GamePlayer.instance.itemUse);
		Assert.All(LockedByRandom(), t => Assert.True(!t.isOn && t.interactable));
		Do("click EasyToggle");
		Assert.Equal(GameDefine.UseItemStatus.EASY, GamePlayer.instance.itemUse);
	}

	/// <summary>Chosen items in stock take one each and only the others cost gold; one gold short pays nothing at all.</summary>
	[Fact]
	public void StockUsedBeforeGold()
	{
		ToMenu();
		StoreInventory.TakeItem("item_easy", 3);
		StoreInventory.GiveItem("currency_gold", 9999);
		Do("click GoButton", "click BombToggle", "click EasyToggle");
		Assert.Equal("-1", TextOf("GoldText"));
		Do("click StartGame");
		Assert.True(IsOpen("CheckToItemMallPanel"));
		Assert.Equal(3, StoreInventory.GetItemBalance("item_bomb"));
		Assert.Equal(9999, Gold);
		StoreInventory.GiveItem("currency_gold", 1);
		Do("click ClosePrompt", "click StartGame");
		Assert.Equal(2, StoreInventory.GetItemBalance("item_bomb"));
		Assert.Equal(0, Gold);
		Assert.Equal(GameDefine.UseItemStatus.BOMB | GameDefine.UseItemStatus.EASY, GamePlayer.instance.itemUse);
		Assert.NotNull(Find<GameControl>());
	}

	/// <summary>A store error hides the loading panel and opens the connection-failed prompt; a paid pack hides it and adds its gold.</summary>
	[Theory]
	[InlineData(BillingAnswer.Fail, 0)]
	[InlineData(BillingAnswer.Pay, 40000)]
	public void StoreAnswers(BillingAnswer answer, int gold)
	{
		ToMenu();
		StoreBilling.Answer = answer;
		Do("click ItemMallButton", "click MallBuy1", "wait 1.1");
		Assert.False(Named("LoadingPanel").activeSelf);
		Assert.Equal(gold, Gold);
		Assert.Equal(gold.ToString(), TextOf("GoldText"));
		Assert.Equal(answer == BillingAnswer.Fail, IsOpen("CheckToItemMallPanel"));
		if (answer == BillingAnswer.Fail) Assert.Equal("Connection failed.\nPlease try again later.", TextOf("PromptText"));
	}
}
