using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu header showing the player's gold.
/// </summary>
public class MainPanel : MonoBehaviour {

	public static MainPanel instance = null;

	public Text goldText;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Shows the gold balance.
	/// </summary>
	public void setMoney () {
		goldText.text = GamePlayer.instance.gold.ToString ();
	}

	/// <summary>
	/// Shows the amount given, e.g. the gold left after the chosen items.
	/// </summary>
	public void setMoneyForce (int money) {
		goldText.text = money.ToString ();
	}
}
