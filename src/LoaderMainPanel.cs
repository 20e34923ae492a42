/*
 * Forwards the main panel's start action to the Loader singleton.
 */
using UnityEngine;

public class LoaderMainPanel : MonoBehaviour {

	public void StartGame(){
		Loader.instance.StartGame ();
	}
}
