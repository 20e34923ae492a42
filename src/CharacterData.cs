/*
 * A character list cell that shows the owned or locked sprite for its type and animates when its
 * selection changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterData : MonoBehaviour {

	public Image characterSprite;
	public Image select;
	public Text chatacterPrice;

	CharacterDefine.characterType type ;

	private CharacterDefine CDI;

	private Animator spriteanimator;

	private bool isSelect ;
	// Use this for initialization
	void Awake () {
		CDI = CharacterDefine.Instance; 
		spriteanimator = this.gameObject.GetComponent<Animator>();
	}
	
	void Start () {
		
	}

	public void SetType(CharacterDefine.characterType typeValue){
		type = typeValue;
		SetSprite();
	}

	/// <summary>
	/// Type 0 is always shown unlocked. Other types use the unlocked sprite only when their bit
	/// from characterStatus is set in the player's characterBuyStatus mask.
	/// </summary>
	void SetSprite(){
		int intType = (int)type;
		if(intType == 0){
			characterSprite.sprite = CDI.characterSpriteList[intType];
			return ;
		}
		if( (GamePlayer.instance.characterBuyStatus & CDI.characterStatus[intType] ) != 0){
			characterSprite.sprite = CDI.characterSpriteList[intType];
		}else{
			characterSprite.sprite = CDI.characterLockSpriteList[intType];
		}
	}

	void SelectCharacter(){
		GamePlayer.instance.SetCharacterType(type);	
		MenuManager.instance.SetCharacterType();
	}

	/// <summary>
	/// The triggers fire only when the state changes, so repeated calls with the same value leave
	/// the animator alone.
	/// </summary>
	public void SetSelect(bool setSelect){
		if(isSelect){
			if(!setSelect){
				spriteanimator.SetTrigger("NoSelect");
			}
		}else{
			if(setSelect){
				spriteanimator.SetTrigger("Select");
			}
		}

		isSelect = setSelect;
	}
}
