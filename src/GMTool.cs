/*
 * Debug panel that hides itself at startup, shows the player's message list refreshed each second
 * once opened, and offers actions that add gold, remove characters, or reset new-player state.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class GMTool : MonoBehaviour
{
    public Text GMLOG;
	public GMTool()
	{

	}

	void Awake()
	{
		// Hides the panel on first activation; Open later shows it, which fires OnEnable and the
		// first refresh.
		gameObject.SetActive( false );
	}

	void OnEnable()
	{
		SetMessageText();
	}

	private void SetMessageText()
	{
		string str = string.Empty;
		Debug.Log("Count :" + GamePlayer.instance.message.Count);
		for( int i = 0 ; i < GamePlayer.instance.message.Count ; i++ )
		{
			str = str + GamePlayer.instance.message[i] + "\n"; 
		}
		GMLOG.text = str;
		// Reschedules itself one second later, rebuilding the text from the whole list each time.
		Invoke ("SetMessageText", 1);
	}

	public void Open()
	{
		gameObject.SetActive(true);
	}
	
	
	public void AddGoldByGM()
	{
		GamePlayer.instance.AddGold(5000);
	}
	
	//delete all character in player
	public void RemoveAllCharacterByGM()
	{
		GamePlayer.instance.RemoveAllCharacterByGM();
	}

	public void ResetItemFlag()
	{
		if(PlayerPrefs.HasKey("NewPlayerFlag"))
			PlayerPrefs.DeleteKey("NewPlayerFlag");

		for(int i = 0; i < StoreInfo.Goods.Count; i++)
		{
			int balance = StoreInventory.GetItemBalance( StoreInfo.Goods[i].ItemId );
			// Takes the full balance so every owned good ends at zero.
			if(balance > 0)
				StoreInventory.TakeItem(StoreInfo.Goods[i].ItemId, balance);
		}
	}
}
