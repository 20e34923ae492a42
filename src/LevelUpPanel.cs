using UnityEngine;

public class LevelUpPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartLevelUp()
    {
        // Runs without the pause flag, so it has no effect while the player has paused.
        GameControl.instance.SetTimeScale(0);
    }

    public void EndLevelUp()
    {
        GameControl.instance.SetTimeScale(1);
    }
}
