/*
 * Startup controller for the first scene. It keeps one instance, makes sure an ad manager object
 * exists, creates the main, loading and logo panels, and counts launches in PlayerPrefs. When
 * StartByCheck is called, it starts fetching a custom ad image, and three seconds later it hides
 * the logo, starts the title music and shows either that image or, on every fifth launch, a
 * network interstitial. StartGame shows the loading panel, which loads scene 1.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

	public static Loader instance = null;

	public GameObject mainPanelPrefab;
	public GameObject loaderLoadingPanelPrefab;
	public GameObject logoPanelPrefab;
	public GameObject adPrefab;
	
	private GameObject mainPanel;
	
	private GameObject loaderLoadingPanel;
	private GameObject logoPanel;

	private LoaderLoadingPanel loadingPanelScript;

	private Texture2D ADImage;

	private int adType;
	private int playerTimes;

	void Awake(){
		//================= 保證只有一個 OBJ =========================
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
		if (GameObject.Find ("ADManager") == null) {
			GameObject ad = Instantiate (adPrefab) as GameObject ;
            ad.name = "ADManager";
            ad.tag = "AD";
		}

		InstantiateAllPanel ();

        AudioManager.Instance.Initialize();
    }
	
	void Start () {
		Debug.LogError("==facebook init");
		FB.Init(OnInitComplete);
        GetSaveData();
	}

	private void OnInitComplete()
	{
		Debug.LogError("==facebook ActivateApp");
		FB.ActivateApp();
	}

	public void StartByCheck(){
		StartCoroutine(ADManager.loadImgFromUrl((Texture2D value) => {
			ADImage = value;
		}));
		loaderLoadingPanel.gameObject.SetActive(false);

		float waitTime = 3f;

		Invoke ("CheckShowAD",waitTime);
		Invoke ("SetLOGOPanelDisable",waitTime);
	}

	private void SetLOGOPanelDisable(){
		logoPanel.gameObject.SetActive (false);
        AudioManager.Instance.PlayBGM("Title Themes");
	}
	
	void InstantiateAllPanel(){
		mainPanel = Instantiate(mainPanelPrefab) as GameObject;
		mainPanel.transform.SetParent (transform, false);
		
		loaderLoadingPanel = Instantiate(loaderLoadingPanelPrefab) as GameObject;
		loaderLoadingPanel.transform.SetParent(transform,false);
		loadingPanelScript = loaderLoadingPanel.GetComponent<LoaderLoadingPanel>();
		
		logoPanel = Instantiate(logoPanelPrefab) as GameObject;
		logoPanel.transform.SetParent(transform,false);
	}

	public void StartGame(){
		loaderLoadingPanel.gameObject.SetActive (true);
		loadingPanelScript.LoadingScene (1);
	}
	void OnDestroy(){
		instance = null;
		mainPanel = null;
		mainPanelPrefab = null;
		loaderLoadingPanelPrefab = null;
		loaderLoadingPanel = null;
		loadingPanelScript = null;
		ADManager.DestroyCallback ("admob", "interstitial", "loaded", ShowAdmobWhenLoaded);
		ADManager.DestroyCallback ("cb", "interstitial", "loaded", ShowCBWhenLoaded);
	}

	void GetSaveData(){
		// AdType is picked once as 0 or 1 and kept. PlayerTimes is incremented and saved on every
		// launch.
		if(!PlayerPrefs.HasKey("AdType")){
			PlayerPrefs.SetInt("AdType",Random.Range(0,2));
		}
		adType = PlayerPrefs.GetInt("AdType");

		if(!PlayerPrefs.HasKey("PlayerTimes")){
			PlayerPrefs.SetInt("PlayerTimes",0);
		}
		playerTimes = PlayerPrefs.GetInt("PlayerTimes") + 1;

		PlayerPrefs.SetInt("PlayerTimes",playerTimes);
	}

	void CheckShowAD(){
		if (ADImage != null) {
			GameObject[] ads = GameObject.FindGameObjectsWithTag ("AD");
			ads [0].GetComponent<ADManager> ().showFakeAD (ADImage);
		} else {
			Debug.Log("Load fake AD failed!");
			// These callbacks are removed again in OnDestroy.
			ADManager.addCallback("admob", "interstitial", "loaded", ShowAdmobWhenLoaded);
			ADManager.addCallback("cb", "interstitial", "loaded", ShowCBWhenLoaded);
			// Every fifth launch picks a network by comparing the parity of adCount with adType.
			// With adType 0, launch 10 gives adCount 2 and shows admob, while launch 15 gives 3
			// and only preloads cb, whose loaded callback then shows it.
			if(playerTimes % 5 == 0){
				
				int adCount = playerTimes / 5;
				if( (adCount % 2) == adType){
					ADManager.preloadInterstitial("admob");
					ADManager.showInterstitial("admob");
				}else{
					ADManager.preloadInterstitial("cb");
				}
			}
		}
	}

	/// <summary>
	/// This repeats the parity test, so a loaded admob ad is shown only on launches assigned to
	/// admob.
	/// </summary>
	void ShowAdmobWhenLoaded(){
		int adCount = playerTimes / 5;
		if( (adCount % 2) == adType){
			ADManager.showInterstitial("admob");
		}
	}

	void ShowCBWhenLoaded(){
		ADManager.showInterstitial("cb");
	}

}
