// Scene 2, the Game. World layout (orthographic camera of half-height 128/3 at y 20: 15 pixels a
// unit, x -24..24 and y -22.7..62.7 on the 720x1280 screen): BrickControl at (-21, 0), eight columns
// 6 units apart (x -21..21, bricks 5.8 x 2.8), 18 rows 3 units apart from y 0 up; the ball hangs at
// (0, -5) (GameControl); walls just outside the columns and above the top of the screen; the
// Bulldozer at y -14.5 and the DestroyWell below y -16. A tap sends the ball up at 30 units/s under
// 9.81 x its gravity scale (1 at level 1): it rises about 46 units, into the bricks from y 28.6 up.
using UnityEngine;
using UnityEngine.UI;
using static Make;

public static partial class Scenes
{
	/// <summary>
	/// GamePrefabs fills these fields and GameScene reads them, so scene 2 depends on GamePrefabs
	/// having run first. GameScene gives the ball and drop prefabs to GameControl.
	/// </summary>
	static GameObject ballPrefab, dropPrefab, clickPrefab;
	static LineBrick lineBrickPrefab;

	/// <summary>
	/// The build order matters. The drop prefab and the shard group must exist before the brick,
	/// because the brick keeps references to both. The brick must exist before the line brick,
	/// because the line brick copies it.
	/// </summary>
	static void GamePrefabs()
	{
		dropPrefab = Host.NewPrefab("Drop");
		dropPrefab.tag = "Drop";
		dropPrefab.AddComponent<SpriteRenderer>();
		dropPrefab.AddComponent<Rigidbody2D>();
		// The drop is a 2 x 2 trigger, so it passes through other colliders and only raises
		// trigger events. Bulldozer collects an object on trigger entry only when its tag is
		// "Drop", which is why the tag is set above.
		Box(dropPrefab, 2, 2, true);
		var drop = dropPrefab.AddComponent<dropthing>();
		drop.goldSprite = Sprite("drop_coin");
		drop.diamondSprite = Sprite("drop_diamond");

		ballPrefab = Host.NewPrefab("Ball");
		ballPrefab.tag = "Ball";
		ballPrefab.AddComponent<SpriteRenderer>();
		ballPrefab.AddComponent<Rigidbody2D>();
		ballPrefab.AddComponent<CircleCollider2D>().radius = 1.5f;
		GameObject combo = Go("ComboEffect", ballPrefab.transform);
		combo.AddComponent<SpriteRenderer>();
		combo.SetActive(false);
		ballPrefab.AddComponent<ball>().comboEffect = combo;

		clickPrefab = Host.NewPrefab("MouseClick");
		clickPrefab.AddComponent<MouseClick>();
		clickPrefab.AddComponent<Animator>().AddEvent("", "DestroyObject", 0.5f);

		GameObject broken = Host.NewPrefab("BrickBroken");
		var group = broken.AddComponent<BrickBrokenGroup>();
		// The array length and the loop count are both 4. Each slot gets the BrickBroken of one
		// shard child, Shard0 to Shard3.
		group.brickBrokenList = new BrickBroken[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject shard = Go("Shard" + i, broken.transform);
			shard.AddComponent<SpriteRenderer>();
			shard.AddComponent<Rigidbody2D>();
			group.brickBrokenList[i] = shard.AddComponent<BrickBroken>();
		}

		GameObject brickGo = Host.NewPrefab("Brick");
		brickGo.AddComponent<SpriteRenderer>();
		brickGo.AddComponent<Animator>();
		// The brick is a solid collider, so the ball bounces off it. It is 5.8 x 2.8 on a 6 x 3
		// grid (delta_X 6, delta_Y 3), which leaves a 6 - 5.8 = 0.2 unit gap between columns and 3
		// - 2.8 = 0.2 between rows.
		Box(brickGo, 5.8f, 2.8f, false);
		var brick = brickGo.AddComponent<Brick>();
		brick.drop = dropPrefab;
		brick.broken = broken;
		// Sprites(name, n) returns n sprites named name plus an index. For example,
		// Sprites("brick_rock", 3) gives brick_rock0, brick_rock1 and brick_rock2, so each
		// material gets one more sprite than the one before it, from 1 to 5.
		brick.spriteBrick = new[] { Sprite("brick_normal"), Sprite("brick_gold") };
		brick.spriteNormal = Sprites("brick_normal", 1);
		brick.spriteWood = Sprites("brick_wood", 2);
		brick.spriteRock = Sprites("brick_rock", 3);
		brick.spriteDiamon = Sprites("brick_diamond", 4);
		brick.spriteSteel = Sprites("brick_steel", 5);

		lineBrickPrefab = Host.NewPrefab("LineBrick").AddComponent<LineBrick>();
		lineBrickPrefab.singleBrick = brick;
		// This spacing matches the columns. Eight columns starting at BrickControl's x of -21 end
		// at -21 + 7 * 6 = 21.
		lineBrickPrefab.delta_X = 6;
		lineBrickPrefab.broken = broken;
	}

	static void GameScene()
	{
		MainCamera(128f / 3, 20);
		Transform canvas = Canvas();
		GameObject control = Go("GameControl");
		var game = control.AddComponent<GameControl>();
		game.timeControl = control.AddComponent<TimeControl>();
		game.scoreControl = control.AddComponent<ScoreControl>();
		game.feverControl = control.AddComponent<FeverControl>();
		game.ball = ballPrefab.GetComponent<ball>();
		game.dropGO = dropPrefab;
		game.mouseClickPrefabe = clickPrefab;
		game.negativeBrick = 1;
		game.negativeBall = 1;

		// FeverControl is given this same BrickControl, so both work on one set of brick rows
		// stacked delta_Y = 3 units apart.
		var bricks = Go("BrickControl", null, -21, 0).AddComponent<BrickControl>();
		bricks.LineBrick = lineBrickPrefab;
		bricks.delta_Y = 3;
		game.feverControl.brickControl = bricks;
		GameObject bar = Go("FeverBar", null, -54, 60);
		bar.AddComponent<SpriteRenderer>();
		game.feverControl.feverBar = bar.AddComponent<FeverBar>();
		game.feverControl.feverBar.nomral = Sprite("fever_bar");
		game.feverControl.feverBar.big = Sprite("fever_bar_big");

		// Each side wall is 6 wide and centred at ±27, so its inner face is at ±24, the screen
		// edge. Each is 100 tall around y 20, which covers y -30 to 70. The top wall spans y 63 to
		// 69, just above the visible top.
		Box(Go("LeftWall", null, -27, 20), 6, 100, false).tag = "Wall";
		Box(Go("RightWall", null, 27, 20), 6, 100, false).tag = "Wall";
		Box(Go("TopWall", null, 0, 66), 60, 6, false).tag = "Wall";
		GameObject dozer = Go("Bulldozer", null, 0, -14.5f);
		dozer.AddComponent<SpriteRenderer>();
		// This 48-wide trigger covers x -24 to 24. Bulldozer's Awake deactivates it unless the
		// BULLDOZER bit (16) is set in GamePlayer.itemUse.
		Box(dozer, 48, 2, true);
		game.bulldozer = dozer.AddComponent<Bulldozer>();
		GameObject well = Go("DestroyWell", null, 0, -20);
		// Centred at y -20 and 8 tall, the well's trigger spans y -24 to -16.
		Box(well, 60, 8, true);
		var destroyWell = well.AddComponent<DestroyWell>();

		GameObject click = UI("ClickPanel", canvas);
		// The click panel is sized to the whole screen and becomes Host.TapTarget. The Loader and
		// Menu scenes set TapTarget back to null.
		click.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		click.AddComponent<ClickPanel>();
		Host.TapTarget = click;
		game.goldText = Text("GoldText", canvas);
		game.scoreControl.scoreText = Text("ScoreText", canvas);
		game.pauseButton = Button("PauseButton", canvas, game.SwitchPause);
		game.Setting = Button("GameSettingButton", canvas, game.StartSetting);
		GameObject setting = UI("SetLevelPanel", canvas);
		game.setLevelPanel = (RectTransform)setting.transform;
		Button("CloseSetting", setting.transform, game.CloseSetting);
		// Each lambda captures level rather than n. A C# for-loop variable is shared by every
		// iteration, so capturing n would make every button pass 10.
		for (int n = 1; n <= 9; n++)
		{
			int level = n;
			Button("Level" + n, setting.transform, () => game.SetLevelBySetting(level));
		}
		// The panel is hidden once it is built. The click command only looks at objects active in
		// the hierarchy, so Level1 to Level9 cannot be clicked until the panel is activated.
		setting.SetActive(false);

		GameObject teaching = UI("Teaching", canvas);
		var hint = teaching.AddComponent<Teaching>();
		hint.finger = Image("Finger", teaching.transform).rectTransform;
		hint.teachingText = Text("TeachingText", teaching.transform);
		game.teachingPanel = teaching;
		// GameControl and DestroyWell both hold this same teaching object.
		destroyWell.teaching = teaching;

		game.levelUpPanel = UI("LevelUpPanel", canvas);
		game.levelUpPanel.AddComponent<LevelUpPanel>();
		var levelUp = game.levelUpPanel.AddComponent<Animator>();
		// Both triggers get the same pair of events: StartLevelUp at 0 s and EndLevelUp 1.5 s
		// later.
		foreach (string trigger in new[] { "GameStart", "IsLevelUp" })
		{
			levelUp.AddEvent(trigger, "StartLevelUp", 0);
			levelUp.AddEvent(trigger, "EndLevelUp", 1.5f);
		}
		game.clearBouns = UI("ClearBouns", canvas);
		game.clearBouns.AddComponent<ClearBouns>();
		game.clearBouns.AddComponent<Animator>().AddEvent("IsClearBouns", "EndClearBouns", 1.5f);
		Text("ClearBounsText", game.clearBouns.transform);

		game.ComboGB = UI("Combo", canvas);
		game.ComboGB.AddComponent<Animator>();
		game.comboNumber = UI("ComboNumber", game.ComboGB.transform).AddComponent<NumberSprite>();
		game.comboNumber.units = Image("ComboUnits", game.comboNumber.transform);
		game.comboNumber.tens = Image("ComboTens", game.comboNumber.transform);
		game.comboNumber.hundreds = Image("ComboHundreds", game.comboNumber.transform);
		// The sprites are named number_0 to number_9, so a digit's value is also its index in this
		// array.
		game.comboNumber.numberSpriteList = Sprites("number_", 10);

		// Because it is built with Panel, its name goes into Make.Panels. While its Animator's
		// IsOpen is false, show and click treat everything under it as hidden.
		game.advertisePanel = Panel("AdvertisPanel", canvas);
		var advertis = game.advertisePanel.AddComponent<AdvertisPanel>();
		Text("ContinueText", game.advertisePanel.transform, "Watch an ad to continue?");
		advertis.goButton = Button("WatchAd", game.advertisePanel.transform, game.WatchAdcertis);
		Button("NoThanks", game.advertisePanel.transform, advertis.PlayAgainButton);
		advertis.PAButton = Button("Results", game.advertisePanel.transform, game.ReloadScene);

		GameObject loading = UI("LoadingPanel", canvas);
		game.loadingPanel = loading.AddComponent<LoadingPanel>();
		Text("LoadingText", loading.transform, "Loading...");
	}
}
