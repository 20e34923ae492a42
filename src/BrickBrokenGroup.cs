/*
 * Passes one sprite to all shards of a brick, then starts them together and destroys the group,
 * shards included.
 */
using UnityEngine;

public class BrickBrokenGroup : MonoBehaviour
{
		public BrickBroken[]	brickBrokenList;

		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void SetSprite (Sprite sprite)
		{
				for (int i=0; i<brickBrokenList.Length; i++) {
						brickBrokenList [i].SetSprite(sprite);
				}
		}

		public void StartBroken ()
		{
				gameObject.SetActive(true);
				for (int i=0; i<brickBrokenList.Length; i++) {
						brickBrokenList [i].StartBroken();
				}
				// The int Range gives 9 to 12, so the delay is 0.9, 1.0, 1.1 or 1.2 s.
				Destroy(gameObject , Random.Range(9,13) * 0.1f);
		}
}
