/*
 * Runs one breakable brick. Its type and hit points are rolled from the level, and each ball hit
 * lowers the hit points and swaps the sprite. At zero the brick scores through GameControl, may
 * spawn a drop, tells its parent LineBrick and destroys itself. SetColor is the one place that
 * both picks the sprite and, at zero hit points, removes the brick.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
		public GameObject drop;
		public GameObject broken;
		[SerializeField]
		private BrickType brickType;
		public Sprite[]	spriteBrick;
		public Sprite[] spriteNormal;
		public Sprite[] spriteWood;
		public Sprite[] spriteRock;
		public Sprite[] spriteDiamon;
		public Sprite[] spriteSteel;

		private Animator brickAnimator;
		private int indexPosition;
		private SpriteRenderer spriteRenderer;
		private int HP = 2;
		private LineBrick LineBrickScript;

		/// <summary>
		/// Enum order matters: a rolled HP of n becomes the type at position n - 1.
		/// </summary>
		enum BrickType
		{
				normal,
				wood,
				rock,
				diamon,
				steel,
				gold,
				end
		}

		void Awake ()
		{
				brickAnimator = GetComponent<Animator> ();
				spriteRenderer = GetComponent<SpriteRenderer> ();
		}

		void Start ()
		{
				LineBrickScript = transform.parent.GetComponent<LineBrick> ();
		}

		void OnCollisionEnter2D (Collision2D other)
		{
				// A ball collision costs one hit point, while a trigger from BallCollider kills
				// the brick outright.
				if (other.gameObject.tag == "Ball") {
						other.gameObject.GetComponent<ball> ().ExplosionByVelocity ();
						Hurt ();
				}
		}

		void OnTriggerEnter2D (Collider2D other)
		{
				if (other.gameObject.tag == "BallCollider") {
						toDead ();
				}
		}

		public void randomBrick (bool isRandom)
		{
				int len = 2;
				if (GameControl.instance != null) {
						// The roll width grows with level and stops at 6: level 4 gives 3 and
						// level 10 or higher gives 6; without GameControl it stays 2.
						len = Mathf.Min (GameControl.instance.GetNewLevel () / 2 + 1, 6);
				} else {
						Debug.Log ("test");
				}
				if (isRandom) {

						// One brick in five is gold with 1 HP; otherwise HP 1 is normal, 2 wood, 3
						// rock, and so on, with HP 6 landing on gold.
						if (Random.Range (0, 100) < 20) {
								brickType = BrickType.gold;
								HP = 1;
						} else {
								HP = Random.Range (1, len + 1);
								brickType = (BrickType)(HP - 1);

						}
				} else {
						// A non-random brick gets 0 HP, so the SetColor call below removes it at
						// once.
						HP = 0;
				}

				SetColor ();


		}

		public void toDead ()
		{
				GameControl.instance.inSideBrickDead++;
				HP = 0;
				GameControl.instance.addScore ();
				// Gold bricks always spawn a drop marked true, and other bricks spawn one marked
				// false about one time in five; only non-gold bricks pass their index and current
				// sprite to LineBrick. Drops spawn one unit nearer in z.
				if (brickType == BrickType.gold) {

						GameObject GO = Instantiate (drop, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1), transform.rotation)as GameObject;
						GO.GetComponent<dropthing> ().SetDropType (true);



				} else {
						if (Random.value > 0.8) {
								GameObject GO2 = Instantiate (drop, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1), transform.rotation)as GameObject;
								GO2.GetComponent<dropthing> ().SetDropType (false);
						}

						if (LineBrickScript != null) {
								LineBrickScript.BrickBroken (indexPosition, spriteRenderer.sprite);
						}
				}
				SetColor ();
		}

		public void Hurt ()
		{
				// The guard stops a brick already at zero from dying and scoring a second time.
				if (HP <= 0) {
						return;
				}
				HP--;
				if (HP == 0) {
						toDead ();
				} else {
						SetColor ();
				}
		}

		private void SetColor ()
		{
				if (HP == 0) {
						// Looked up again here because SetColor can run from randomBrick before
						// Start has assigned it.
						if (LineBrickScript == null) {
								LineBrickScript = transform.parent.GetComponent<LineBrick> ();
						}
						LineBrickScript.childBrickDestroy ();
						Destroy (gameObject);


				} else if (brickType == BrickType.normal) {
						spriteRenderer.sprite = spriteBrick [0];

				} else if (brickType == BrickType.wood) {
						// Sprites are indexed by HP - 1, so a wood brick at 2 HP shows
						// spriteWood[1] and after one hit spriteWood[0]; normal and gold ignore
						// HP.
						spriteRenderer.sprite = spriteWood [HP - 1];
				} else if (brickType == BrickType.rock) {
						spriteRenderer.sprite = spriteRock [HP - 1];
				} else if (brickType == BrickType.diamon) {
						spriteRenderer.sprite = spriteDiamon [HP - 1];
				} else if (brickType == BrickType.steel) {
						spriteRenderer.sprite = spriteSteel [HP - 1];
				} else if (brickType == BrickType.gold) {
						spriteRenderer.sprite = spriteBrick [1];
				}
		}

		public void AllBrickDrop ()
		{
				// Launches the brick upward at 10 with gravity 5 so it falls away, then destroys
				// it after 3 s.
				gameObject.AddComponent<Rigidbody2D> ();
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 10);
				GetComponent<Rigidbody2D> ().gravityScale = 5;
				LineBrickScript.childBrickDestroy ();
				Destroy (gameObject, 3f);

		}

		public void BrickShine (bool isShine)
		{//  磚塊在刷新時會亮一下
				brickAnimator.SetBool ("Shine", isShine);
		}

		public void setIndex (int index)
		{
				indexPosition = index;
		}
}
