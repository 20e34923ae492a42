using UnityEngine;
using UnityEngine.UI;

public class HighScore : MonoBehaviour
{
    public Text highScoreText;
    // Use this for initialization
    void Start()
    {
        Debug.Log("Start");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        Debug.Log("OnEnabl");
        // Refreshed on every enable, so the panel shows the latest saved high score.
        highScoreText.text = GamePlayer.instance.GetHighScore().ToString();
    }
}
