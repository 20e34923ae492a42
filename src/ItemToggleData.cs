/*
 * Drives one item toggle in the item panel. It shows the icon, price and explanation for its
 * position in five parallel arrays. When the store balance for that item is positive, the price is
 * replaced by a free-count label. On change, it flips that item's bit in GamePlayer.itemUse and
 * asks the parent panel to recompute predicted gold. Position 0 is the random item: it preloads
 * the other four icons so SwitchIcon can cycle through them before settling on the picked item.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ItemToggleData : MonoBehaviour
{
    public Image itemIcon;
    public Image checkIcon;
    public Text explanationText;
    public Text moneyText;
    public Image moneyIcon;

    string[] itemSpriteList = { "sprite/MainMenu/Item/UI_brick_09itemstore_01", "sprite/MainMenu/Item/UI_brick_09itemstore_02", "sprite/MainMenu/Item/UI_brick_09itemstore_03", "sprite/MainMenu/Item/UI_brick_09itemstore_04", "sprite/MainMenu/Item/UI_brick_09itemstore_05" };
	/// <summary>
	/// The leading spaces are part of the shown price text.
	/// </summary>
	string[] itemPrice = { "       5000", "       5000", "       10000", "       5000", "       12000" };
    string[] CheckSprite = { "sprite/MainMenu/Item/UI_brick_09itemstore_buttonA", "sprite/MainMenu/Item/UI_brick_09itemstore_buttonB" };
    string[] itemExplanationList = { "Randomly select one of\nthe four following effects", "Destroy all bricks once when\nstacking more than 15 rows", "Larger combo tap\narea", "Extend coins/diamonds\ncollecting time", "Automatically collect\ncoins/diamonds" };
    string[] itemIdList = {"item_random", "item_bomb", "item_easy", "item_extendtime", "item_bulldozer"};
    /// <summary>
    /// Bit flags XORed into GamePlayer.itemUse, one bit per item, by position.
    /// </summary>
    int[] itemStatus = {GameDefine.UseItemStatus.RANDOM, GameDefine.UseItemStatus.BOMB, GameDefine.UseItemStatus.EASY, GameDefine.UseItemStatus.EXTENDTIME, GameDefine.UseItemStatus.BULLDOZER};
    /// <summary>
    /// Set by SetData; selects the entry in every parallel array and the bit XORed in onChange.
    /// </summary>
    private int typeIndex;
    private Toggle itemToggle;
	private ItemPanel itemPanel;
    private Sprite[] randomSpriteList;
	/// <summary>
	/// Store balance read in RefreshData; stays zero until RefreshData runs.
	/// </summary>
	private int freeCount;


    void Awake()
    {
        itemToggle = GetComponent<Toggle>();
		itemPanel = GetComponentInParent<ItemPanel> ();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(int index)
    {
        itemIcon.sprite = Resources.Load<Sprite>(itemSpriteList[index]);
        moneyText.text = itemPrice[index];
        explanationText.text = itemExplanationList[index]; ;
        typeIndex = index;
        if (index == 0)
        {
            // Only the random slot needs these: the icons of items 1 to 4, in that order.
            randomSpriteList = new Sprite[4];
            for (int i = 0; i < 4; i++)
            {
                randomSpriteList[i] = Resources.Load<Sprite>(itemSpriteList[i+1]);
            }
        }
    }

	public void RefreshData(int index) {
        itemIcon.sprite = Resources.Load<Sprite>(itemSpriteList[index]);
        explanationText.text = itemExplanationList[index];
		this.freeCount = 0;
		// Items with an empty id are treated as having no free copies.
		if (this.itemIdList [index] != string.Empty) {
			this.freeCount = Soomla.Store.StoreInventory.GetItemBalance (itemIdList [index]);
		}
		if (this.freeCount > 0) {
			moneyText.text = "FREE x " + this.freeCount;
			this.moneyIcon.gameObject.SetActive (false);
		} else {
			moneyText.text = itemPrice[index];
			this.moneyIcon.gameObject.SetActive (true);
		}
    }

    public void onChange()
    {
        //判別user是否有選中Random
        if (typeIndex == 0)
        {
			// Selecting random turns off and locks the other four toggles; clearing it unlocks
			// them.
			this.itemPanel.SelectRandom (itemToggle.isOn);
        }

        //取itemStatus
        GamePlayer.instance.itemUse ^= itemStatus[typeIndex];

        if (itemToggle.isOn)
        {
            checkIcon.sprite = Resources.Load<Sprite>(CheckSprite[0]);

			if (this.freeCount > 0) {
				// While selected, the label shows what is left after this game uses one copy; e.g.
				// a balance of 3 shows "FREE x 2".
				moneyText.text = "FREE x " + (this.freeCount - 1);
			}
        }
        else
        {
            checkIcon.sprite = Resources.Load<Sprite>(CheckSprite[1]);
			if (this.freeCount > 0) {
				moneyText.text = "FREE x " + this.freeCount;
			}
        }
		// SetPredictMoney reads itemUse, so it has to run after the XOR above.
		itemPanel.SetPredictMoney();
    }

    public void SetClose(bool isOn)
    {
        if (isOn)
        {
            // Turning a toggle off while locking it clears an item that was already selected.
            itemToggle.isOn = !isOn;
        }
        itemToggle.interactable = !isOn;
    }

    public void ChangeInfoTo(int index)
    {
        // Runs as a coroutine so the icon can change across frames; 0.7 seconds caps how long the
        // cycling lasts.
        StartCoroutine(SwitchIcon(0.7f, index));
    }

    IEnumerator SwitchIcon(float iTime, int index)
    {
        float aTime = 0f;
        // Each pass covers two frames, adding deltaTime for each, and shows the next of the four
        // icons. The loop ends after 20 passes or once the time passes iTime; e.g. at 60 fps 20
        // passes take about 0.67 s, so the cap is not reached.
        for (int i = 0; i < 20; i++)
        {
            aTime += Time.deltaTime;
            if (aTime > iTime)
            {
                break;
            }
            itemIcon.sprite = randomSpriteList[i % 4];
            yield return true;
            aTime += Time.deltaTime;
            yield return true;
        }
        // index is an item index from 1 to 4; randomSpriteList holds items 1 to 4 at positions 0
        // to 3, hence the minus one.
        itemIcon.sprite = randomSpriteList[index - 1];
        // itemExplanationList holds all five entries, random included, so the index is used
        // without the shift.
        explanationText.text = itemExplanationList[index];
    }


}
