/*
 * A loading screen that animates a sprite and shows a climbing percentage before loading the
 * requested scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class LoaderLoadingPanel : MonoBehaviour {

	public Text percentText;
	public Image AngelSprite;

	const float TimeBetween = 0.55f;
	
	int  position = 0;
	float counter = 0 ;

	public void LoadingScene(int level){
		gameObject.SetActive (true);
		StartCoroutine (StartLoading(level));
	}	
	
	public void Update() {
		counter += Time.deltaTime;
		if(counter >= TimeBetween) {
			counter -= TimeBetween;
			
			position ++;
			position = position % 11;
			
			// The sprite steps through 11 spots, one every 0.55 seconds. x runs from -150 to 150
			// in steps of 30 and y alternates, so position 3 gives x -60 and y -216.
			AngelSprite.transform.localPosition = new Vector3(-150 + 30 * position,position%2 == 0 ? -187.5f: -216, AngelSprite.transform.localPosition.z) ;
		}
	}
	
	IEnumerator StartLoading(int level) 
	{
		// Counts down by 0.5 to 1 per step, so the shown percentage climbs from about 1 to 99
		// before the scene loads.
		float fakePercent = 99;

		while(fakePercent > 0)
		{ 
			fakePercent -= Random.Range(0.5f,1.0f);

			int loadPercent = System.Convert.ToInt32( Mathf.Max(fakePercent,0) );
			percentText.text = (99-loadPercent).ToString()+"%";

			yield return new WaitForSeconds(Random.Range(0.01f,0.01f));
		}

		Application.LoadLevel(level);
	}
}
