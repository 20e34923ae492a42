using UnityEngine;

/// <summary>
/// There only with the BULLDOZER item; gets every drop that touches it.
/// </summary>
public class Bulldozer : MonoBehaviour {

	void Awake () {
		gameObject.SetActive ((GamePlayer.instance.itemUse & GameDefine.UseItemStatus.BULLDOZER) != 0);
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Drop") {
			other.GetComponent<dropthing> ().Get ();
		}
	}
}
