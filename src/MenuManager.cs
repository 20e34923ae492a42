/*
 * Singleton that manages the menu panels. In Awake it instantiates each menu panel prefab as its
 * child and keeps their scripts. Start then shows the character panel before any game or the
 * result panel after one. ShowPanel switches Animator panels by clearing the IsOpen flag of the
 * one shown before. Gold display is kept in step with the Soomla store by hooking currency events,
 * either at once or after the store reports it is initialized. OnDestroy unhooks both handlers,
 * and other panels call the public methods to start a game, open dialogs and refresh data.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public static MenuManager instance = null;
    //Item : 道具
	public GameObject itemPanelPrefab;

    //Character : 角色
	public GameObject characterPanelPrefab;

    //ItemMall
    public GameObject itemMallPanelPrefab;

    //Main : 主畫面(商品、按鈕、圖板)
	public GameObject mainPanelPrefab;

    //Result / 遊戲結束結算畫面
	public GameObject resultPanelPrefab;

    //請確認購買
	public GameObject checkPanelPrefab;

    //請確認購買(self check)
	public GameObject checkToItemMallPanelPrefab;

    //設定畫面
	public GameObject SettingsPanelPF;

    //GM_IAP
	public GameObject gmToolPanelPrefab;

    //教學畫面
	public GameObject tutoriaPanelPrefab;

    //loading中...
	public GameObject loadingPanel2Prefab;

	//Loading畫面
	public GameObject loadingPanelPrefab;

	/// <summary>
	/// These hold the instances or scripts created in Awake, so they are ready before Start uses
	/// them.
	/// </summary>
	private GameObject itemPanel;
    private ItemPanel itemPanelScript;
	private GameObject characterPanel;
    private CharacterPanel characterPanelScript;
	private Animator itemMallPanelAnimator;
    private MainPanel mainPanelScript;
	private GameObject resultPanel;
    private CheckPanel checkPanel;
    private CheckToItemMallPanel checkToItemMallPanel;
    private SettingsPanel SettingsPanel;
	private GameObject gmToolPanel;
    private TutorialPanel tutorialPanel;
    private GameObject loadingPanel2;
    private LoadingPanel loadingPanel;


	private ItemMallPanel itemMallPanel;


    /// <summary>
    /// Keeps Start from adding OnCurrencyChanged a second time; OnSoomlaInitialized sets it as
    /// well.
    /// </summary>
    private bool isEventRegistered;


    //============ Show Panel區塊 ============
    GameObject newPanel;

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
        // Created before the other panels, so it is the first child and draws beneath the panels
        // added after it.
        gmToolPanel = Instantiate(gmToolPanelPrefab, Vector3.zero, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
        gmToolPanel.transform.SetParent(transform, false);
        InitAllPanel();
    }

    private void InitAllPanel()
    {
		itemPanel = Instantiate(itemPanelPrefab);
        itemPanel.transform.SetParent(transform, false);
        itemPanelScript = itemPanel.GetComponent<ItemPanel>();

		characterPanel = Instantiate(characterPanelPrefab);
        characterPanel.transform.SetParent(transform, false);
        characterPanelScript = characterPanel.GetComponent<CharacterPanel>();

		// Only the item mall's script and Animator are kept, because CreatItemMallPanel opens it
		// directly rather than through ShowPanel.
		GameObject temp = Instantiate (itemMallPanelPrefab);
		temp.transform.SetParent(transform, false);
		this.itemMallPanel = temp.GetComponent<ItemMallPanel>();
		this.itemMallPanelAnimator = temp.GetComponent<Animator>();

		temp = Instantiate(mainPanelPrefab);
		temp.transform.SetParent(transform, false);
		this.mainPanelScript = temp.GetComponent<MainPanel>();

		this.resultPanel = Instantiate(resultPanelPrefab);
		this.resultPanel.transform.SetParent(transform, false);

		temp = Instantiate(checkPanelPrefab);
		temp.transform.SetParent(transform, false);
        this.checkPanel = temp.GetComponent<CheckPanel>();

		temp = Instantiate(checkToItemMallPanelPrefab);
		temp.transform.SetParent(transform, false);
        this.checkToItemMallPanel = temp.GetComponent<CheckToItemMallPanel>();

		temp = Instantiate(this.SettingsPanelPF);
		temp.transform.SetParent(transform, false);
        this.SettingsPanel = temp.GetComponent<SettingsPanel>();

		temp = Instantiate(this.tutoriaPanelPrefab);
		temp.transform.SetParent(transform, false);
        this.tutorialPanel = temp.GetComponent<TutorialPanel>();

		this.loadingPanel2 = Instantiate(this.loadingPanel2Prefab);
		this.loadingPanel2.transform.SetParent(transform, false);

		temp = Instantiate (this.loadingPanelPrefab);
		temp.transform.SetParent(transform, false);
		this.loadingPanel = temp.GetComponent<LoadingPanel>();
    }


    void Start()
    {
		// A playTime of zero means no game has finished yet, so the player starts at character
		// selection; otherwise the last game's result is shown.
		if (GamePlayer.instance.playTime == 0)
        {
            ShowPanel(characterPanel);
        }
        else
        {
			evravo.com.Framework.Patterns.Singleton<AudioManager>.Instance.PlayBGM ("Socre BGM", false);
			ShowPanel(resultPanel);
        }
		// If the store is not ready yet, the balance is filled in and the currency handler added
		// once it reports ready; that handler unsubscribes itself after the first call.
		if (Soomla.Store.SoomlaStore.Initialized) {
			mainPanelScript.setMoney();
            if (!isEventRegistered)
            {
                Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += OnCurrencyChanged;
                isEventRegistered = true;
            }
		} else {
			Soomla.Store.StoreEvents.OnSoomlaStoreInitialized += OnSoomlaInitialized;
		}

    }

	private void OnSoomlaInitialized() {
        mainPanelScript.setMoney();
        Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += OnCurrencyChanged;
        isEventRegistered = true;
        // Removing itself here means the handler runs only once.
        Soomla.Store.StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaInitialized;
	}

    private void OnCurrencyChanged(Soomla.Store.VirtualCurrency iVC, int iAmount, int iAdded)
    {
        // Currency events with other IDs are ignored.
        if (iVC.ID == "currency_gold")
        {
            mainPanelScript.setMoney();
        }
        else if (iVC.ID == "character_Buy_Status"){
            UpdateBuyCharacter();
        }
    }

    public void OnDestroy()
    {
        // Both are removed whichever was added; removing a handler that was never added has no
        // effect in C#.
        Soomla.Store.StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyChanged;
        Soomla.Store.StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaInitialized;
        itemPanelPrefab = null;
        characterPanelPrefab = null;
        itemMallPanelPrefab = null;
        mainPanelPrefab = null;
        resultPanelPrefab = null;
        checkPanelPrefab = null;
        checkToItemMallPanelPrefab = null;
        SettingsPanelPF = null;
        gmToolPanelPrefab = null;
        tutoriaPanelPrefab = null;
        loadingPanel2Prefab = null;
        loadingPanelPrefab = null;
    }

    public void ShowPanel(GameObject showPanel)
    {
        // Closing the previous panel first leaves only one panel with IsOpen true; showing the
        // same panel again sets false and then true.
        if (newPanel != null)
        {
            newPanel.GetComponent<Animator>().SetBool("IsOpen", false);
        }

        newPanel = showPanel;
        newPanel.GetComponent<Animator>().SetBool("IsOpen", true);
    }

    public void StartGame()
    {
        // If the player cannot pay for the selected items, the item-mall prompt opens instead of a
        // game starting.
        if (GamePlayer.instance.CheckItemMoney())
        {
            // With the random item, the pick is shown first and the scene loads after a delay.
            if (GamePlayer.instance.isUseRandom)
            {
                StartGameWithRandom();
            }
            else
            {
                loadingPanel.StartLoadingScene((int)ScenesName.Game);
            }

        }
        else
        {
            checkToItemMallPanel.Open(CheckToItemMallPanel.instance.itemMallType);
        }

    }

    public void StartGameWithRandom()
    {
        loadingPanel2.SetActive(true);
        itemPanelScript.ChangeRandomTo(GamePlayer.instance.itemIdx);
        // The 2.9 s delay lets the icon cycling, at most 0.7 s, finish and show the picked item;
        // Invoke finds the method by this exact name string.
        Invoke("StartGameAfterRandom", 2.9f);
    }

    public void StartGameAfterRandom()
    {
        loadingPanel2.SetActive(false);
        loadingPanel.StartLoadingScene((int)ScenesName.Game);
    }

    /// <summary>
    /// After a character change, updates both the character panel's large image and the item
    /// panel's button.
    /// </summary>
    public void SetCharacterType()
    {
        characterPanelScript.SetBigCharacter();
        itemPanelScript.SetCharacterType();
    }

    public void CreatItemMallPanel()
    {
        // Prices are refreshed before the open animation starts.
        itemMallPanel.RefreshPrice();
        itemMallPanelAnimator.SetBool("IsOpen", true);
    }


    public void CreatSettingsPanel()
    {
        SettingsPanel.OpenSettingPanel();
    }


    public void CreateCheckPanel(int price, int Character)
    {
        checkPanel.Open(price, Character);
    }

    public void UpdateBuyCharacter()
    {
        characterPanelScript.UpdateBuyCharacter();
    }

    public void OpenGmToolPanel()
    {
        gmToolPanel.GetComponent<GMTool>().Open();
    }

    /// <summary>
    /// Opens the same prompt dialog as StartGame's fallback, but with the cost-down type.
    /// </summary>
    public void CostMoneyDownCallBack() {
        checkToItemMallPanel.Open(CheckToItemMallPanel.instance.costMoneyDownType);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OpenTutoriaPanel()
    {
        tutorialPanel.OpenTutorialPanel();
    }

    public void ShowCharacterPanel()
	{
        ShowPanel(characterPanel);
    }

    public void ShowItemPanel()
    {
        ShowPanel(itemPanel);
    }

    public void ShowLoadingPanel()
    {
        loadingPanel.Open();
    }

    public void HideLoadingPanel()
    {
        loadingPanel.Close();
    }

    public void ShowConnectionFail()
    {
        checkToItemMallPanel.Open(CheckToItemMallPanel.instance.connectFailType);
    }
}
