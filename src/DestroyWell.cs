/*
 * Acts as a trigger zone. Balls report a loss to GameControl and are destroyed, and ball colliders
 * are ignored. Drops are sent back upward and made collectable, and anything else is destroyed.
 */
using UnityEngine;

public class DestroyWell : MonoBehaviour {
	public GameObject teaching;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other) {

		if (other.tag == "Ball") {
			GameControl.instance.LessBall ();
		} else if (other.tag == "BallCollider") {
			return;
		} else if (other.tag == "Drop") {
			other.GetComponent<Rigidbody2D>().velocity = new Vector2 (0,20);
			other.GetComponent<dropthing> ().SetCanGet ();
			return;
		}
		Destroy (other.gameObject);
	}
}
