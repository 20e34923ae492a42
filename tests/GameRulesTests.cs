using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the game tests rest on, played through the game scene as in GamePlayTests.</summary>
public class GameRulesTests : PlayTest
{
	/// <summary>No house ad: a continue goes through the rewarded video.</summary>
	public GameRulesTests() : base(false) { }

	/// <summary>Bricks have 1 HP at level 1; at level 9 new rows hold up to 5 (wood, rock, diamond, steel); a hit takes one HP and shows the next sprite down.</summary>
	[Fact]
	public void BrickHpAndTypesByLevel()
	{
		Play(11);
		Do("tap 360 265");
		Assert.All(Bricks, b => Assert.Contains(SpriteOf(b), new[] { "brick_normal", "brick_gold" }));
		Setting(9);
		LineBrick top = TopRow;
		int rows = 0;
		Assert.True(Keep(6, () => { if (TopRow != top) { rows++; top = TopRow; } return rows == 4; }));
		Do("wait 0.1");
		string[] strong = Bricks.Where(b => b.transform.position.y > 40).Select(SpriteOf).ToArray();
		Assert.Equal(32, strong.Length);
		Assert.All(strong, n => Assert.Contains(n, new[] { "brick_normal", "brick_gold", "brick_wood1", "brick_rock2", "brick_diamond3", "brick_steel4" }));
		Assert.Contains("brick_steel4", strong);

		Setting(1);
		Assert.True(Keep(15, () => FeverAnimator("Hook").triggered.Count > 0, seed: Hook));
		var before = Bricks.ToDictionary(b => b, SpriteOf);
		int score = Score, combo = Game.getComboValue();
		Keep(1.1f, () => false);
		foreach (var pair in before)
			if (pair.Value == "brick_normal" || pair.Value == "brick_gold") Assert.True(pair.Key == null);
			else Assert.Equal(pair.Value.Substring(0, pair.Value.Length - 1) + (pair.Value.Last() - '1'), SpriteOf(pair.Key));
		Assert.Equal(before.Count(p => p.Key == null) * (10 + combo), Score - score);
	}

	/// <summary>A hit scores 10 + the combo, which each hit raises and a wall resets.</summary>
	[Fact]
	public void ScoreIsTenPlusCombo()
	{
		Play(12);
		Do("tap 360 265");
		int score = 0;
		foreach (int combo in new[] { 1, 2, 3 })
		{
			Assert.True(Keep(5, () => Game.getComboValue() == combo, 0));
			Assert.Equal(10 + combo, Score - score);
			score = Score;
		}
		Assert.True(Keep(5, () => Ball.transform.position.y < -8, -100));
		Do("tap 720 200");
		Assert.True(Keep(1, () => Game.getComboValue() == 0, -100));
		Assert.Equal(score, Score);
		Assert.False(Named("Combo").activeSelf);
		Assert.True(Keep(5, () => Score > score));
		Assert.Equal(11, Score - score);
	}

	/// <summary>A hit adds its combo, at most 10, to the fever; the fever starts at level x 10 (90 at level 9); hits while it plays start no other.</summary>
	[Fact]
	public void FeverGainCapAndMaximumByLevel()
	{
		Play(13);
		Do("tap 360 265");
		Assert.True(Keep(5, () => Game.getComboValue() == 1, 20));
		Setting(9);
		Transform bar = Game.feverControl.feverBar.transform;
		Func<bool> fever = () => new[] { "Cat", "Hook", "Cannon" }.Any(k => FeverAnimator(k).triggered.Count > 0);
		Assert.True(Keep(15, () =>
		{
			int combo = Game.getComboValue(), gained = Enumerable.Range(1, combo).Sum(c => Math.Min(c, 10));
			Assert.Equal(gained >= 90, fever());
			if (combo > 1) Assert.Equal(-54 + Math.Min(gained, 90) * 0.6f, bar.position.x, 3);
			return fever();
		}, 20));
		Assert.Equal(14, Game.getComboValue());
		Assert.True(Keep(1, () => Game.getComboValue() > 14, 20));
		Assert.Equal(1, new[] { "Cat", "Hook", "Cannon" }.Sum(k => FeverAnimator(k).triggered.Count));
	}

	/// <summary>Rows come down every 7 - level seconds, at least 1; the red warning shows while bricks are in the bottom three rows; a row with bricks passing the bottom ends the game, ball or not.</summary>
	[Fact]
	public void RowTimingByLevelAndLifeLostByARow()
	{
		Play(14);
		Do("tap 360 265");
		Setting(9);
		LineBrick top = TopRow;
		float last = 0;
		Func<float, bool> rowAfter = seconds =>
		{
			top = TopRow;
			float from = Time.time;
			bool came = Keep(seconds + 0.5f, () => TopRow != top);
			last = Time.time - from;
			return came;
		};
		Assert.True(rowAfter(2));
		Assert.True(rowAfter(2));
		Assert.Equal(1, last, 1);

		Assert.Null(Named("RedWarning"));
		Assert.True(Keep(10, () => Named("RedWarning") != null));
		Assert.Equal(6, Bricks.Min(b => b.transform.position.y));
		Assert.True(Keep(5, () => Game.gameOver));
		Assert.NotNull(Ball);
		Do("wait 0.5");
		Assert.Equal(new[] { AudioManager.BGM_LOSE }, Music);
	}

	/// <summary>The ball falling out ends the game; a rewarded video continues it once; a later ad does not; the next fall goes to the results.</summary>
	[Fact]
	public void OnlyOneContinue()
	{
		Play(15);
		Do("tap 360 265");
		Assert.True(Keep(8, () => Game.gameOver, -100));
		Assert.Null(Ball);
		Assert.Equal(0, Game.getComboValue());
		Do("wait 3.1", "click WatchAd");
		Assert.Contains("rewarded video shown", Log.ToString());
		Assert.False(IsOpen("AdvertisPanel"));
		Assert.Equal(1, Game.continueTimes);
		ball second = Ball;
		Assert.NotNull(second);
		ADManager.showInterstitial("cb");
		Assert.Equal(new[] { second }, Host.Objects.Select(g => g.GetComponent<ball>()).Where(b => b != null));

		Do("tap 360 265");
		Assert.True(Keep(8, () => Game.gameOver, -100));
		Do("wait 2.9");
		Assert.NotNull(Find<GameControl>());
		Assert.False(IsOpen("AdvertisPanel"));
		Do("wait 0.2");
		Assert.True(IsOpen("ResultPanel"));
	}

	/// <summary>The best score stays when the round does not beat it.</summary>
	[Fact]
	public void HighScoreKeptOnlyWhenBeaten()
	{
		PlayerPrefs.SetInt("High Score", 99999);
		Launch();
		Play(16);
		Do("tap 360 265");
		Assert.True(Keep(8, () => Game.gameOver, -100));
		Assert.True(Score > 0);
		Do("wait 3.1", "click NoThanks", "click Results", "wait 2");
		Assert.Equal("Best Score:99999", TextOf("ResultBest"));
		Assert.Equal(99999, PlayerPrefs.GetInt("High Score"));
	}

	/// <summary>Each clear bonus scores 10000 times the number of bonuses so far; the bricks falling at game over give none.</summary>
	[Fact]
	public void ClearBonusCount()
	{
		Play(17);
		Do("tap 360 265");
		Animator bonus = AnimatorOf("ClearBouns");
		int score = 0;
		foreach (int count in new[] { 1, 2 })
		{
			Assert.True(Keep(15, () => FeverAnimator("Hook").triggered.Count == count, 0, Hook));
			Assert.True(Keep(2, () => { if (bonus.triggered.Count == count) return true; score = Score; return false; }));
			Assert.Equal(score + count * 10000, Score);
			Assert.Equal((count * 10000).ToString(), TextOf("ClearBounsText"));
			Assert.True(Keep(10, () => Bricks.Length == 64));
		}
		Assert.True(Keep(8, () => Game.gameOver, -100));
		Do("wait 1.5");
		Assert.Equal(2, bonus.triggered.Count);
	}
}
