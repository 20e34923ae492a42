/*
 * Runs the item-selection menu shown before a game. In Awake it fills five ItemToggleData
 * children. It keeps the character button sprite matched to the player's character type. It also
 * works out how much gold the player would have left after paying for the selected items. Toggles
 * call back into SelectRandom and SetPredictMoney when they change, and MenuManager calls
 * ChangeRandomTo when a game starts with the random item.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class ItemPanel : MonoBehaviour
{
    public static ItemPanel instance = null;

    /// <summary>
    /// Slot 0 is the random item and slots 1 to 4 are the items it can pick from; SelectRandom and
    /// ChangeRandomTo depend on this order.
    /// </summary>
    public ItemToggleData[] itemToggleDataList = new ItemToggleData[5];

    public Image characterButton;
    private CharacterDefine CDI;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        CDI = CharacterDefine.Instance;
        for (int i = 0; i < itemToggleDataList.Length; i++)
        {
            itemToggleDataList[i].SetData(i);
        }
    }

    // Use this for initialization
    void Start()
    {
        SetCharacterType();
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void SetCharacterType()
    {
        int type = (int)GamePlayer.instance.GetCharacterType();
        characterButton.sprite = CDI.characterSpriteList[type];
    }

    public void SelectRandom(bool isOn)
    {
        // Starts at 1 so the random toggle itself is left alone while the four others are turned
        // off and locked, or unlocked again.
        for (int i = 1; i < itemToggleDataList.Length; i++)
        {
            itemToggleDataList[i].SetClose(isOn);
        }
    }

    public void SetPredictMoney()
    {
        int useMoney = 0;
        for (int i = 0; i < CDI.useItemStatus.Length; i++)
        {
            // An item's price counts only if its bit is set in itemUse and the store holds no free
            // copy of it; e.g. with two selected items of 5000 each and one owned for free,
            // useMoney ends at 5000.
            if ((GamePlayer.instance.itemUse & CDI.useItemStatus[i]) != 0)
            {
				if (StoreInventory.GetItemBalance(CDI.itemIdList[i]) <= 0) {
					useMoney += CDI.itemPrice[i];
				}
            }
        }
		MainPanel.instance.setMoneyForce (GamePlayer.instance.gold - useMoney);
    }

    public void RefreshItemData()
    {
        for (int i = 0; i < itemToggleDataList.Length; i++)
        {
            itemToggleDataList[i].RefreshData(i);
        }
    }

    public void ChangeRandomTo(int index)
    {
        itemToggleDataList[0].ChangeInfoTo(index);
    }

    public void ShowCharacterPanel()
    {
        MenuManager.instance.ShowCharacterPanel();
    }

    public void CreatSettingsPanel()
    {
        MenuManager.instance.CreatSettingsPanel();
    }

    public void StartGame()
    {
        MenuManager.instance.StartGame();
    }
}
