using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start-up and the menu, up to the leaderboard, one test each, as a player runs them from scene 0.</summary>
public class MenuPlayTests : GameTest
{
	static Sprite SpriteOf(string name) { return Named(name).GetComponent<Image>().sprite; }
	static bool Active(string name) { return Named(name).activeInHierarchy; }

	/// <summary>Start-up builds the panels and one ADManager, keeps AdType, counts the launch, then the logo and "Title Themes".</summary>
	[Fact]
	public void StartUp()
	{
		Do("wait 3");
		Assert.True(Active("TitlePanel") && Active("LogoPanel") && Named("LoaderLoadingPanel") != null);
		Assert.Equal("AD", Host.Objects.Single(g => g.name == "ADManager").tag);
		Assert.Contains("FB: app activated", Log.ToString());
		Assert.Empty(Music);
		Do("wait 0.1");
		Assert.False(Active("LogoPanel"));
		Assert.Equal(new[] { "Title Themes" }, Music);
		int adType = PlayerPrefs.GetInt("AdType");
		Assert.InRange(adType, 0, 1);
		Launch();
		Do("wait 4");
		Assert.Equal(adType, PlayerPrefs.GetInt("AdType"));
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerTimes"));
	}

	/// <summary>The house-ad image came, so the fake ad and its buttons show on the Canvas, and no interstitial even on the 5th launch.</summary>
	[Fact]
	public void StartUpAd()
	{
		PlayerPrefs.SetInt("PlayerTimes", 4);
		Do("wait 4");
		GameObject ad = Named("fakeAD");
		Assert.Equal("Canvas", ad.transform.parent.name);
		Assert.Equal(new Vector2(600, 400), ad.GetComponent<RectTransform>().sizeDelta);
		Assert.True(Active("closeButton") && Active("openWebButton"));
		Assert.DoesNotContain("interstitial", Log.ToString());
	}

	/// <summary>The house ad's open-web button opens the page, its close button hides the ad and both buttons.</summary>
	[Fact]
	public void HouseAdButtons()
	{
		Do("wait 4", "click openWebButton");
		Assert.Contains("OpenURL: https://itunes.apple.com/", Log.ToString());
		Do("click closeButton");
		Assert.False(Active("fakeAD") || Active("closeButton") || Active("openWebButton"));
	}

	/// <summary>Play shrinks the button, stops the BGM, counts the loading up, then the menu with the character panel and "Menu Themes".</summary>
	[Fact]
	public void PlayOpensMenu()
	{
		Do("wait 4", "click PlayButton");
		Assert.True(Named("PlayButton").GetComponent<Animator>().GetBool("IsShrink"));
		Assert.Empty(Music);
		Do("wait 1");
		int first = int.Parse(TextOf("PercentText").TrimEnd('%'));
		Do("wait 0.5");
		Assert.InRange(int.Parse(TextOf("PercentText").TrimEnd('%')), first + 1, 99);
		Do("wait 2");
		Assert.Null(Find<Loader>());
		Assert.True(IsOpen("CharacterPanel"));
		Assert.Equal(new[] { "Menu Themes" }, Music);
	}

	/// <summary>The arrows and a swipe change the character; picture, name, background, arrows, price and the item panel's button follow the animation's event.</summary>
	[Fact]
	public void Characters()
	{
		ToMenu();
		Do("click RightArrow");
		Assert.Equal("PUSS IN BOOTS", TextOf("CharacterName"));
		Do("wait 0.3");
		Assert.Equal("CAPTAIN HOOK", TextOf("CharacterName"));
		Assert.Equal("Hook_rim", SpriteOf("BigCharacter").name);
		Assert.Equal(Color.black, Named("BigCharacter").GetComponent<Image>().color);
		Assert.Equal("36000", TextOf("PriceText"));
		Assert.True(Named("PriceText").GetComponent<Text>().enabled);
		Assert.NotEqual(0, Named("LeftArrow").GetComponent<Image>().color.a);
		Assert.Equal("ball_hook2(Clone)", SpriteOf("CharacterButton").name);
		Do("swipe -100", "wait 0.3");
		Assert.Equal("PETER PAN", TextOf("CharacterName"));
		Assert.Equal("UI_brick_04character_BGcircle_green", SpriteOf("AttributeBG").name);
		Do("swipe 100", "wait 0.3", "click LeftArrow", "wait 0.3");
		Assert.Equal("PUSS IN BOOTS", TextOf("CharacterName"));
		Assert.Equal(0, Named("LeftArrow").GetComponent<Image>().color.a);
		Assert.False(Named("PriceText").GetComponent<Text>().enabled);
	}

	/// <summary>Go on a locked character opens the check panel, Buy pays and unlocks; the next one costs more; too little gold opens the item mall; an owned one goes to the items.</summary>
	[Fact]
	public void BuyCharacter()
	{
		ToMenu();
		StoreInventory.GiveItem("currency_gold", 50000);
		Do("click RightArrow", "wait 0.3", "click GoButton");
		Assert.True(IsOpen("CheckPanel"));
		Assert.Equal("Cost    36000 to unlock\nCAPTAIN HOOK", TextOf("CheckText"));
		Do("click Buy");
		Assert.False(IsOpen("CheckPanel"));
		Assert.Equal(14000, Gold);
		Assert.Equal("14000", TextOf("GoldText"));
		Assert.Equal(Color.white, Named("BigCharacter").GetComponent<Image>().color);
		Do("click RightArrow", "wait 0.3");
		Assert.Equal("40500", TextOf("PriceText"));
		Do("click GoButton");
		Assert.True(IsOpen("ItemMallPanel"));
		Assert.False(IsOpen("CheckPanel"));
		Do("click CloseItemMall", "click LeftArrow", "wait 0.3", "click GoButton");
		Assert.True(IsOpen("ItemPanel"));
	}

	/// <summary>The item toggles: stock shows "FREE x N", Random turns the others off and locks them, the gold shown is less the unstocked items.</summary>
	[Fact]
	public void ItemToggles()
	{
		ToMenu();
		StoreInventory.GiveItem("currency_gold", 20000);
		Do("click GoButton");
		foreach (string item in new[] { "Bomb", "Easy", "ExtendTime", "Bulldozer" }) Assert.Equal("FREE x 3", TextOf(item + "Price"));
		Assert.Equal("5000", TextOf("RandomPrice").Trim());
		Do("click BombToggle");
		Assert.Equal("FREE x 2", TextOf("BombPrice"));
		Assert.Equal("20000", TextOf("GoldText"));
		Do("click RandomToggle");
		Assert.Equal("15000", TextOf("GoldText"));
		Toggle bomb = Named("BombToggle").GetComponent<Toggle>();
		Assert.False(bomb.isOn || bomb.interactable);
		Assert.Equal(GameDefine.UseItemStatus.RANDOM, GamePlayer.instance.itemUse);
	}

	/// <summary>Too little gold opens the prompt, whose confirm opens the item mall, and pays nothing; Random alone pays, flickers its icon onto one of the four and loads the game after 2.9 s.</summary>
	[Fact]
	public void StartGameFromItems()
	{
		ToMenu();
		Do("click GoButton", "click RandomToggle", "click StartGame");
		Assert.True(IsOpen("CheckToItemMallPanel"));
		Assert.Equal("Not enough gold for the chosen items.\nGo to the item mall?", TextOf("PromptText"));
		Do("click Confirm");
		Assert.True(IsOpen("ItemMallPanel"));
		StoreInventory.GiveItem("currency_gold", 5000);
		Do("click CloseItemMall", "click StartGame");
		Assert.Equal(0, Gold);
		Assert.True(Active("RandomLoadingPanel"));
		Do("wait 1");
		int picked = GamePlayer.instance.itemIdx;
		Assert.InRange(picked, 1, 4);
		Assert.Equal(1 << picked, GamePlayer.instance.itemUse);
		Assert.Equal("UI_brick_09itemstore_0" + (picked + 1), SpriteOf("RandomIcon").name);
		Do("wait 1.8");
		Assert.NotNull(Find<MenuManager>());
		Do("wait 0.2");
		Assert.Null(Find<MenuManager>());
		Assert.NotNull(Find<GameControl>());
	}

	/// <summary>The item mall's six entries and prices, then the store's; a gold pack shows the loading panel, the store answers unpaid, it hides and the gold stays.</summary>
	[Fact]
	public void ItemMall()
	{
		ToMenu();
		Do("click ItemMallButton");
		Assert.True(IsOpen("ItemMallPanel"));
		string[] gold = { "40000", "88000", "240000", "600000", "0", "0" }, price = { "$0.99", "$1.99", "$4.99", "$9.99", "", "" };
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(gold[i], TextOf("MallGold" + (i + 1)).Trim());
			Assert.Equal(price[i], TextOf("MallPrice" + (i + 1)));
		}
		BrickSurvivalInAppPurchase.instance.marketItemList[1].MarketPriceAndCurrency = "NT$65";
		Do("click CloseItemMall", "click ItemMallButton");
		Assert.Equal("NT$65", TextOf("MallPrice2"));
		Do("click MallBuy2");
		Assert.True(Active("LoadingPanel"));
		Do("wait 1.1");
		Assert.False(Active("LoadingPanel"));
		Assert.Contains("billing answers Unpaid for currencypack_gold_88000", Log.ToString());
		Assert.Equal(0, Gold);
		Assert.Equal("0", TextOf("GoldText"));
	}

	/// <summary>The sound and music switches flip, are saved and silence the SFX and the BGM.</summary>
	[Fact]
	public void SoundAndMusicSwitches()
	{
		ToMenu();
		Do("click SettingButton");
		Assert.True(IsOpen("SettingsPanel") && IsOpen("SoundSwitch") && IsOpen("MusicSwitch"));
		Do("click SoundSwitch", "click MusicSwitch", "wait 0.5");
		Assert.False(IsOpen("SoundSwitch") || IsOpen("MusicSwitch"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sound") + PlayerPrefs.GetInt("Mouse"));
		Assert.Empty(Music);
		Do("click CloseSettings", "click GoButton");
		AudioSource sfx = Named("Main Camera").GetComponent<AudioSource>();
		Assert.Equal("08780_SFX_Button", sfx.lastOneShot.name);
		Assert.Equal(0, sfx.lastOneShotVolume);
		Do("click SettingButton", "click MusicSwitch", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("Mouse"));
		Assert.Equal(new[] { "Menu Themes" }, Music);
	}

	/// <summary>The tutorial opens with the tutorial picture and closes.</summary>
	[Fact]
	public void Tutorial()
	{
		ToMenu();
		Do("click TutorialButton");
		Assert.True(IsOpen("TutorialPanel"));
		Assert.Equal("UI_brick_00battle_tutorial", SpriteOf("TutorialImage").name);
		Do("click CloseTutorial");
		Assert.False(IsOpen("TutorialPanel"));
	}

	/// <summary>The GM tool shows the errors logged, adds 5000 gold, removes the bought characters, clears the new-player flag and the items.</summary>
	[Fact]
	public void GMToolButtons()
	{
		ToMenu();
		StoreInventory.GiveItem("character_Buy_Status", GameDefine.CharacterStatus.HOOK);
		Debug.LogError("broken thing");
		Debug.Log("plain line");
		Do("click GMButton");
		Assert.Equal("broken thing\n", TextOf("GMLog"));
		Do("click GMAddGold", "click GMRemoveCharacters", "click GMResetItems");
		Assert.Equal("5000", TextOf("GoldText"));
		Assert.Equal(0, GamePlayer.instance.characterBuyStatus);
		Assert.False(PlayerPrefs.HasKey("NewPlayerFlag"));
		Assert.All(StoreInfo.Goods, g => Assert.Equal(0, StoreInventory.GetItemBalance(g.ItemId)));
		Do("click GMClose");
		Assert.False(Active("GMToolPanel"));
	}

	/// <summary>The leaderboard button signs in first, then shows the board.</summary>
	[Fact]
	public void LeaderboardAfterSignIn()
	{
		ToMenu();
		Do("click LeaderboardButton");
		string log = Log.ToString();
		Assert.InRange(log.IndexOf("Play Games: signed in"), 0, log.IndexOf("Play Games leaderboards:"));
		Assert.True(Social.localUser.authenticated);
	}
}
