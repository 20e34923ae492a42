/*
 * Animates the result screen. Start reads the last game's score, time and gold from GamePlayer. It
 * then chains coroutines: count the score up, then the time, then show the gold, and finally show
 * the best score and the close button. Each counter moves by a fixed step per frame, so it ends
 * after about coroutineTimes frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NumberPanel : MonoBehaviour {
    public Text scoreText;
    public Text timeText;
	public Text bestScoreText;
	public Text goldText;
	public Image goldSprite;

    private int score;
    private int time;
	private int gold;
    private int tempScore;
    private int tempTime;
    private int coroutineTimes = 45;
    private int addScore;
    private int addTime;

    public GameObject closeButton;

	// Use this for initialization
	void Start () {
		score = GamePlayer.instance.playScore;
		time = GamePlayer.instance.playTime;
		gold = GamePlayer.instance.playGold;
		tempScore = 0;
		tempTime = 0;
		StartCoroutine(StartScore());
        // Step is value / 45 + 1, so it is never zero; e.g. a score of 1000 gives 23, which passes
        // 1000 after about 44 frames.
        addScore = score / coroutineTimes + 1;
        addTime = time / coroutineTimes + 1;
        
    }
	
	// Update is called once per frame
	void Update () {	
	}

	public void ShowCharacterPanel()
	{
        evravo.com.Framework.Patterns.Singleton<AudioManager>.Instance.PlayBGM("Menu Themes",true);

		MenuManager.instance.ShowCharacterPanel();
	}

    public void ShowItemPanel()
    {
        evravo.com.Framework.Patterns.Singleton<AudioManager>.Instance.PlayBGM("Menu Themes", true);
        MenuManager.instance.ShowItemPanel();
    }


    IEnumerator StartScore()
	{
		scoreText.enabled = true;
		while(tempScore < score)
		{
			scoreText.text = tempScore.ToString();
            tempScore += addScore;
			yield return null;
		}
		// The loop can overshoot, so the exact value is written last.
		scoreText.text = score.ToString();
		StartCoroutine(StartTime());
	}

	IEnumerator StartTime()
	{
		timeText.enabled = true;
		while(tempTime < time)
		{
			timeText.text ="Time:" + GetMinute(tempTime) +"'"+ GetSecond(tempTime);
            tempTime += addTime;
            yield return null;
		}
		timeText.text ="Time:" + GetMinute(time) +"'"+ GetSecond(time);
		StartCoroutine(SetGold());
	}

	IEnumerator SetGold()
	{
		goldText.text = gold.ToString ();
		goldText.enabled = true;
		goldSprite.enabled = true;

		yield return new WaitForSeconds (0.5f);
		SetBestScore ();

	}

	private void SetBestScore()
	{
        bestScoreText.text = "Best Score:" + GamePlayer.instance.GetHighScore();
        bestScoreText.enabled = true;
        // The score goes to GameCenterControl only when a game was played.
        if (GamePlayer.instance.playTime != 0) {
            GameCenterControl.instance.CheckUpdateHighScore (GamePlayer.instance.playScore);
        }
        closeButton.gameObject.SetActive(true);
	}
		
	/// <summary>
	/// Returns whole minutes (seconds / 60), capped at 99 and zero-padded; e.g. 125 gives "02".
	/// </summary>
	private string GetMinute(int nowTime)
	{
		string outTime = string.Empty;
        int inTime = nowTime / 60;
		inTime = Mathf.Min(inTime, 99);
		if(inTime < 10)
		{
		    outTime = '0'+ inTime.ToString();
		}
		else
		{
            outTime = inTime.ToString();
		}
        return outTime;
	}

	/// <summary>
	/// Seconds within the minute, zero-padded; e.g. 125 gives "05", so StartTime shows
	/// "Time:02'05".
	/// </summary>
	private string GetSecond(int nowTime)
	{
		string outTime = string.Empty;
        int inTime = nowTime % 60;
		if(inTime < 10)
		{
		    outTime = '0' + inTime.ToString();
		}
		else
		{
            outTime = inTime.ToString();
		}
        return outTime;
	}
}
