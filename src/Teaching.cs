using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First-tap hint: a finger below the ball and a line of text, hidden once the game starts.
/// </summary>
public class Teaching : MonoBehaviour {

	public RectTransform finger;
	public Text teachingText;
	public string firstTapHint = "Tap the screen to bounce the ball";

	void Update () {
		if (GameControl.instance.IsGameStart ()) {
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Puts the finger at that screen point.
	/// </summary>
	public void SetFingerPosition (Vector3 screenPoint) {
		finger.position = screenPoint;
	}

	/// <summary>
	/// Shows the first-tap hint (index -1, the only one the game asks for).
	/// </summary>
	public void SetTeachingText (int index) {
		teachingText.text = firstTapHint;
	}
}
