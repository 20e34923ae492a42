/*
 * Awake picks the big or normal bar sprite depending on whether the EASY item flag is set.
 */
using UnityEngine;

public class FeverBar : MonoBehaviour {
	public Sprite nomral, big;
	private float endPosition;

	private void Awake () {
		endPosition = -54;

		if ((GamePlayer.instance.itemUse & GameDefine.UseItemStatus.EASY) != 0) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = big;
		} else {
			gameObject.GetComponent<SpriteRenderer> ().sprite = nomral;
		}
	}

	void Start () {
	
	}
	
	void Update () {
	}

	public void SetFeverBarPosition(int fever, int maxFever) {
		// Maps fever linearly onto x from -54 at zero to 0 at full; 30 of 60 gives -27.
		endPosition = -54 + (fever * 54f) / maxFever;
		transform.position = new Vector3 (endPosition, transform.position.y, transform.position.z);
	}
}
