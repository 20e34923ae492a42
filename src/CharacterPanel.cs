/*
 * Drives the character selection screen. A row of six cells slides sideways to centre the player's
 * current type, and a large preview shows that type's art and name plus either a buy price or a go
 * button. Swipes or the arrow calls step the type stored in GamePlayer, retarget the row and
 * refresh the cell highlights, and Update then eases the row toward the target each frame.
 * Ownership is read from the bit mask in characterBuyStatus, and type 0 always counts as owned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharacterPanel : MonoBehaviour , IPointerDownHandler, IPointerUpHandler{

	public Image bigCharacterSprite;
	public Image attributeBG;
	public Image right;
	public Image left;
	public Text characterName;
	public Animator bigCharacterAnimator;
	
	public RectTransform characterlist;

	public CharacterData[] characterDataList = new CharacterData[6];

	public Image priceSprite;
	public Text priceText;
	
	public Image goButton;
	public Sprite questSprite ;
	public Sprite unlockSprite ;

	/// <summary>
	/// Row x positions by type index, 152 apart: index i maps to 380 - 152*i, so index 0 is 380 and
	/// index 5 is -380.
	/// </summary>
	private int[] characterlistPosition = new int[]{
		380,
		228,
		76,
		-76,
		-228,
		-380,
	};

	private CharacterDefine CDI;

	private int onPointerDown_X = 0 ;
	/// <summary>
	/// Target x for the row. Update moves the row toward it, and SetCharacterlistPosition changes
	/// it.
	/// </summary>
	private int check_X = 0 ;

	void Awake () {
		CDI = CharacterDefine.Instance; 
	}
	void Start () {
		InitCharacterDataList();
		SetBigCharacter ();
		SetCharacterlistPosition( (int)GamePlayer.instance.GetCharacterType());
		SetSelectCharacter();
	}
	void Update () {
		float posX = characterlist.anchoredPosition.x;
		float posY = characterlist.anchoredPosition.y;
		if(posX == check_X ) return ;
		// Within 10 units the row snaps to the target, which makes both comparisons below equal so
		// it takes no further step. Otherwise it moves 10 units per frame. For example, going from
		// 228 toward 76 reaches 78 after 15 frames and snaps on the 16th.
		if( Mathf.Abs( posX - check_X) < 10 ) {characterlist.anchoredPosition = new Vector2(check_X , posY );}
		if( characterlist.anchoredPosition.x > check_X){
			characterlist.anchoredPosition = new Vector2(posX - 10 , posY );
		}else if(characterlist.anchoredPosition.x < check_X){
			characterlist.anchoredPosition = new Vector2(posX + 10 , posY );
		}
	}

	void InitCharacterDataList(){
		for(int i = 0 ; i < 6 ; i ++){
			characterDataList[i].SetType((CharacterDefine.characterType)i);
		}
	}

	void SetSelectCharacter(){
		for(int i = 0 ; i < 6 ; i ++){
			if(i == (int)GamePlayer.instance.GetCharacterType()){
				characterDataList[i].SetSelect(true);
			}else{
				characterDataList[i].SetSelect(false);
			}
		}
	}

	public void SetBigCharacter(){
		
		int intType = (int)GamePlayer.instance.GetCharacterType();
		attributeBG.sprite = Resources.Load<Sprite>(CDI.characterAttributeBackgroundList[intType]);
		bigCharacterSprite.sprite = Resources.Load<Sprite>(CDI.characterBigSpriteList[intType]) ;	
		characterName.text = CDI.characterName[intType];

		bool needBuy = false;
		if(intType == 0){
			bigCharacterSprite.color = new Vector4(1,1,1,1);
		}else if( (GamePlayer.instance.characterBuyStatus & CDI.characterStatus[intType] ) != 0){
			bigCharacterSprite.color = new Vector4(1,1,1,1);
		}else{
			// A locked character is drawn as a black silhouette.
			bigCharacterSprite.color = new Vector4(0,0,0,1);
			needBuy = true;
		}
		// A locked type shows its price and the unlock button sprite. An owned type hides the
		// price and shows the quest sprite.
		if( needBuy ){
			priceSprite.enabled = true;
			priceText.enabled = true; 
			goButton.sprite = unlockSprite;

			priceText.text = GetCharacterPrice().ToString();

		}else{
			priceSprite.enabled = false;
			priceText.enabled = false;
			goButton.sprite = questSprite;
		}
		SetArrow(intType);
	}

	/// <summary>
	/// The price depends on how many types from index 1 upward are already bought, not on which
	/// type is shown. With two bought, it returns characterNumberMoney[2].
	/// </summary>
	int GetCharacterPrice(){
		int price = 0;
		int buyCharacter = 0;
		for(int i = 1 ; i < CDI.characterStatus.Length ; i ++){
			if( (GamePlayer.instance.characterBuyStatus & CDI.characterStatus[i]) != 0){
				buyCharacter ++;
			}
		}
		price = CDI.characterNumberMoney [buyCharacter];
		
		return (price);
	}

	/// <summary>
	/// An owned type (type 0 or one with its status bit set) opens the item panel. A locked type
	/// opens the item mall when gold is short, and otherwise a purchase confirmation at the current
	/// price.
	/// </summary>
	public void CheckQuestOrBuy(){
		int intType = (int)GamePlayer.instance.GetCharacterType();
		if(intType == 0){
            AudioManager.Instance.PlaySFX("08780_SFX_Button");
            ItemPanel.instance.RefreshItemData();
			MenuManager.instance.ShowItemPanel();
			return ;
		}
		int price = GetCharacterPrice();
		if( (GamePlayer.instance.characterBuyStatus & CDI.characterStatus[intType] ) != 0){
            AudioManager.Instance.PlaySFX("08780_SFX_Button");
            ItemPanel.instance.RefreshItemData();
			MenuManager.instance.ShowItemPanel();
		}else{
            AudioManager.Instance.PlaySFX("08648_SFX_Bell");
            if( GamePlayer.instance.gold < price ){
				MenuManager.instance.CreatItemMallPanel();
			}else{
                MenuManager.instance.CreateCheckPanel(price,intType);
			}
		}
	}

	public void UpdateBuyCharacter(){
		InitCharacterDataList();
		SetBigCharacter ();
	}

	public void OnPointerDown(PointerEventData data)
	{
		onPointerDown_X = (int)data.position.x;
	}

	public void OnPointerUp(PointerEventData data)
	{
		// This is positive when the pointer moved left. A drag of more than 10 pixels left selects
		// the next type, more than 10 right selects the previous one, and smaller moves are
		// ignored.
		int newX = onPointerDown_X-(int)data.position.x;
		
		if(newX > 10){
			SelectCharacterRight();
		}else if(newX < -10){
			SelectCharacterLeft();
		}
	}

	public void SelectCharacterRight(){
		CharacterDefine.characterType currentType = GamePlayer.instance.GetCharacterType();
		// Wendy is treated as the last type, so stepping right stops there, just as stepping left
		// stops at 0.
		if(currentType == CharacterDefine.characterType.Wendy){
			return ;
		}
		int nextType = (int)currentType;
		nextType ++;
		
		GamePlayer.instance.SetCharacterType((CharacterDefine.characterType)nextType);

		bigCharacterAnimator.SetTrigger("ChangeCharacterRight");
		SetCharacterlistPosition(nextType);
		SetSelectCharacter();
	}
	public void SelectCharacterLeft(){
		CharacterDefine.characterType currentType = GamePlayer.instance.GetCharacterType();
		if((int)currentType == 0){
			return ;
		}
		int nextType = (int)currentType;
		nextType --;
		
		GamePlayer.instance.SetCharacterType((CharacterDefine.characterType)nextType);
		
		bigCharacterAnimator.SetTrigger("ChangeCharacterLeft");
		SetCharacterlistPosition(nextType);
		SetSelectCharacter();
	}

	void SetCharacterlistPosition(int intType){
		check_X = characterlistPosition[intType];
	}

	void SetArrow(int intType){
		// Alpha 0 hides the left arrow at index 0 and the right arrow at index 5. In between, both
		// arrows are visible.
		if(intType == 0){
			left.color = new Color(255,255,255,0);
			right.color = new Color(255,255,255,255);
		}else if(intType == 5){
			right.color = new Color(255,255,255,0);
			left.color = new Color(255,255,255,255);
		}else{
			left.color = new Color(255,255,255,255);
			right.color = new Color(255,255,255,255);
		}
	}

	public void CreatSettingPanel()
	{
		MenuManager.instance.CreatSettingsPanel();
	}

	public void ShowLeaderBoard(){
		GameCenterControl.instance.ShowLeaderBoard();
	}

	void OnDestroy(){
		bigCharacterSprite.sprite = null;
	}

}
