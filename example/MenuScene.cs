// Scene 1, the Menu: camera, canvas, the session objects (player, store, leaderboard), the click
// effect and the MenuManager with every panel prefab it builds.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Make;

public static partial class Scenes
{
	/// <summary>
	/// MenuPrefabs builds these and MenuScene passes all twelve to the MenuManager.
	/// </summary>
	static GameObject characterPanel, itemPanel, itemMallPanel, mainPanel, resultPanel, checkPanel,
		checkToItemMallPanel, settingsPanel, gmToolPanel, tutorialPanel, randomLoadingPanel, menuLoadingPanel;

	static void MenuPrefabs()
	{
		characterPanel = Panel("CharacterPanel");
		Transform t = characterPanel.transform;
		var character = characterPanel.AddComponent<CharacterPanel>();
		character.bigCharacterSprite = Image("BigCharacter", t);
		GameObject big = character.bigCharacterSprite.gameObject;
		big.AddComponent<BigCharacter>();
		character.bigCharacterAnimator = big.AddComponent<Animator>();
		// Both character-change animations call SetCharacterType 0.2 s after their trigger fires.
		character.bigCharacterAnimator.AddEvent("ChangeCharacterRight", "SetCharacterType", 0.2f);
		character.bigCharacterAnimator.AddEvent("ChangeCharacterLeft", "SetCharacterType", 0.2f);
		character.attributeBG = Image("AttributeBG", t);
		character.right = Button("RightArrow", t, character.SelectCharacterRight).image;
		character.left = Button("LeftArrow", t, character.SelectCharacterLeft).image;
		character.characterName = Text("CharacterName", t);
		// The cast holds because UI adds a RectTransform, which replaces the object's plain
		// Transform.
		character.characterlist = (RectTransform)UI("CharacterList", t).transform;
		// There are six character slots, index 0 to 5. Each has a Select image and a
		// CharacterPrice text as children.
		for (int i = 0; i < 6; i++)
		{
			Image image = Image("Character" + i, character.characterlist);
			var data = image.gameObject.AddComponent<CharacterData>();
			image.gameObject.AddComponent<Animator>();
			data.characterSprite = image;
			data.select = Image("Select" + i, image.transform);
			data.chatacterPrice = Text("CharacterPrice" + i, image.transform);
			character.characterDataList[i] = data;
		}
		character.priceSprite = Image("PriceIcon", t);
		character.priceText = Text("PriceText", t);
		character.goButton = Button("GoButton", t, character.CheckQuestOrBuy).image;
		character.questSprite = Sprite("UI_go");
		character.unlockSprite = Sprite("UI_unlock");
		Button("LeaderboardButton", t, character.ShowLeaderBoard);

		itemPanel = Panel("ItemPanel");
		t = itemPanel.transform;
		var items = itemPanel.AddComponent<ItemPanel>();
		// The order of these names matches the UseItemStatus bits, so toggle i stands for bit 1 <<
		// i. For example, i = 4, Bulldozer, is 16.
		string[] names = { "Random", "Bomb", "Easy", "ExtendTime", "Bulldozer" };
		for (int i = 0; i < 5; i++)
		{
			GameObject go = UI(names[i] + "Toggle", t);
			var toggle = go.AddComponent<Toggle>();
			var data = go.AddComponent<ItemToggleData>();
			data.itemIcon = Image(names[i] + "Icon", go.transform);
			data.checkIcon = Image(names[i] + "Check", go.transform);
			data.explanationText = Text(names[i] + "Explanation", go.transform);
			data.moneyText = Text(names[i] + "Price", go.transform);
			data.moneyIcon = Image(names[i] + "Coin", go.transform);
			// Bind makes a delegate to Scenes.ItemChanged with data as its bound first argument.
			// The toggle's bool becomes isOn, and ItemChanged ignores it and calls data.onChange.
			toggle.onValueChanged.AddListener(Bind<UnityAction<bool>>(data, "ItemChanged"));
			items.itemToggleDataList[i] = data;
		}
		items.characterButton = Button("CharacterButton", t, items.ShowCharacterPanel).image;
		Button("StartGame", t, items.StartGame);

		itemMallPanel = Panel("ItemMallPanel");
		t = itemMallPanel.transform;
		var mall = itemMallPanel.AddComponent<ItemMallPanel>();
		mall.closeBtn = Button("CloseItemMall", t, mall.CloseItemMallPanel);
		for (int i = 0; i < 6; i++)
		{
			// The object names count from 1 while the list counts from 0: MallItem1 is stored at
			// index 0 and MallItem6 at index 5.
			string n = (i + 1).ToString();
			GameObject go = UI("MallItem" + n, t);
			var data = go.AddComponent<ItemMallData>();
			data.icon = Image("MallIcon" + n, go.transform);
			data.price = Text("MallGold" + n, go.transform);
			data.information = Text("MallInfo" + n, go.transform);
			data.discounts = Text("MallDiscount" + n, go.transform);
			// No listener is attached to the buy button here.
			data.buy = Button("MallBuy" + n, go.transform, null);
			Text("MallPrice" + n, data.buy.transform);
			mall.itemMallDataList[i] = data;
		}

		// The main panel is built with UI rather than Panel, so show and click never treat its
		// children as closed. The lambdas below read MenuManager.instance when a button is
		// clicked, not when the prefab is built.
		mainPanel = UI("MainPanel", null);
		t = mainPanel.transform;
		mainPanel.AddComponent<MainPanel>().goldText = Text("GoldText", t);
		mainPanel.AddComponent<HighScore>().highScoreText = Text("HighScoreText", t);
		Button("ItemMallButton", t, () => MenuManager.instance.CreatItemMallPanel());
		Button("SettingButton", t, () => MenuManager.instance.CreatSettingsPanel());
		Button("TutorialButton", t, () => MenuManager.instance.OpenTutoriaPanel());
		Button("GMButton", t, () => MenuManager.instance.OpenGmToolPanel());

		resultPanel = Panel("ResultPanel");
		t = resultPanel.transform;
		var result = resultPanel.AddComponent<NumberPanel>();
		// These texts start disabled, and the show command skips disabled texts. The group of
		// result buttons starts inactive, so click skips those buttons until it is activated.
		result.scoreText = Text("ResultScore", t, "", false);
		result.timeText = Text("ResultTime", t, "", false);
		result.goldText = Text("ResultGold", t, "", false);
		result.bestScoreText = Text("ResultBest", t, "", false);
		result.goldSprite = Image("ResultGoldIcon", t);
		result.goldSprite.enabled = false;
		result.closeButton = UI("ResultButtons", t);
		result.closeButton.SetActive(false);
		Button("ResultCharacters", result.closeButton.transform, result.ShowCharacterPanel);
		Button("ResultItems", result.closeButton.transform, result.ShowItemPanel);

		checkPanel = Panel("CheckPanel");
		var check = checkPanel.AddComponent<CheckPanel>();
		check.goldText = Text("CheckText", checkPanel.transform);
		Button("Buy", checkPanel.transform, check.Buy);
		Button("CancelBuy", checkPanel.transform, check.Close);

		checkToItemMallPanel = Panel("CheckToItemMallPanel");
		var prompt = checkToItemMallPanel.AddComponent<CheckToItemMallPanel>();
		prompt.messageText = Text("PromptText", checkToItemMallPanel.transform);
		Button("Confirm", checkToItemMallPanel.transform, prompt.Confirm);
		Button("ClosePrompt", checkToItemMallPanel.transform, prompt.Close);

		settingsPanel = Panel("SettingsPanel");
		t = settingsPanel.transform;
		var settings = settingsPanel.AddComponent<SettingsPanel>();
		settings.soundButton = Switch("SoundSwitch", t, settings.SwitchSound);
		settings.musicButton = Switch("MusicSwitch", t, settings.SwitchMusic);
		Button("CloseSettings", t, settings.Close);

		gmToolPanel = UI("GMToolPanel", null);
		t = gmToolPanel.transform;
		var gm = gmToolPanel.AddComponent<GMTool>();
		gm.GMLOG = Text("GMLog", t);
		Button("GMAddGold", t, gm.AddGoldByGM);
		Button("GMRemoveCharacters", t, gm.RemoveAllCharacterByGM);
		Button("GMResetItems", t, gm.ResetItemFlag);
		// Bind ties Scenes.Hide to the panel itself, so GMClose deactivates the panel it belongs
		// to.
		Button("GMClose", t, Bind<UnityAction>(gmToolPanel, "Hide"));

		tutorialPanel = Panel("TutorialPanel");
		var tutorial = tutorialPanel.AddComponent<TutorialPanel>();
		tutorial.tutorialImage = Image("TutorialImage", tutorialPanel.transform);
		Button("CloseTutorial", tutorialPanel.transform, tutorial.Close);

		// The random loading panel is stored inactive. LoadingPanel's Awake hides the other
		// loading panel as soon as it wakes.
		randomLoadingPanel = UI("RandomLoadingPanel", null);
		randomLoadingPanel.SetActive(false);
		menuLoadingPanel = UI("LoadingPanel", null);
		menuLoadingPanel.AddComponent<LoadingPanel>();
		Text("LoadingText", menuLoadingPanel.transform, "Loading...");
	}

	/// <summary>
	/// The button's own image becomes the switch background and a Knob child image becomes the
	/// switch. On and off sprites are set for both, plus an Animator on the button.
	/// </summary>
	static SwichButton Switch(string name, Transform parent, UnityAction call)
	{
		Button button = Button(name, parent, call);
		var s = button.gameObject.AddComponent<SwichButton>();
		s.bgSprite = button.image;
		s.switchSprite = Image(name + "Knob", button.transform);
		s.OpenBg = Sprite("switch_bg_on");
		s.CloseBg = Sprite("switch_bg_off");
		s.OpenBtn = Sprite("switch_on");
		s.CloseBtn = Sprite("switch_off");
		s.switchbtnAnimator = button.gameObject.AddComponent<Animator>();
		return s;
	}

	static void MenuScene()
	{
		// Clears the tap target that GameScene sets.
		Host.TapTarget = null;
		MainCamera(5, 0);
		Transform canvas = Canvas();
		Go("GamePlayer").AddComponent<GamePlayer>();
		Go("InAppPurchase").AddComponent<BrickSurvivalInAppPurchase>();
		Go("GameCenterControl").AddComponent<GameCenterControl>();
		GameObject fx = Go("ClickEffect");
		var effect = fx.AddComponent<ClickEffect>();
		effect.emitter = fx.AddComponent<ParticleEmitter>();
		effect.animator = fx.AddComponent<ParticleAnimator>();
		effect.renderer = fx.AddComponent<ParticleRenderer>();

		// The random loading panel goes to loadingPanel2Prefab and the plain one to
		// loadingPanelPrefab.
		var menu = UI("MenuManager", canvas).AddComponent<MenuManager>();
		menu.itemPanelPrefab = itemPanel;
		menu.characterPanelPrefab = characterPanel;
		menu.itemMallPanelPrefab = itemMallPanel;
		menu.mainPanelPrefab = mainPanel;
		menu.resultPanelPrefab = resultPanel;
		menu.checkPanelPrefab = checkPanel;
		menu.checkToItemMallPanelPrefab = checkToItemMallPanel;
		menu.SettingsPanelPF = settingsPanel;
		menu.gmToolPanelPrefab = gmToolPanel;
		menu.tutoriaPanelPrefab = tutorialPanel;
		menu.loadingPanel2Prefab = randomLoadingPanel;
		menu.loadingPanelPrefab = menuLoadingPanel;
	}
}
