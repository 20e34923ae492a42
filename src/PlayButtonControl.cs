/*
 * Stops the music, plays the shrink animation and starts the game half a second later.
 */
using UnityEngine;

public class PlayButtonControl : MonoBehaviour {

	public Animator animator;

	public void OnClick(){
	
		AudioManager.Instance.StopBGM();
		animator.SetBool("IsShrink",true);
		Invoke("StartGame",0.5f);
					
	}

	void StartGame(){
		Loader.instance.StartGame();
	}	
}
