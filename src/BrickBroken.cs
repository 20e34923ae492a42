/*
 * One shard of a broken brick, hidden and still until StartBroken throws it with a random velocity
 * and then shrinks it by a tenth every 0.1 s.
 */
using UnityEngine;

public class BrickBroken : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				transform.localScale=Vector3.zero;
				GetComponent<Rigidbody2D> ().gravityScale = 0;
				gameObject.SetActive (false);
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void SetSprite (Sprite sprite)
		{//  設定碎塊的圖片與父物件一樣從該轉換
				gameObject.GetComponent<SpriteRenderer> ().sprite = sprite;
		}

		public void StartBroken ()
		{//  碎塊裂開固定時間後消失
				gameObject.SetActive (true);
				GetComponent<Rigidbody2D> ().gravityScale = 3;
				// The int Range excludes its max, so x is -5 to 4 and y is -5 to 9.
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (Random.Range (-5, 5), Random.Range (-5, 10));
				transform.localScale = Vector3.one * 0.5f;

				Invoke ("Disappear",0.1f);

		}

		public void Disappear ()
		{
				transform.localScale = transform.localScale * 0.9f;
				// Reschedules itself with no end, so the shard stops only when it is destroyed.
				Invoke ("Disappear", 0.1f);

		}
}
