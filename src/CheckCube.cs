/*
 * Once the object becomes visible to a camera, it starts the loader sequence and removes itself.
 */
using UnityEngine;

public class CheckCube : MonoBehaviour {

	void  OnBecameVisible(){	
		Loader.instance.StartByCheck();
		Destroy(this.gameObject);		
	}

}
