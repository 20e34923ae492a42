using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prompt with one message per type; confirming the too-little-gold one opens the item mall.
/// </summary>
public class CheckToItemMallPanel : MonoBehaviour {

	public static CheckToItemMallPanel instance = null;

	public int itemMallType = 0;
	public int costMoneyDownType = 1;
	public int connectFailType = 2;

	public Text messageText;

	/// <summary>
	/// Indexed by type.
	/// </summary>
	public string[] messages = new string[] {
		"Not enough gold for the chosen items.\nGo to the item mall?",
		"Purchase completed.",
		"Connection failed.\nPlease try again later."
	};

	private int type;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Shows that type's message and opens.
	/// </summary>
	public void Open (int type) {
		this.type = type;
		messageText.text = messages [type];
		this.GetComponent<Animator> ().SetBool ("IsOpen", true);
	}

	/// <summary>
	/// Confirm button: closes, and opens the item mall for the too-little-gold prompt.
	/// </summary>
	public void Confirm () {
		Close ();
		if (type == itemMallType) {
			MenuManager.instance.CreatItemMallPanel ();
		}
	}

	/// <summary>
	/// Closes the prompt.
	/// </summary>
	public void Close () {
		this.GetComponent<Animator> ().SetBool ("IsOpen", false);
	}
}
