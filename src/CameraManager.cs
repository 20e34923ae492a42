/*
 * Forces the attached camera to a 720 by 1280 portrait aspect, whatever the screen shape.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	private float cameraWidth = 720;
	private float cameraHeight = 1280;

	private void Awake () {
		//camera
		GetComponent<Camera>().aspect = cameraWidth/cameraHeight;
	}
}
