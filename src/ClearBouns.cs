using UnityEngine;

public class ClearBouns : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//動畫結束後呼叫
	public void EndClearBouns(){
		// Called by an animation event when the clear-bonus animation ends.
		GameControl.instance.EndClearBonus ();
	}
}
