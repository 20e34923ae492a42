/*
 * Button handlers for the in-house ad built by ADManager.showFakeAD: closeAD hides the ad and
 * resumes the game, and OpenWeb opens targetUrl.
 */
using UnityEngine;

public class UIHandler : MonoBehaviour {
	private static string targetUrl = "https://itunes.apple.com/tw/app/plunder-pirates/id845129661?mt=8";
   	// Use this for initialization
	void Start () {
   	}

	public void closeAD()
	{
		// Disables the Button on, then deactivates, every AD-tagged object except one named
		// "ADManager"; Continueplay runs only when GameControl.instance exists.
		GameObject[] obj = GameObject.FindGameObjectsWithTag("AD");
		for (int i = 0; i < obj.Length; i++)
		{
			if (obj[i].name != "ADManager")
			{
				if (obj[i].GetComponent<UnityEngine.UI.Button>() != null) obj[i].GetComponent<UnityEngine.UI.Button>().enabled = false;
				obj[i].SetActive(false);
			}
		}
		if (GameControl.instance != null) GameControl.instance.Continueplay();
	}

	public void OpenWeb()
	{
		Application.OpenURL(targetUrl);
	}


	public void test()
	{
		print("HELLO");
	}
}
