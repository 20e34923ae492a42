using UnityEngine;

/// <summary>
/// Plain overlay shown while a purchase runs or a scene loads; hidden from Awake on.
/// </summary>
public class LoadingPanel : MonoBehaviour {

	void Awake () {
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Shows the overlay.
	/// </summary>
	public void Open () {
		gameObject.SetActive (true);
	}

	/// <summary>
	/// Hides the overlay.
	/// </summary>
	public void Close () {
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Shows the overlay and loads the scene of that index.
	/// </summary>
	public void StartLoadingScene (int index) {
		Open ();
		Application.LoadLevel (index);
	}
}
