/*
 * Relays a character-type update to the MenuManager singleton when called.
 */
using UnityEngine;

public class BigCharacter : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
	
	}

	public void SetCharacterType(){
		MenuManager.instance.SetCharacterType();
	}
}
