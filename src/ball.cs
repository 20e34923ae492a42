using UnityEngine;
using evravo.com.Framework.Patterns;

/// <summary>
/// The player's ball: hangs still until GameStart, bounces away from each tap, and counts combos.
/// </summary>
public class ball : MonoBehaviour {

	public float upSpeed = 30f;
	public float horizontalSpeed = 2f;
	public GameObject comboEffect;

	private Rigidbody2D body;
	private float gravity;
	private bool isStart;

	void Awake () {
		body = GetComponent<Rigidbody2D> ();
		body.gravityScale = 0;
		body.velocity = Vector2.zero;
		GetComponent<SpriteRenderer> ().sprite = CharacterDefine.Instance.characterBallSpriteList [(int)GamePlayer.instance.GetCharacterType ()];
	}

	void OnCollisionEnter2D (Collision2D other) {
		if (other.gameObject.tag == "Wall") {
			GameControl.instance.ComboReset ();
		}
	}

	/// <summary>
	/// Sets the gravity scale; held back until GameStart.
	/// </summary>
	public void SetGravity (float g) {
		gravity = g;
		if (isStart) {
			body.gravityScale = g;
		}
	}

	/// <summary>
	/// Lets the ball fall.
	/// </summary>
	public void GameStart () {
		isStart = true;
		body.gravityScale = gravity;
	}

	/// <summary>
	/// A tap at world x bounces the ball up and away from x.
	/// </summary>
	public void Rally (float x) {
		body.velocity = new Vector2 (horizontalSpeed * (transform.position.x - x), upSpeed);
		Singleton<AudioManager>.Instance.PlaySFX ("09025_SFX_Click", 1);
	}

	/// <summary>
	/// Sent by the brick it hit.
	/// </summary>
	public void ExplosionByVelocity () {
		GameControl.instance.AddCombo ();
		GameControl.instance.AddHit ();
		Singleton<AudioManager>.Instance.PlaySFX ("Combo Bricks", 1);
	}

	/// <summary>
	/// Shows the combo effect while there is a combo.
	/// </summary>
	public void SetComboEffect (int combo) {
		comboEffect.SetActive (combo > 0);
	}
}
