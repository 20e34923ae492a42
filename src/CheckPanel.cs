/*
 * A purchase confirmation dialog. Open stores the price and character index that Buy uses later,
 * and the animator's IsOpen flag shows or hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPanel : MonoBehaviour {

	private CharacterDefine CDI;

	private int buyPrice ; 
	private int buyCharacter;

	public Text goldText;

	void Awake () {
		CDI = CharacterDefine.Instance; 
	}

	public void Open(int price , int character ){
		buyPrice = price;
		buyCharacter = character;
		if (price >= 100000) {
			goldText.text = "Cost    " + price + " to unlock\n" + CDI.characterName [buyCharacter];
		} else {
			goldText.text = "Cost    " + price + " to unlock\n" + CDI.characterName [buyCharacter];
		}
		this.GetComponent<Animator>().SetBool("IsOpen",true);
	}

	public void Close(){
		this.GetComponent<Animator>().SetBool("IsOpen",false);
	}

	public void Buy(){
		// Gold is checked again before it is deducted. After the purchase, the panel closes and
		// MenuManager refreshes the character views before the purchase is logged.
		if(GamePlayer.instance.gold < buyPrice) return ;
		GamePlayer.instance.LessGold(buyPrice);
		GamePlayer.instance.BuyCharacter(buyCharacter);
		Close();
		MenuManager.instance.UpdateBuyCharacter();
        //Analytics統計使用者照登
        TDGAItem.OnPurchase(CDI.characterName[buyCharacter], 1, buyPrice);
    }
}
