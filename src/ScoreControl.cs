/*
 * Keeps a running score and updates its text at most once per 0.1 s. AddScore schedules
 * SetScoreText only while isCanSet is true, and isCanSet stays false until Init first writes the
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreControl : MonoBehaviour {
    public Text scoreText;

    private int score;
    private bool isCanSet;

    // Use this for initialization
    void Awake()
    {
        score = 0;
        isCanSet = false;
    }

    public void Init()
    {
        score = 0;
        SetScoreText();
    }


    public void AddScore(int addscore)
    {
        score += addscore;
        if(isCanSet)
        {
            isCanSet = false;
            Invoke("SetScoreText", 0.1f);
        }
    }

    public int GetScore()
    {
        return score;
    }

    private void SetScoreText()
    {
        isCanSet = true;
        scoreText.text = score.ToString();
    }
}
