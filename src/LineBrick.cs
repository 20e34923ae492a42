/*
 * Builds and controls one row of eight bricks, each paired with a broken-effect object at the same
 * spot. Start spawns them left to right, delta_X apart, and reports each brick to the parent
 * BrickControl, while childBrickDestroy reports removals, so the row must sit under an object that
 * carries BrickControl. The other methods apply effects to all bricks or to an index window,
 * skipping bricks that have been destroyed, which Unity's null comparison reports as null.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineBrick : MonoBehaviour {
	public Brick singleBrick;
	public GameObject testBrick;
	public float delta_X = 1.0f;
	public int brickNumber;
	public bool israndom;
	private List<Brick> brickList = new List<Brick> ();

	public GameObject broken;

	private List<BrickBrokenGroup> BrokenList = new List<BrickBrokenGroup>();

	// Use this for initialization
	void Start () {
		brickNumber = 0;
		Brick temp;
		float init_X = this.transform.position.x;
		float init_Y = this.transform.position.y;
		float init_Z = this.transform.position.z;

		for (int i = 0; i < 8; i++) {
			temp = Instantiate(singleBrick,new Vector3( init_X + delta_X * i, init_Y , init_Z) ,Quaternion.identity) as Brick;
			brickList.Add (temp);
			temp.transform.parent = this.transform;
			temp.GetComponent<Brick>().setIndex(i);
			
			brickNumber++;

			// Each AddBall here is balanced by one LessBall per childBrickDestroy call.
			this.transform.parent.GetComponent<BrickControl>().AddBall();

			GameObject b = Instantiate(broken,new Vector3( init_X + delta_X * i, init_Y , init_Z) ,Quaternion.identity) as GameObject;
			BrickBrokenGroup temp2 = b.GetComponent<BrickBrokenGroup>() ;
			b.transform.parent = this.transform;
			BrokenList.Add(temp2);
		}

		randomBrick(israndom);

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void BrickBroken(int index,Sprite sprite)
	{
		// The break effect plays only on random rows.
		if (israndom) {
			BrokenList[index].SetSprite(sprite);
			BrokenList[index].StartBroken();
		}
	}


	public void childBrickDestroy(){
		// The guard keeps the count from going below zero, so extra calls never reach
		// BrickControl.
		if (brickNumber <= 0) return;
		brickNumber--;
		this.transform.parent.GetComponent<BrickControl>().LessBall();
	}

	public int getBrickNumber(){
		return brickNumber;
	}
	
	public Vector3 getFirstBrick() {
		for (int i = 0; i < 8; i ++) {
			if(brickList[i] != null){
				return brickList[i].transform.position;
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Returns -1 once every brick is gone.
	/// </summary>
	public int GetFirstBrickIndex() {
		for (int i = 0; i < 8; i ++) {
			if(brickList[i] != null){
				return i;
			}
		}
		return -1;
	}


	public void randomBrick(bool random){
		foreach(Brick b in brickList){
			b.randomBrick(random);
		}
	}
	
	public void ExplosionAllBrick(){
		foreach (Brick brick in brickList) {
			if(brick != null)
				brick.toDead();
		}
	}

	/// <summary>
	/// Destroys the three bricks at n-1, n and n+1.
	/// </summary>
	public void Straight(int n){
		for (int i = n - 1; i < n + 2; i++) {
			if(brickList[i] != null)
				brickList [i].toDead ();
		}
	}

	public void AllHit(){
		for(int i = 0 ; i < 8 ; i ++){
			if(brickList[i] != null){
				brickList [i].Hurt ();
				brickList [i].BrickShine (false);
			}
		}
	}

	public void AllBrickDrop(){
		for(int i = 0 ; i < 8 ; i ++){
			if(brickList[i] != null){	
				brickList [i].AllBrickDrop ();
			}
		}
	}

	public void CatFeverShine(int n){
		// Shines the bricks at n-1 to n+1. The guard limits n to 1 through 6 for a full row of
		// eight.
		if (n < 1 || n+2 > brickList.Count) {
			Debug.LogError ("n:" + n + "||brickList:"+brickList.Count);
			return;
		}
		for (int i = n - 1; i < n + 2; i++) {
			if(brickList[i] != null)
				brickList [i].BrickShine (true);
		}
		
	}

	public void HookFeverShine(){
		for(int i = 0 ; i < 8 ; i ++){
			if(i < brickList.Count && brickList[i] != null){
				brickList [i].BrickShine (true);
			}
		}
	}

	public void CannonFeverShine(int index){
		// A five-brick window centred on index and clipped to 0..7: index 1 covers 0 to 3, and
		// index 7 covers 5 to 7.
		int startIndex = Mathf.Max (index - 2, 0);
		int endIndex = Mathf.Min (index+3,8);
		for (int i = startIndex; i < endIndex; i++) {
			if(brickList[i] != null){
				brickList [i].BrickShine (true);
			}
		}
		
	}
	public void CannonFeverBomb(int index){
		int startIndex = Mathf.Max (index - 2, 0);
		int endIndex = Mathf.Min (index+3,8);
		for (int i = startIndex; i < endIndex; i++) {
			if(brickList[i] != null){
				brickList [i].toDead ();
			}
		}
		
	}

	public Vector3 GetBrickPositionByIndex(int index){
		Vector3 pos = Vector3.zero;
		for (int i = 0; i < 8; i++) {
			if(brickList[i] != null){
				pos = brickList[i].transform.position;
				break;					
			}
		}
		return pos;
	}
	
}
