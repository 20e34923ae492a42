using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using GooglePlayGames;

/// <summary>
/// This class is for using google play service store hig score and show leader board.
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
public class GameCenterControl : MonoBehaviour
{
    /// <summary>
    /// This is leader board ID.
    /// </summary>
    public static string scoreBoardID = "YOUR_LEADERBOARD_ID";

    /// <summary>
    /// The debug mode is open.
    /// </summary>
    private const bool debugMode = true;

    /// <summary>
    /// An instance of GameCenterControl.
    /// </summary>
    public static GameCenterControl instance;

    /// <summary>
    /// The high score of local user.
    /// </summary>
    public long localUserHighScore;

    /// <summary>
    /// The temporary score.
    /// </summary>
    private long tempScore;

    /// <summary>
    /// This only enable once when GameObject is crated.
    /// Google play service.
    /// </summary>
    public void Awake()
    {
        // The last GameCenterControl to wake replaces any earlier instance; there is no duplicate
        // check here.
        instance = this;
        this.localUserHighScore = 0;
        
        //To open leader board.
        PlayGamesPlatform.DebugLogEnabled = debugMode;
        // Activate makes Play Games the Social platform, so every Social call below goes through
        // it.
        PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// Log the specified text to the console.
    /// </summary>
    /// <param name="iMsg">The i MSG.</param>
    private void Log(string iMsg)
    {
        if (!debugMode)
        { return; }

        Debug.Log(iMsg);
    }

    /// <summary>
    /// Authenticates.
    /// </summary>
    public void Authenticate()
    {
        // Only loads the stored high score on success; nothing is reported.
        Social.localUser.Authenticate(AuthenticateResult);
    }

    /// <summary>
    /// Authenticates the result.
    /// And load the high score.
    /// </summary>
    /// <param name="iSuccess">if set to <c>true</c> [i success].</param>
    private void AuthenticateResult(bool iSuccess)
    {
        if (iSuccess)
        {
            Log("Authenticate Success");
            LoadScore(scoreBoardID);
        }
        else
        {
            Log("Authenticate Failed");
        }
    }

    /// <summary>
    /// Loads the score.When authenticate is success.
    /// </summary>
    /// <param name="iLeaderBoardName">Name of the i leader board.</param>
    private void LoadScore(string iLeaderBoardName)
    {
        Log("Start LoadScore");
        // The result arrives asynchronously in LoadScoreResult.
        Social.LoadScores(iLeaderBoardName, LoadScoreResult);
    }

    /// <summary>
    /// Loads the score result.
    /// </summary>
    /// <param name="iScores">The i scores.</param>
    private void LoadScoreResult(IScore[] iScores)
    {
        //Scores is a list , check scores list length
        if (iScores.Length <= 0)
        {
            Log("Scores Array Length is 0");
            return;
        }
        
        //Check local user status
        if (Social.localUser.authenticated)
        {
            //Search local user
            foreach (IScore score in iScores)
            {
                // Only the local user's entry is used; if it is absent, localUserHighScore keeps
                // its previous value, 0 after Awake.
                if (score.userID == Social.localUser.id)
                {
                    Log("Local user score found: " + score.value);
                    this.localUserHighScore = score.value;

                    return;
                }
            }
            Log("Local user score not found");
        }
        return;
    }

    /// <summary>
    /// Checks the update high score.
    /// </summary>
    /// <param name="iCurrentScore">The i current score.</param>
    public void CheckUpdateHighScore(long iCurrentScore)
    {
        //Check local user's authenticate status
        if (Social.localUser.authenticated)
        {
            Log("CurrentScore: " + iCurrentScore
                + "HighScore: " + this.localUserHighScore);

            //Compare with local user's high score and current gaming score
            if (iCurrentScore > localUserHighScore)
            {
                // Only scores above the cached leaderboard value are sent, so the cache must be
                // loaded first or every score beats 0.
                ReportScore(scoreBoardID, iCurrentScore);
            }
        }
        else
        {
            Log("User not athenticated");
            // The score is kept because the authenticate, load and compare steps finish in later
            // callbacks.
            this.tempScore = iCurrentScore;
            AuthenticateAndReportScore();
        }
    }

    /// <summary>
    /// Reports the score.
    /// </summary>
    /// <param name="iLeaderBoardName">Name of the i leader board.</param>
    /// <param name="iScore">The i score.</param>
    private void ReportScore(string iLeaderBoardName, long iScore)
    {
        Log("Try report new score");
        Social.ReportScore(iScore, iLeaderBoardName, ReportScoreResult);
    }

    /// <summary>
    /// Reports the score result.
    /// </summary>
    /// <param name="iSuccess">if set to <c>true</c> [i success].</param>
    private void ReportScoreResult(bool iSuccess)
    {
        if (iSuccess)
        {
            Log("Score Updated!!");
        }
        else
        {
            Log("Score Update Fail.");
        }
    }

    /// <summary>
    /// Authenticates the and report score.
    /// </summary>
    public void AuthenticateAndReportScore()
    {
        Log("Start Authenticate and Report Score");
        // Chain: authenticate, load the stored score, then compare and report tempScore.
        Social.localUser.Authenticate(AuthenticateAndReportScoreResult);
    }

    /// <summary>
    /// Authenticates the and report score result.And store in temp. 
    /// </summary>
    /// <param name="iSuccess">if set to <c>true</c> [i success].</param>
    private void AuthenticateAndReportScoreResult(bool iSuccess)
    {
        if (iSuccess)
        {
            Log("Authenticate successful");
            LoadScoreAndReportScore(scoreBoardID);
        }
        else
        {
            Log("Authenticate failed, cancel report score process");
        }
    }

    /// <summary>
    /// Loads the score and report score.Use temp to compare.
    /// </summary>
    /// <param name="iLeaderBoardName">Name of the i leader board.</param>
    private void LoadScoreAndReportScore(string iLeaderBoardName)
    {
        Log("Start Load High Score");
        Social.LoadScores(iLeaderBoardName, LoadScoreAndReportScoreResult);
    }

    /// <summary>
    /// Loads the score and report score result.
    /// And check local user status.
    /// </summary>
    /// <param name="iScores">The i scores.</param>
    private void LoadScoreAndReportScoreResult(IScore[] iScores)
    {
        //Scores is a list , check scores list length.
        if (iScores.Length <= 0)
        {
            Log("Scores array length is 0");
            // An empty board still leads to the compare step, so a first score can be posted.
            CheckUpdateHighScore(this.tempScore);
            return;
        }

        if (Social.localUser.authenticated)
        {
            foreach (IScore iScore in iScores)
            {
                if (iScore.userID == Social.localUser.id)
                {
                    Log("Local user high score found: " + iScore.value);
                    this.localUserHighScore = iScore.value;
                    break;
                }
            }
        }
        // Authentication has succeeded by this point, so this call takes the reporting branch
        // rather than starting another login.
        CheckUpdateHighScore(this.tempScore);
    }

    /// <summary>
    /// Shows the leader board.
    /// </summary>
    public void ShowLeaderBoard()
    {
        if (Social.localUser.authenticated)
        {
            Log("Start show leaderboard UI");
            Social.ShowLeaderboardUI();
        }
        else
        {
            Log("User not athenticated.");
            AuthenticateAndShowLeaderBoardUI();
        }
    }

    /// <summary>
    /// Authenticates the and show leader board UI.
    /// </summary>
    private void AuthenticateAndShowLeaderBoardUI()
    {
        Social.localUser.Authenticate(AuthenticateAndShowLeaderBoardUIResult);
    }

    /// <summary>
    /// Authenticates the and show leader board UI result.
    /// </summary>
    /// <param name="iSuccess">if set to <c>true</c> [i success].</param>
    private void AuthenticateAndShowLeaderBoardUIResult(bool iSuccess)
    {
        if (iSuccess)
        {
            Log("Authenticate Success.");
            LoadScore(scoreBoardID);
            // Re-enters ShowLeaderBoard, which now sees an authenticated user and opens the UI.
            ShowLeaderBoard();
        }
        else
        {
            Log("Authenticate Failed. Stop show leaderboard process.");
        }
    }   
}
