/*
 * Loops a flash on the image: over each cycle of time seconds, alpha falls from 1 to 0 while scale
 * grows from 1 to max. With max 1.5, the halfway point gives alpha 0.5 and scale 1.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonFlashEffect : MonoBehaviour {
	public Image a;
	public RectTransform rTrans;
	public float max;
	public float time;
	private float nTime;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		nTime += Time.deltaTime;
		float c = Mathf.Max (((time - nTime) / time),0);
		a.color = new Color (1f,1f,1f,c);
		rTrans.localScale =new Vector3 ((max-1)*(1f-c)+1f,(max-1)*(1f-c)+1f,rTrans.localScale.z);

		if (nTime >= time) {
			nTime = 0;
		}
	}
}
