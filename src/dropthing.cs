using UnityEngine;
using evravo.com.Framework.Patterns;

/// <summary>
/// A coin or a diamond dropped by a brick; once it has bounced at the bottom it can be got for a
/// while, then it goes.
/// </summary>
public class dropthing : MonoBehaviour {

	public Sprite goldSprite;
	public Sprite diamondSprite;
	public float collectTime = 3f;

	private bool isGold;
	private bool canGet;

	void OnTriggerEnter2D (Collider2D other) {
		if (canGet && other.tag == "Ball") {
			Get ();
		}
	}

	/// <summary>
	/// A coin (gold brick) or a diamond.
	/// </summary>
	public void SetDropType (bool isGold) {
		this.isGold = isGold;
		GetComponent<SpriteRenderer> ().sprite = isGold ? goldSprite : diamondSprite;
	}

	/// <summary>
	/// Can be got from now for the collecting time (doubled with EXTENDTIME), then is destroyed.
	/// </summary>
	public void SetCanGet () {
		if (canGet) {
			return;
		}
		canGet = true;
		bool extend = (GamePlayer.instance.itemUse & GameDefine.UseItemStatus.EXTENDTIME) != 0;
		Destroy (gameObject, extend ? collectTime * 2 : collectTime);
	}

	/// <summary>
	/// A coin gives gold, a diamond score.
	/// </summary>
	public void Get () {
		if (isGold) {
			GameControl.instance.AddGoldByDropThing ();
		} else {
			GameControl.instance.addScoreByDropThing ();
		}
		Singleton<AudioManager>.Instance.PlaySFX ("Dimond03", 1);
		Destroy (gameObject);
	}
}
