/*
 * Shows the continue / play-again choice and ties it to ads. Start sets up the buttons, registers
 * ad-event handlers with ADManager, then preloads a rewarded video and a "cb" interstitial.
 * OnDestroy removes the same four handlers, so the add and remove lists must stay matched. Both
 * the rewarded-video "watched" event and the interstitial "closed" events end in
 * GameControl.instance.Continueplay. SetButton runs again on every enable, while PlayAgainButton
 * swaps which button is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvertisPanel : MonoBehaviour {
    public Button goButton;
    public Button PAButton;

    
	// Use this for initialization
	void Start () {
        SetButton();
        SetAdCallback();

        preloadAD();


    }
	
	// Update is called once per frame
	void Update () {
       
    }

    private void OnEnable()
    {
        SetButton();
    }

    void OnDestroy()
    {
        ADManager.DestroyCallback("cb", "rewardedvideo", "watched", WatchAdDown);
        ADManager.DestroyCallback("cb", "interstitial", "closed", closed);
        ADManager.DestroyCallback("cb", "interstitial", "failtoload", CBInterstitialLoadFailed);
        ADManager.DestroyCallback("admob", "interstitial", "closed", WatchAdDown);

      
    }

    void preloadAD()
    {
        ADManager.preloadRewardedVideo();
        ADManager.preloadInterstitial("cb");

    }

    void SetButton()
    {
        // With no GameControl instance, goButton keeps its previous interactable state, but the
        // buttons below are still reset.
        if (GameControl.instance != null)
        {
            // For example, continueTimes 0 makes goButton clickable, and 1 or more disables it.
            if (GameControl.instance.continueTimes == 0)
            {
                goButton.interactable = true;
            }
            else
            {
                goButton.interactable = false;
            }
        }
           

        // Always resets to showing goButton and hiding PAButton, which undoes PlayAgainButton.
        goButton.gameObject.SetActive(true);
        PAButton.gameObject.SetActive(false);
    }

    public void PlayAgainButton()
    {

        goButton.gameObject.SetActive(false);
        PAButton.gameObject.SetActive(true);       
    }

    void SetAdCallback()
    {
        ADManager.addCallback("cb", "rewardedvideo", "watched", WatchAdDown);
        ADManager.addCallback("cb", "interstitial", "closed", closed);
        ADManager.addCallback("cb", "interstitial", "failtoload", CBInterstitialLoadFailed);

        // The admob interstitial close goes to WatchAdDown, the same handler as the watched
        // rewarded video.
        ADManager.addCallback("admob", "interstitial", "closed", WatchAdDown);

    }

    public void CBInterstitialLoadFailed()
    {
    }

    public void WatchAdDown()
    {
        Debug.LogError("WatchAdDown");
        // Unlike SetButton, this does not check GameControl.instance for null.
        GameControl.instance.Continueplay();
    }

    public void closed()
    {
        Debug.LogError("closed");
        GameControl.instance.Continueplay();
    }

    public void closed2()
    {
        Debug.LogError("closed2");
    }
}
