using System;
using System.Linq;
using evravo.com.Framework.Patterns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A game as a new player starts it from the menu, and a player's taps that keep the ball in play.
/// World to screen: x 360 + 15x, y 640 + 15(y - 20); the ball hangs at (0, -5), bricks from y 30 up.
/// </summary>
public abstract class PlayTest : GameTest
{
	protected PlayTest(bool houseAd) : base(houseAd) { }

	/// <summary>Menu, the free first character, these item toggles, StartGame; the game's chance seeded.</summary>
	protected void Play(int seed, params string[] items)
	{
		ToMenu();
		Do("click GoButton");
		foreach (string item in items) Do("click " + item + "Toggle");
		Do("click StartGame");
		UnityEngine.Random.InitState(seed);
		Do("wait 1");
	}

	protected static GameControl Game { get { return GameControl.instance; } }
	protected static int Score { get { return Game.scoreControl.GetScore(); } }

	/// <summary>The newest ball (after a continue the old one may still be about).</summary>
	protected static ball Ball { get { return Host.Objects.Select(g => g.GetComponent<ball>()).LastOrDefault(b => b != null); } }

	protected static Brick[] Bricks { get { return Host.Objects.Select(g => g.GetComponent<Brick>()).Where(b => b != null).ToArray(); } }

	/// <summary>The bricks of column c (0..7, x = -21 + 6c).</summary>
	protected static Brick[] Column(int c) { return Bricks.Where(b => Mathf.Abs(b.transform.position.x + 21 - 6 * c) < 0.1f).ToArray(); }

	protected static string SpriteOf(Component c) { return c.GetComponent<SpriteRenderer>().sprite.name; }

	protected static Animator AnimatorOf(string name) { return Named(name).GetComponent<Animator>(); }

	/// <summary>The highest row of bricks, which steps down 3 units each time a row comes down.</summary>
	protected static LineBrick TopRow { get { return Host.Objects.Select(g => g.GetComponent<LineBrick>()).Where(l => l != null).OrderBy(l => l.transform.position.y).Last(); } }

	/// <summary>GameSettingButton, the level button, CloseSetting.</summary>
	protected void Setting(int level) { Do("click GameSettingButton", "click Level" + level, "click CloseSetting"); }

	/// <summary>
	/// Plays frame by frame up to that many seconds, tapping under the ball whenever it falls below y
	/// tapBelow, until done; with a seed, the game's chance is drawn anew from it each frame, so that the
	/// awaited draw (a fever's kind, a drop) comes out as wanted. True if done.
	/// </summary>
	protected bool Keep(float seconds, Func<bool> done, float tapBelow = -11, int seed = -1)
	{
		for (float t = 0; t < seconds; t += Host.FrameTime)
		{
			if (done()) return true;
			if (seed >= 0) UnityEngine.Random.InitState(seed);
			ball b = Ball;
			if (b != null && !Game.gameOver && Time.timeScale > 0 && b.transform.position.y < tapBelow && b.GetComponent<Rigidbody2D>().velocity.y < 0)
				Do("tap " + (360 + 15 * b.transform.position.x) + " 200");
			else
				Do("wait 0.016");
		}
		return done();
	}

	/// <summary>
	/// Seeds whose first draw picks that fever (Cat at column 1: columns x -21..-9); Cannon's (0.82) also
	/// makes a plain brick drop a diamond.
	/// </summary>
	protected const int Cat = 1, Hook = 5, Cannon = 4;

	protected static Animator FeverAnimator(string kind) { return AnimatorOf(kind + "Fever"); }
}

/// <summary>The game from playing to the audio, each part played from scene 0 through the example's scenes and commands.</summary>
public class GamePlayTests : PlayTest
{
	public GamePlayTests() : base(true) { }

	/// <summary>Playing: finger, first tap (clock, GameStart, BGM), the ball into the bricks, shards, 10 + combo, rows every 6 s.</summary>
	[Fact]
	public void Playing()
	{
		Play(1);
		GameObject teaching = Named("Teaching");
		Assert.True(teaching.activeSelf);
		Assert.Equal("Tap the screen to bounce the ball", TextOf("TeachingText"));
		Assert.Equal(new Vector3(360, 145, 0), Named("Finger").transform.position);
		Do("wait 2");
		Assert.Equal(-5, Ball.transform.position.y);
		Assert.Equal(0, Game.timeControl.GetPlayTime());
		Assert.DoesNotContain(AudioManager.BGM_INGAME, Music);
		LineBrick top = TopRow;
		int bricks = Bricks.Length;

		Do("tap 360 265");
		float start = Time.time;
		Assert.False(teaching.activeSelf);
		Assert.Equal(new[] { "GameStart" }, AnimatorOf("LevelUpPanel").triggered);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains(AudioManager.BGM_INGAME, Music);
		Assert.Equal(48, top.transform.position.y);
		Do("wait 1.6");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Ball.GetComponent<Rigidbody2D>().velocity.y > 25);

		Assert.True(Keep(5, () => Score > 0));
		Assert.True(Ball.transform.position.y > 20);
		Assert.Equal(11, Score);
		Assert.Equal(1, Game.getComboValue());
		Assert.Equal(bricks + 7, Bricks.Length);
		Assert.Contains(Host.Objects, g => g.GetComponent<BrickBroken>() != null && g.activeInHierarchy);
		Assert.True(Named("Combo").activeSelf);
		Assert.Equal("number_1", Named("ComboUnits").GetComponent<Image>().sprite.name);
		Do("wait 0.2");
		Assert.Equal("11", TextOf("ScoreText"));
		Assert.True(Keep(5, () => Score > 11));
		Assert.Equal(11 + 12, Score);

		Assert.True(Keep(6, () => top.transform.position.y < 48));
		Assert.Equal(6, Time.time - start, 1);
		Assert.Equal(6, Game.timeControl.GetPlayTime());
	}

	/// <summary>Drops: a coin from a gold brick, else a diamond; kept 6 s with EXTENDTIME; got by the BULLDOZER for 10 gold or 500 score.</summary>
	[Fact]
	public void Drops()
	{
		Play(1, "ExtendTime");
		Assert.False(Named("Bulldozer").activeSelf);
		Do("tap 360 265");
		var lowest = new string[8];
		Func<dropthing> drop = () => Find<dropthing>();
		Assert.True(Keep(5, () =>
		{
			if (drop() != null) return true;
			for (int c = 3; c < 5; c++) lowest[c] = SpriteOf(Column(c).OrderBy(b => b.transform.position.y).First());
			return false;
		}, seed: Cannon));
		dropthing got = drop();
		string hit = lowest[(int)Math.Round((got.transform.position.x + 21) / 6)];
		Assert.Equal(hit == "brick_gold" ? "drop_coin" : "drop_diamond", SpriteOf(got));
		Assert.True(Keep(5, () => got.GetComponent<Rigidbody2D>().velocity.y > 15));
		float bounced = Time.time;
		Assert.False(Keep(3.5f, () => got == null));
		Assert.True(Keep(3, () => got == null));
		Assert.Equal(6, Time.time - bounced, 1);

		Launch();
		Play(1, "Bulldozer");
		Assert.True(Named("Bulldozer").activeSelf);
		Do("tap 360 265");
		var drops = new System.Collections.Generic.Dictionary<dropthing, string>();
		int coins = 0, diamonds = 0, score = 0, combo = 0;
		Assert.True(Keep(15, () =>
		{
			var got = drops.Where(p => p.Key == null).ToList();
			foreach (var p in got) drops.Remove(p.Key);
			int d = got.Count(p => p.Value == "drop_diamond");
			coins += got.Count - d;
			diamonds += d;
			Assert.Equal(10 * coins, Game.gold);
			if (d > 0 && Game.getComboValue() == combo) Assert.Equal(500 * d, Score - score);
			score = Score;
			combo = Game.getComboValue();
			foreach (dropthing n in Host.Objects.Select(g => g.GetComponent<dropthing>()).Where(x => x != null && !drops.ContainsKey(x))) drops[n] = SpriteOf(n);
			return coins > 0 && diamonds > 0;
		}, 0, Cannon));
		Assert.Equal((10 * coins).ToString(), Game.goldText.text);
	}

	/// <summary>Fever: hits fill the bar by the combo up to 10 at level 1; Cat, Cannon and Hook act when their animation ends; the bar empties.</summary>
	[Fact]
	public void Fever()
	{
		Play(2);
		Transform bar = Game.feverControl.feverBar.transform;
		Do("tap 360 265");
		foreach (int combo in new[] { 1, 2, 3 })
		{
			Assert.True(Keep(5, () => Game.getComboValue() == combo, 0));
			Assert.Equal(-54 + 5.4f * combo * (combo + 1) / 2, bar.position.x, 3);
		}
		Assert.True(Keep(5, () => FeverAnimator("Cat").triggered.Count > 0, 0, Cat));
		Assert.Equal(4, Game.getComboValue());
		Assert.Equal(0, bar.position.x);
		Assert.Equal(new Vector3(-15, 13, 0), Named("CatFever").transform.position);
		Assert.NotEmpty(Column(1));
		Do("wait 1.1");
		Assert.Empty(Column(0).Concat(Column(1)).Concat(Column(2)));
		Assert.NotEmpty(Column(3).Concat(Column(4)).Concat(Column(5)));
		Assert.Equal(-54, bar.position.x);

		Assert.True(Keep(5, () => FeverAnimator("Cannon").triggered.Count > 0, 0, Cannon));
		LineBrick[] rows = Host.Objects.Select(g => g.GetComponent<LineBrick>()).Where(l => l != null).OrderBy(l => l.transform.position.y).ToArray();
		int row = Array.FindIndex(rows, l => l.brickNumber > 0);
		Brick first = Bricks.Where(b => b.transform.parent == rows[row].transform).OrderBy(b => b.transform.position.x).First();
		Assert.Equal(first.transform.position.x, Named("CannonFever2").transform.position.x);
		Do("wait 1.1");
		rows = Host.Objects.Select(g => g.GetComponent<LineBrick>()).Where(l => l != null).OrderBy(l => l.transform.position.y).ToArray();
		float x = first.transform.position.x;
		Func<Brick, bool> inside = b => Math.Abs(b.transform.position.x - x) < 13 && rows.Where((l, i) => Math.Abs(i - row) <= 2).Any(l => l.transform == b.transform.parent);
		Assert.DoesNotContain(Bricks, b => inside(b));
		Assert.Contains(Bricks, b => !inside(b));
		Assert.Equal(-54, bar.position.x);

		Assert.True(Keep(5, () => FeverAnimator("Hook").triggered.Count > 0, 0, Hook));
		Assert.NotEmpty(Bricks);
		Do("wait 1.1");
		Assert.Empty(Bricks);
		Assert.Equal(-54, bar.position.x);
	}

	/// <summary>Clear bonus: a hook fever leaves 4 bricks or fewer: 10000 shown, the game held, the rest explode, rows refill fast.</summary>
	[Fact]
	public void ClearBonus()
	{
		Play(3);
		Do("tap 360 265");
		Setting(2);
		LineBrick top = TopRow;
		// The next row is born at level 2; seed 26 makes it 1111G121: one brick of 2 HP.
		Assert.True(Keep(6, () => TopRow != top && TopRow.brickNumber == 8, seed: 26));
		Setting(1);
		Brick[] strong = Bricks.Where(b => SpriteOf(b) == "brick_wood1").ToArray();
		Assert.Single(strong);
		Assert.True(Keep(10, () => FeverAnimator("Hook").triggered.Count > 0, 0, Hook));
		Animator bonus = AnimatorOf("ClearBouns");
		int score = 0;
		Assert.True(Keep(2, () => { if (bonus.triggered.Count > 0) return true; score = Score; return false; }));
		Assert.Equal("brick_wood0", SpriteOf(strong[0]));
		Assert.Equal(score + 10000, Score);
		Assert.Equal("10000", TextOf("ClearBounsText"));
		Assert.Equal(0, Time.timeScale);
		Do("wait 1.6");
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Bricks);
		top = TopRow;
		Assert.True(Keep(8, () => TopRow != top));
		float refill = Time.time;
		Assert.True(Keep(1, () => Bricks.Length == 64));
		Assert.True(Time.time - refill < 0.5f);
	}

	/// <summary>Level up: after 30 s of play level 2, held by its animation; rows every 5 s, the ball falls faster, the fever needs 20.</summary>
	[Fact]
	public void LevelUp()
	{
		Play(4);
		Do("tap 360 265");
		Animator levelUp = AnimatorOf("LevelUpPanel");
		Rigidbody2D body = Ball.GetComponent<Rigidbody2D>();
		Assert.Equal(1, body.gravityScale);
		float start = Time.time;
		// Seed 14 makes each fever a Cat at column 6 and no diamonds: the field stays playable.
		Assert.True(Keep(40, () => levelUp.triggered.Count > 1, seed: 14));
		Assert.Equal(30, Time.time - start, 1);
		Assert.Equal("IsLevelUp", levelUp.triggered[1]);
		Assert.Equal(2, Game.GetNewLevel());
		Assert.Equal(1.5f, body.gravityScale);
		Assert.Equal(0, Time.timeScale);
		Vector3 held = Ball.transform.position;
		Do("wait 1");
		Assert.Equal(held, Ball.transform.position);
		Assert.Equal(30, Game.timeControl.GetPlayTime());

		Transform bar = Game.feverControl.feverBar.transform;
		float fever = (bar.position.x + 54) / 5.4f;
		int combo = Game.getComboValue();
		Assert.True(Keep(5, () => Game.getComboValue() > combo, 0, 14));
		Assert.Equal(-54 + Math.Min(fever + Math.Min(combo + 1, 10), 20) * 2.7f, bar.position.x, 3);
		LineBrick top = TopRow;
		Assert.True(Keep(6, () => TopRow != top));
		float row = Time.time;
		top = TopRow;
		Assert.True(Keep(6, () => TopRow != top));
		Assert.Equal(5, Time.time - row, 1);
	}

	/// <summary>Items in play: EASY's big fever bar; BOMB clears every brick once, when bricks first reach the bottom three rows.</summary>
	[Fact]
	public void ItemsInPlay()
	{
		Play(5, "Bomb", "Easy");
		Assert.Equal("fever_bar_big", SpriteOf(Game.feverControl.feverBar));
		Do("tap 360 265");
		Setting(9);
		Func<GameObject> bomb = () => Named("ItemBomb");
		Assert.True(Keep(12, () => bomb() != null));
		Assert.Equal("00632_SFX_Explosion", Camera.main.GetComponent<AudioSource>().lastOneShot.name);
		Assert.Equal(new[] { "IsFever" }, bomb().GetComponent<Animator>().triggered);
		Assert.Null(Named("RedWarning"));
		Brick[] bricks = Bricks;
		Assert.Contains(bricks, b => b.transform.position.y < 9);
		Keep(1.1f, () => false);
		Assert.DoesNotContain(bricks, b => b != null);
		Assert.True(Keep(20, () => Named("RedWarning") != null && Bricks.Any(b => b.transform.position.y < 9)));
		Assert.Single(Host.Objects, g => g.name == "ItemBomb(Clone)");
	}

	/// <summary>Pause and in-game settings: the pause button stops and resumes the game, its icon swapping; the setting panel holds the game and sets the level.</summary>
	[Fact]
	public void PauseAndSettings()
	{
		Play(6);
		Do("tap 360 265", "wait 2");
		Image icon = Named("PauseButton").GetComponent<Image>();
		Do("click PauseButton");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("UI_brick_play", icon.sprite.name);
		Assert.Equal("08761_SFX_Button", Camera.main.GetComponent<AudioSource>().lastOneShot.name);
		Vector3 held = Ball.transform.position;
		Do("click GameSettingButton", "click CloseSetting", "wait 2");
		Assert.Equal(held, Ball.transform.position);
		Assert.Equal(0, Time.timeScale);
		Do("click PauseButton");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("UI_brick_pause", icon.sprite.name);
		Do("wait 0.5");
		Assert.NotEqual(held, Ball.transform.position);

		Do("click GameSettingButton");
		Assert.True(Named("SetLevelPanel").activeSelf);
		Assert.Equal(0, Time.timeScale);
		held = Ball.transform.position;
		Do("click Level4");
		Assert.Equal(4, Game.GetNewLevel());
		Assert.Equal("IsLevelUp", AnimatorOf("LevelUpPanel").triggered.Last());
		Assert.Equal(2.5f, Ball.GetComponent<Rigidbody2D>().gravityScale);
		Do("wait 1");
		Assert.Equal(held, Ball.transform.position);
		Do("click CloseSetting");
		Assert.False(Named("SetLevelPanel").activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>Game over and continue: the ball falls out: "Lose Themes", the bricks fall, the ad offer after 3 s; the house ad continues once with a new ball; the next fall goes to the results.</summary>
	[Fact]
	public void GameOverAndContinue()
	{
		Play(7);
		Do("tap 360 265");
		Assert.True(Keep(8, () => Game.gameOver, -100));
		Assert.Null(Ball);
		Do("wait 0.5");
		Assert.Equal(new[] { AudioManager.BGM_LOSE }, Music);
		Do("wait 1");
		Assert.All(Bricks, b => Assert.NotNull(b.GetComponent<Rigidbody2D>()));
		Assert.False(IsOpen("AdvertisPanel"));
		Do("wait 1.6");
		Assert.True(IsOpen("AdvertisPanel"));
		Assert.Empty(Bricks);

		Do("click WatchAd");
		Assert.True(Named("fakeAD").activeSelf);
		Do("click closeButton");
		Assert.False(Named("fakeAD").activeSelf);
		Assert.False(IsOpen("AdvertisPanel"));
		Assert.False(Game.gameOver);
		Assert.Equal(1, Game.continueTimes);
		Assert.Equal(new Vector3(0, -5, -2), Ball.transform.position);
		Assert.True(Named("Teaching").activeSelf);
		Do("wait 1");
		Assert.Equal(new Vector3(0, -5, -2), Ball.transform.position);

		Do("tap 360 265", "wait 1");
		Assert.Equal(new[] { AudioManager.BGM_INGAME }, Music);
		Assert.True(Keep(8, () => Game.gameOver, -100));
		Do("wait 3.1");
		Assert.NotNull(Find<NumberPanel>());
		Assert.True(IsOpen("ResultPanel"));
	}

	/// <summary>Results: no thanks, then score, time, gold and best score count up; the gold is added, the high score saved and reported; closing opens the characters with "Menu Themes".</summary>
	[Fact]
	public void Results()
	{
		Play(8, "Bulldozer");
		int gold = Gold;
		Do("tap 360 265");
		Assert.True(Keep(15, () => Game.gold > 0, 0, Cannon));
		Assert.True(Keep(8, () => Game.gameOver, -100));
		Do("wait 3.1", "click NoThanks");
		Assert.False(Named("WatchAd").activeSelf);
		int score = Score, time = Game.timeControl.GetPlayTime(), round = Game.gold;
		Do("click Results", "wait 0.1");

		Assert.True(IsOpen("ResultPanel"));
		Assert.Contains(AudioManager.BGM_SCORE, Music);
		Assert.NotEqual(score.ToString(), TextOf("ResultScore"));
		Assert.False(Named("ResultBest").GetComponent<Text>().enabled);
		Do("wait 2");
		Assert.Equal(score.ToString(), TextOf("ResultScore"));
		Assert.Equal(string.Format("Time:{0:00}'{1:00}", time / 60, time % 60), TextOf("ResultTime"));
		Assert.Equal(round.ToString(), TextOf("ResultGold"));
		Assert.Equal("Best Score:" + score, TextOf("ResultBest"));
		Assert.Equal(gold + round, Gold);
		Assert.Equal(score, PlayerPrefs.GetInt("High Score"));
		Assert.Contains("score " + score + " reported", Log.ToString());

		Do("click ResultCharacters", "wait 1");
		Assert.True(IsOpen("CharacterPanel"));
		Assert.Equal(new[] { AudioManager.BGM_MENU }, Music);
	}

	/// <summary>ADManager's public calls from a running game: banner, interstitials and rewarded video of admob and cb, callbacks, isADLoaded.</summary>
	[Fact]
	public void Ads()
	{
		Play(9);
		Do("tap 360 265");
		ADManager.preloadBanner();
		Assert.True(ADManager.isADLoaded("admob", "banner"));
		ADManager.showBanner();
		Assert.True(Admob.GetBanner().IsShowing);
		ADManager.hideBanner();
		Assert.False(Admob.GetBanner().IsShowing);
		ADManager.showBanner();
		ADManager.destroyBanner();
		Assert.False(Admob.GetBanner().IsShowing);

		int closed = 0, watched = 0;
		Action onClosed = () => closed++, onWatched = () => watched++;
		ADManager.addCallback("admob", "interstitial", "closed", onClosed);
		ADManager.addCallback("cb", "interstitial", "closed", onClosed);
		ADManager.addCallback("cb", "rewardedvideo", "watched", onWatched);
		ADManager.preloadInterstitial("admob");
		Assert.True(ADManager.isADLoaded("admob", "interstitial"));
		ADManager.showInterstitial("admob");
		Assert.True(ADManager.isADLoaded("cb", "interstitial"));
		ADManager.showInterstitial("cb");
		Assert.Equal(2, closed);
		ADManager.showInterstitial("cb");
		Assert.False(ADManager.isADLoaded("cb", "interstitial"));
		ADManager.preloadInterstitial("cb");
		Assert.True(ADManager.isADLoaded("cb", "interstitial"));
		Assert.True(ADManager.isADLoaded("cb", "rewardedvideo"));
		ADManager.showRewardedVideo();
		Assert.Equal(1, watched);
		ADManager.showRewardedVideo();
		Assert.False(ADManager.isADLoaded("cb", "rewardedvideo"));
		ADManager.preloadRewardedVideo();
		Assert.True(ADManager.isADLoaded("cb", "rewardedvideo"));
		ADManager.DestroyCallback("admob", "interstitial", "closed", onClosed);
		ADManager.DestroyCallback("cb", "interstitial", "closed", onClosed);
		ADManager.DestroyCallback("cb", "rewardedvideo", "watched", onWatched);
		ADManager.showRewardedVideoOrInte();
		ADManager.showInterstitial("cb");
		Assert.Equal(2, closed);
		Assert.Equal(1, watched);
	}

	/// <summary>Audio from a running game: BGM tracks switch with fades, a replayed track reuses its source; SFX on the Main Camera's source at the volume allowed.</summary>
	[Fact]
	public void Audio()
	{
		Play(10);
		Do("tap 360 265");
		AudioSource fx = Camera.main.GetComponent<AudioSource>();
		Assert.Equal("09025_SFX_Click", fx.lastOneShot.name);
		Assert.Equal(1, fx.lastOneShotVolume);
		AudioManager audio = Singleton<AudioManager>.Instance;
		AudioSource[] sources = audio.GetComponents<AudioSource>();
		AudioSource menu = sources.Single(a => a.clip.name == AudioManager.BGM_MENU);
		AudioSource game = sources.Single(a => a.clip.name == AudioManager.BGM_INGAME);
		Do("wait 1");
		Assert.Equal(new[] { AudioManager.BGM_INGAME }, Music);

		audio.PlayBGM(AudioManager.BGM_MENU);
		Assert.Equal(sources.Length, audio.GetComponents<AudioSource>().Length);
		Assert.True(menu.isPlaying);
		Assert.Equal(0.2f, menu.volume);
		Do("wait 0.5");
		Assert.Equal(new[] { AudioManager.BGM_MENU }, Music);
		Assert.True(menu.volume >= 0.5f);
		Assert.True(game.volume <= 0);
		audio.PlayBGM(AudioManager.BGM_LOSE, false);
		AudioSource lose = audio.GetComponents<AudioSource>().Last();
		Assert.Equal(AudioManager.BGM_LOSE, lose.clip.name);
		Assert.False(lose.loop);
		Do("wait 0.5");
		Assert.Equal(new[] { AudioManager.BGM_LOSE }, Music);
		audio.SetBGMVolume(false);
		Assert.Empty(Music);

		audio.PlaySFX(AudioManager.SFX_UI_GAMEPLAY009);
		Assert.Equal("Dimond03", fx.lastOneShot.name);
		Assert.Equal(1, fx.lastOneShotVolume);
		audio.SetSFXVolume(false);
		Do("tap 360 265");
		Assert.Equal("09025_SFX_Click", fx.lastOneShot.name);
		Assert.Equal(0, fx.lastOneShotVolume);
	}
}
