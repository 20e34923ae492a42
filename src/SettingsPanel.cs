using UnityEngine;
using evravo.com.Framework.Patterns;

/// <summary>
/// Sound and music switches; music is saved under the "Mouse" key.
/// </summary>
public class SettingsPanel : MonoBehaviour {

	public SwichButton soundButton;
	public SwichButton musicButton;

	/// <summary>
	/// Sets both switches from the saved settings and opens.
	/// </summary>
	public void OpenSettingPanel () {
		soundButton.SetOpen (GamePlayer.instance.GetSound () == 1);
		musicButton.SetOpen (GamePlayer.instance.GetMusic () == 1);
		this.GetComponent<Animator> ().SetBool ("IsOpen", true);
	}

	/// <summary>
	/// Flips and saves the sound setting.
	/// </summary>
	public void SwitchSound () {
		int isOpen = 1 - GamePlayer.instance.GetSound ();
		GamePlayer.instance.SetSound (isOpen);
		Singleton<AudioManager>.Instance.SetSFXVolume (isOpen == 1);
		soundButton.SetOpen (isOpen == 1);
	}

	/// <summary>
	/// Flips and saves the music setting.
	/// </summary>
	public void SwitchMusic () {
		int isOpen = 1 - GamePlayer.instance.GetMusic ();
		GamePlayer.instance.SetMusic (isOpen);
		Singleton<AudioManager>.Instance.SetBGMVolume (isOpen == 1);
		musicButton.SetOpen (isOpen == 1);
	}

	/// <summary>
	/// Closes the panel.
	/// </summary>
	public void Close () {
		this.GetComponent<Animator> ().SetBool ("IsOpen", false);
	}
}
