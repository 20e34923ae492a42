using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the tutorial picture.
/// </summary>
public class TutorialPanel : MonoBehaviour {

	public Image tutorialImage;

	/// <summary>
	/// Shows the tutorial picture and opens.
	/// </summary>
	public void OpenTutorialPanel () {
		tutorialImage.sprite = Resources.Load<Sprite> (CharacterDefine.Instance.bigTeachingSprite);
		this.GetComponent<Animator> ().SetBool ("IsOpen", true);
	}

	/// <summary>
	/// Closes the panel.
	/// </summary>
	public void Close () {
		this.GetComponent<Animator> ().SetBool ("IsOpen", false);
	}
}
