/*
 * Runs the scrolling brick field. It keeps 18 LineBrick rows stacked upward from this object. On a
 * timer it destroys the bottom row, reports that row's remaining bricks to GameControl, appends a
 * new random row on top and lays all rows out again. Update takes the step interval either from
 * the level speed or from the clear-bonus countdown, which LessBall starts when four or fewer
 * balls remain. Character and fever powers are forwarded to every row or to a window of rows, and
 * the shine methods highlight the same targets. A red warning object exists only while bricks
 * occupy the bottom three rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrickControl : MonoBehaviour {
	public LineBrick LineBrick;
	/// <summary>
	/// Vertical spacing between rows; row i sits at this object's y plus delta_Y * i, so with 2 the
	/// 18 rows span 34 units.
	/// </summary>
	public float delta_Y = 2f;

	/// <summary>
	/// Index 0 is the bottom row and the next one removed; the last index is the top row.
	/// </summary>
	private List<LineBrick> lineBrickList = new List<LineBrick>();
	private int LineBrickNumber = 18;

	private float checkTime;
	private float checkTimeTick;

	private int AllBall;

	/// <summary>
	/// Remaining fast steps of the current clear bonus; 8 starts one and 0 means normal pacing.
	/// </summary>
	private int ClearBonusCheckTimes;
	/// <summary>
	/// Counts clear bonuses started so far; the count is passed to GameControl when the bonus score
	/// is added.
	/// </summary>
	private int clearBonusTimes;

	private int CatFeverIndex = 1;
	private Vector2 cannonFeverIndex;

	private GameObject redWarning;

	private bool itemBomb;

	private bool checkBallPosition;

	// Use this for initialization
	private void Awake () {
		this.itemBomb = false;
		ClearBonusCheckTimes = 0;
		AllBall = 0;

		// Creates the warning object here, and Start destroys it once the rows exist. After that
		// it exists only while CheckRedWarning finds bricks low enough.
		SetRedWarning (true);
	}

	private void Start () {
		LineBrick temp;
		//創造出LineBrickNumber個Brick
		for (int i = 0; i < LineBrickNumber; i++) {
			temp = (Instantiate (LineBrick, Vector3.zero, Quaternion.identity)) as LineBrick;
			temp.transform.parent = transform;
			lineBrickList.Add (temp);
			// The first 10 rows are built non-random; every later row, including each row added by
			// downLine, is random.
			if (i < 10)
				temp.israndom = false;
			else
				temp.israndom = true;
		}

		setLineBrickPosition ();

		// Normal step interval of 7 seconds until SetLevelUp shortens it.
		checkTimeTick = 7;

		SetRedWarning (false);
	}
	// Update is called once per frame
	private void Update () {
		if (GameControl.instance.gameOver) {
			return;
		}
		if (!GameControl.instance.IsGameStart()) {
			return;
		}

		float checkTimeRate;

		//一次性消除step
		if (ClearBonusCheckTimes == 8) {
			checkTimeRate = 2f;
			this.checkBallPosition = true;
		} else if (ClearBonusCheckTimes > 0) {
			checkTimeRate = 0.05f;
		} else {
			checkTimeRate = checkTimeTick;
		}

		// While a bonus waits for ball positions, the whole update is skipped, including the timer
		// check.
		if (checkBallPosition && !GameControl.instance.CheckBallPosition ()) {
			return;
		}

		if (Time.time - checkTime > checkTimeRate) {
			if (ClearBonusCheckTimes > 0) {
				this.checkBallPosition = false;
				ClearBonusCheckTimes--;
			}
			downLine ();
			checkTime = Time.time;
		}
	}

	private void downLine() {
		//通知GameControl目前備檢查行裡面有幾個方塊
		int temp = lineBrickList [0].getBrickNumber ();
		// Bricks still in the bottom row as it leaves are reported to GameControl; an empty row
		// reports nothing.
		if (temp != 0) {
			GameControl.instance.BrickIsOverLine (temp);
		}
		//刪除最底行方塊
		Destroy (lineBrickList [0].gameObject);
		lineBrickList.RemoveAt (0);
		//最上面創造一行
		LineBrick temp2;
		temp2 = (Instantiate (LineBrick, Vector3.zero, Quaternion.identity)) as LineBrick;
		temp2.transform.parent = transform;
		lineBrickList.Add (temp2);
		temp2.israndom = true;

		// The layout pass moves every remaining row down one delta_Y, because each row's index
		// dropped by one.
		setLineBrickPosition ();

		CheckRedWarning ();
	}

	private void CheckRedWarning() {
		// Only the three lowest rows count. The first bomb-item use clears them instead of
		// warning; after that itemBomb stays true, so later hits just show the warning.
		for (int i = 0; i < 3; i++) {
			if (lineBrickList [i].getBrickNumber () > 0) {
				//item bomb
				if ((GamePlayer.instance.itemUse & GameDefine.UseItemStatus.BOMB) != 0 && !this.itemBomb) {
					this.itemBomb = true;
					GameControl.instance.UseItemBomb ();
					return;
				} else {
					SetRedWarning (true);
					return;
				}
			}
		}
		SetRedWarning (false);

	}
		
	//設定方塊位置
	private void setLineBrickPosition() {
		float x = transform.position.x;
		float y = transform.position.y;
		float z = transform.position.z;
		//設定Child的位置
		for (int i = 0; i < LineBrickNumber; i++) {
			lineBrickList [i].transform.position = new Vector3 (x, y + delta_Y * i, z);
		}
	}



	//升級
	public void SetLevelUp(int level) {
		// Level 0 gives 7 seconds and level 3 gives 4; level 6 and above is floored at 1.
		checkTimeTick = Mathf.Max (7 - level, 1);
	}

	public void ExplosionAllBrick () {
		for (int i = 0; i < LineBrickNumber; i++) {
			lineBrickList [i].ExplosionAllBrick ();
		}
		GameControl.instance.SetTimeScale (1f, false);
	}

	public void AddBall() {
		AllBall++;
	}

	public void LessBall() {
		AllBall--;

		// ClearBonus ignores this call while a bonus is still counting down.
		if (AllBall <= 4 && GameControl.instance.IsGameStart() && !GameControl.instance.gameOver) {
			this.ClearBonus ();
		}
	}

	private void ClearBonus () {
		if (ClearBonusCheckTimes == 0) {
			ClearBonusCheckTimes = 8;
			clearBonusTimes++;
			checkTime = Time.time;
			// Invoke looks the method up by name, so renaming addScoreByClearBonus breaks the
			// delayed score.
			Invoke ("addScoreByClearBonus", 0.5f);
		}
	}

	//清除Bonus時加分
	private void addScoreByClearBonus() {
		GameControl.instance.addScoreByClearBonus (clearBonusTimes);
		GameControl.instance.SetTimeScale(0f, false);
	}

	//cannon特殊
	public void BombByFever() {
		if (this.cannonFeverIndex.x >= 0 && this.cannonFeverIndex.y >= 0) {
			// Affects five rows centred on the stored row, clamped to the list: row 0 gives rows 0
			// to 2, and row 17 gives rows 15 to 17. It uses the index from the last
			// GetCannonFeverIndex call.
			int start = (Mathf.Max ((int)this.cannonFeverIndex.y - 2, 0));
			int end = (Mathf.Min ((int)this.cannonFeverIndex.y + 3, this.LineBrickNumber));
			for (int i = start; i < end; i++) {
				this.lineBrickList[i].CannonFeverBomb ( (int)this.cannonFeverIndex.x);
			}
		}
	}

	public Vector2 GetCannonFeverIndex() {
		// The lowest row holding any brick wins; with an empty field the index stays (0,0).
		cannonFeverIndex = Vector2.zero;
		for (int i = 0; i < LineBrickNumber; i++) {
			if (lineBrickList [i].getBrickNumber () > 0) {
				cannonFeverIndex.x = lineBrickList [i].GetFirstBrickIndex ();
				cannonFeverIndex.y = i;
				break;
			}
		}

		CannonFeverShine ();

		return cannonFeverIndex;
	}



	//catFever
	public float GetCatFeverPosition() {
		// Random.Range with int bounds excludes 7, so the column is 1 to 6; column 3 returns x +
		// 18. Straight reuses this column.
		CatFeverIndex = Random.Range (1, 7);

		CatFeverShine ();

		//.1 .2 .3 .4 .5 .6
		return (transform.position.x + 6 * CatFeverIndex);
	}

	public void Straight() {
		for (int i = 0; i < LineBrickNumber; i++) {
			lineBrickList [i].Straight (this.CatFeverIndex);
		}
	}


	//hook
	public void AllHit() {
		for (int i = 0; i < LineBrickNumber; i++) {
			lineBrickList [i].AllHit ();
		}
	}
	public IEnumerator AllBrickDrop() {
		int i = 0;
		while (i < LineBrickNumber) {
			// Rows drop one every 0.05 seconds from the bottom, about 0.9 seconds for all 18.
			// Unlike ClearBonus, this neither resets checkTime nor schedules a score.
			yield return new WaitForSeconds (0.05f);
			lineBrickList [i].AllBrickDrop ();
			i++;
		}
		// After every row drops, eight clear-bonus steps run as with ClearBonus.
		ClearBonusCheckTimes = 8;
	}

	//shine
	private void CatFeverShine() {
		for (int i = 0; i < LineBrickNumber; i++) {
			lineBrickList [i].CatFeverShine (this.CatFeverIndex);
		}
	}
	public void HookFeverShine() {
		for (int i = 0; i < LineBrickNumber; i++) {
			lineBrickList [i].HookFeverShine ();
		}
	}
	public void CannonFeverShine() {
		if (this.cannonFeverIndex.x >= 0 && this.cannonFeverIndex.y >= 0) {
			int start = (Mathf.Max ((int)this.cannonFeverIndex.y - 2, 0));
			int end = (Mathf.Min ((int)this.cannonFeverIndex.y + 3, this.LineBrickNumber));
			for (int i = start; i < end; i++) {
				this.lineBrickList[i].CannonFeverShine ( (int)this.cannonFeverIndex.x);
			}
		}
	}

	//peterpan
	public Vector3 GetBrickPositionByIndex(Vector2 index) {
		Vector3 position = Vector3.zero;

		// Returns Vector3.zero when index.y matches no row from 0 to 17.
		for (int i = 0; i < LineBrickNumber; i++) {
			if (i == index.y) {
				position = lineBrickList [i].GetBrickPositionByIndex ((int)index.x);
				break;
			}
		}

		return position;
	}

	//tinker
	public void AllDead() {
		// Explodes the rows like ExplosionAllBrick but leaves the time scale unchanged.
		for (int i = 0; i < LineBrickNumber; i++) {
			lineBrickList [i].ExplosionAllBrick ();
		}
	}

	private void SetRedWarning(bool Active) {
		if (Active) {
			if (redWarning == null) {
				// Loaded from Resources when first needed. After Destroy, Unity's equality check
				// reports null, so the next warning instantiates it again.
				redWarning = (Instantiate (Resources.Load ("prefabe/Game/RedWarning")) as GameObject);
			}
			redWarning.SetActive (true);
		} else {
			if (redWarning != null) {
				Destroy (this.redWarning);
			}
		}
	}

}
