using UnityEngine;
using System.Collections.Generic;
using System;
using evravo.com.Framework.Patterns;

/// <seealso cref="UnityEngine.MonoBehaviour" />
public class GamePlayer : MonoBehaviour
{
	/// <summary>
	/// The high score
	/// </summary>
	private int highScore;

    /// <summary>
    /// An instance of singleton CharacterDefine.
    /// </summary>
    CharacterDefine CDI;

    /// <summary>
    /// The fields below are persisted through PlayerPrefs or the Soomla store.
    /// </summary>
    private CharacterDefine.characterType character;
    
    private int sound;

    private int music;

    private int teachingLevel;

    public bool isUseRandom;

    /// <summary>
    /// -1 means no random item was picked; CheckItemMoney sets it to the picked index otherwise.
    /// </summary>
    public int itemIdx = -1;

    /// <summary>
    /// Gets the gold.
    /// </summary>
    /// <value>
    /// The gold.
    /// </value>
    public int gold
    {
        get 
        {
            // Gold lives in the Soomla inventory rather than a field, so it is read fresh on each
            // access.
            return Soomla.Store.StoreInventory.GetItemBalance("currency_gold");
        }
    }

    /// <summary>
    /// Gets the index of the character buy.
    /// </summary>
    /// <value>
    /// The index of the character buy.
    /// </value>
    public int characterBuyStatus
    {
        get
        {
            // The store balance is used as the bit set of bought characters.
            return Soomla.Store.StoreInventory.GetItemBalance("character_Buy_Status");
        }
    }

    /// <summary>
    /// Gets or sets the is open character list.
    /// </summary>
    /// <value>
    /// The is open character list.
    /// </value>
    public bool[] IsOpenCharacterList { get; set; }

    /// <value>
    /// The play time.
    /// </value>
    public int playTime { get; set; }

    /// <summary>
    /// Gets or sets the play score.
    /// </summary>
    /// <value>
    /// The play score.
    /// </value>
    public int playScore { get; set; }

    /// <summary>
    /// Gets or sets the play gold.
    /// </summary>
    /// <value>
    /// The play gold.
    /// </value>
    public int playGold { get; set; }

    /// <summary>
    /// Gets or sets the item use.
    /// </summary>
    /// <value>
    /// The item use.
    /// </value>
    public int itemUse { get; set; }

    public List<string> message = new List<string>();

    public static GamePlayer instance = null;

    
    /// <summary>
    /// Persists across scenes; a later copy destroys its own object.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Also runs on a duplicate that is being destroyed.
        DontDestroyOnLoad(gameObject);
        CDI = CharacterDefine.Instance;
    }

    void Start()
    {
        this.GetSaveData();
        // Only the first of the six characters starts open.
        IsOpenCharacterList = new bool[6] { true, false, false, false, false, false };

        this.SettingsMusic();
        Invoke("GCLOOP", 1.0f);
        // Collects error and exception messages for display.
        Application.RegisterLogCallback(Log);
        Singleton<AudioManager>.Instance.PlayBGM("Menu Themes", true);
    }

    /// <summary>
    /// Logs the specified text.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="stackTrace">The stack trace.</param>
    /// <param name="type">The type.</param>
    public void Log(string text, string stackTrace, LogType type)
    {
        // Drops the oldest entry once more than 20 are held, so the list stays near 21 entries.
        if (this.message.Count > 20)
        {
            this.message.RemoveAt(0);
        }

        if (type == LogType.Error || type == LogType.Exception)
        {
            this.message.Add(text);
        }
    }

	/// <summary>
	/// Applies the music setting.
	/// </summary>
	private void SettingsMusic()
	{
	}

    /// <summary>
    /// Gets the save data.
    /// </summary>
    private void GetSaveData()
    {
        // Each key is written with a default on first run so the reads below find a value.
        if (!PlayerPrefs.HasKey("High Score"))
        {
            PlayerPrefs.SetInt("High Score", 0);
        }
        this.highScore = PlayerPrefs.GetInt("High Score");

        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        this.sound = PlayerPrefs.GetInt("Sound");

        if (!PlayerPrefs.HasKey("Mouse"))
        {
            PlayerPrefs.SetInt("Mouse", 1);
        }
        this.music = PlayerPrefs.GetInt("Mouse");

        if (!PlayerPrefs.HasKey("TeachingLevel"))
        {
            PlayerPrefs.SetInt("TeachingLevel", 0);
        }
        this.teachingLevel = PlayerPrefs.GetInt("TeachingLevel");
    }

    /// <summary>
    /// Saves the high score.
    /// </summary>
    /// <param name="score">The score.</param>
    public void SaveHighScore(int score)
    {
        highScore = score;
        PlayerPrefs.SetInt("High Score", highScore);
    }

    /// <summary>
    /// Adds the gold.
    /// </summary>
    /// <param name="gold">The gold.</param>
    public void AddGold(int gold)
    {
        Soomla.Store.StoreInventory.GiveItem("currency_gold", gold);
    }

    /// <summary>
    /// Gets the high score.
    /// </summary>
    /// <returns></returns>
    public int GetHighScore()
    {
        return highScore;
    }

    /// <summary>
    /// Sets the type of the character.
    /// </summary>
    /// <param name="type">The type.</param>
    public void SetCharacterType(CharacterDefine.characterType type)
    {
        character = type;
    }

    /// <summary>
    /// Gets the type of the character.
    /// </summary>
    /// <returns></returns>
    public CharacterDefine.characterType GetCharacterType()
    {
        return character;
    }

    /// <summary>
    /// Runs every second for the app's lifetime and re-arms itself with Invoke.
    /// </summary>
    public void GCLOOP()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();

        // Rescheduled at the end, so the loop stops if an exception is thrown above.
        Invoke("GCLOOP", 1.0f);
    }

    /// <summary>
    /// Sets the sound.
    /// </summary>
    /// <param name="isOpen">The is open.</param>
    public void SetSound(int isOpen)
    {
        this.sound = isOpen;
        PlayerPrefs.SetInt("Sound", this.sound);
    }

    /// <summary>
    /// Gets the sound.
    /// </summary>
    /// <returns></returns>
    public int GetSound()
    {
        return sound;
    }

    /// <summary>
    /// Sets the music.
    /// </summary>
    /// <param name="isOpen">The is open.</param>
    public void SetMusic(int isOpen)
    {
        this.music = isOpen;
        PlayerPrefs.SetInt("Mouse", this.music);
		this.SettingsMusic ();
    }

    /// <summary>
    /// Gets the music.
    /// </summary>
    /// <returns></returns>
    public int GetMusic()
    {
        return music;
    }

    /// <summary>
    /// Sets the teaching level.
    /// </summary>
    public void SetTeachingLevel()
    {
        this.teachingLevel = 1;
        PlayerPrefs.SetInt("TeachingLevel", 1);
    }
    /// <summary>
    /// Gets the teaching level.
    /// </summary>
    /// <returns></returns>
    public int GetTeachingLevel()
    {
        return this.teachingLevel;
    }

    /// <summary>
    /// Check device focus condition.
    /// </summary>
    private void OnApplicationFocus()
    {
        Debug.Log("OnApplicationFocus");
    }

    /// <summary>
    /// Checks the item money.
    /// </summary>
    /// <returns></returns>
    public bool CheckItemMoney()
    {
        int needMoney = 0;
        for (int i = 0; i < CDI.useItemStatus.Length; i++)
        {
            // itemUse is a bit mask; only chosen items that are not already owned add their price.
            if ((itemUse & CDI.useItemStatus[i]) != 0 && Soomla.Store.StoreInventory.GetItemBalance(CDI.itemIdList[i]) <= 0)
            {
                needMoney += CDI.itemPrice[i];
            }
        }

        // On false nothing has been taken yet, so a failed check leaves inventory and gold
        // unchanged.
        if (needMoney > gold)
        {
            return false;
        }

        for (int i = 0; i < CDI.useItemStatus.Length; i++)
        {
            if ((itemUse & CDI.useItemStatus[i]) != 0)
            {
                // Every chosen item is logged as a purchase, even ones paid for from stock.
                TDGAItem.OnPurchase(CDI.itemName[i], 1, CDI.itemPrice[i]);
            }
        }

        for (int i = 0; i < CDI.useItemStatus.Length; i++)
        {
            if ((itemUse & CDI.useItemStatus[i]) != 0 && Soomla.Store.StoreInventory.GetItemBalance(CDI.itemIdList[i]) > 0)
            {
                // Items already in stock use one unit instead of gold.
                Soomla.Store.StoreInventory.TakeItem(CDI.itemIdList[i], 1);
            }
        }

        // Selecting only item 0 means "random": one of items 1 to 4 is picked, since the upper
        // bound is excluded.
        if(itemUse == CDI.useItemStatus[0])
        {
            isUseRandom = true;
            int index = UnityEngine.Random.Range(1, 5);
            itemIdx = index;
            itemUse = CDI.useItemStatus[index];
        }
        else
        {
            isUseRandom = false;
            itemIdx = -1;
        }

        // Charges only the price of the items that were not in stock.
        this.LessGold(needMoney);
        MainPanel.instance.setMoney();
        return true;
    }

    /// <summary>
    /// Lesses the gold.
    /// </summary>
    /// <param name="lessGold">The less gold.</param>
    public void LessGold(int lessGold)
    {
        Soomla.Store.StoreInventory.TakeItem("currency_gold", lessGold);
    }

    /// <summary>
    /// Buys the character.
    /// </summary>
    /// <param name="character">The character.</param>
    public void BuyCharacter(int character)
    {
        // Adds the character's status value to the store balance that serves as the
        // bought-character bit set.
        Soomla.Store.StoreInventory.GiveItem("character_Buy_Status", CDI.characterStatus[character]);
    }

    /// <summary>
    /// Removes all character by gm.
    /// </summary>
    public void RemoveAllCharacterByGM()
    {
        // Takes the whole current balance, clearing every bought character.
        Soomla.Store.StoreInventory.TakeItem("character_Buy_Status", this.characterBuyStatus);
    }
}
