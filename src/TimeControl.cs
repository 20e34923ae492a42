using UnityEngine;
using evravo.com.Framework.Patterns;

/// <summary>
/// The play clock: counts play time in scaled time and raises the level every levelUpTime seconds.
/// </summary>
public class TimeControl : MonoBehaviour {

	public float levelUpTime = 30f;

	private float playTime;
	private float levelTime;
	private bool isRunning;
	private bool isStarted;

	void Update () {
		if (!isRunning) {
			return;
		}
		playTime += Time.deltaTime;
		levelTime += Time.deltaTime;
		if (levelTime >= levelUpTime) {
			levelTime -= levelUpTime;
			GameControl.instance.SetLevelUp (GameControl.instance.GetNewLevel () + 1);
		}
	}

	/// <summary>
	/// Runs the clock and plays the in-game BGM; the first time it also sets level 1.
	/// </summary>
	public void StartGame () {
		if (!isStarted) {
			isStarted = true;
			GameControl.instance.SetLevelUp (1);
		}
		Singleton<AudioManager>.Instance.PlayBGM (AudioManager.BGM_INGAME);
		isRunning = true;
	}

	/// <summary>
	/// Stops the clock.
	/// </summary>
	public void EndGame () {
		isRunning = false;
	}

	/// <summary>
	/// Runs the clock on after a continue.
	/// </summary>
	public void ReStart () {
		isRunning = true;
	}

	/// <summary>
	/// Whole seconds played.
	/// </summary>
	public int GetPlayTime () {
		return (int)playTime;
	}

	/// <summary>
	/// Goes to that level; the next level-up comes a full interval later.
	/// </summary>
	public void SetLevelBySetting (int level) {
		levelTime = 0;
		GameControl.instance.SetLevelUp (level);
	}
}
