using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using evravo.com.Framework.Patterns;

/// <summary>
/// This is the most important class in the game. Control all actions when game is running.
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
public class GameControl : MonoBehaviour
{
    /// <summary>
    /// An instance of Time Control.
    /// </summary>
    public TimeControl timeControl;

    /// <summary>
    /// An instance of Score Control.
    /// </summary>
    public ScoreControl scoreControl;

    /// <summary>
    /// An instance of Fever Control.
    /// </summary>
    public FeverControl feverControl;

    /// <summary>
    /// The set level panel.
    /// </summary>
    public RectTransform setLevelPanel;

    /// <summary>
    /// The setting button.
    /// </summary>
    public Button Setting;

    /// <summary>
    /// The pause button.
    /// </summary>
    public Button pauseButton;

    /// <summary>
    /// The gold for display.
    /// </summary>
    public int gold;

    /// <summary>
    /// The gold text.
    /// </summary>
    public Text goldText;

    /// <summary>
    /// The mouse click game object.
    /// </summary>
    public GameObject mouseClickPrefabe;

    /// <summary>
    /// An instance of Loading Panel.
    /// </summary>
    public LoadingPanel loadingPanel;

    /// <summary>
    /// The advertise panel.
    /// </summary>
    public GameObject advertisePanel;

    /// <summary>
    /// The teaching panel.
    /// </summary>
    public GameObject teachingPanel;

    /// <summary>
    /// An instance of ball.
    /// </summary>
    public ball ball;

    /// <summary>
    /// The combo number.
    /// </summary>
    public NumberSprite comboNumber;

    /// <summary>
    /// The combo game object.
    /// </summary>
    public GameObject ComboGB;

    /// <summary>
    /// The negative brick.
    /// </summary>
    public int negativeBrick;

    /// <summary>
    /// The negative ball.
    /// </summary>
    public int negativeBall;

    /// <summary>
    /// The level up panel.
    /// </summary>
    public GameObject levelUpPanel;

    /// <summary>
    /// The clear bouns.
    /// </summary>
    public GameObject clearBouns;

    /// <summary>
    /// The hit bricks.
    /// </summary>
    private int onHit;

    /// <summary>
    /// The combo bricks.
    /// </summary>
    private int combo;

    /// <summary>
    /// The game level.
    /// </summary>
    private int level = 1;

    /// <summary>
    /// An instance of BrickControl.
    /// </summary>
    private BrickControl brickControl;

    /// <summary>
    /// The player life.
    /// </summary>
    private int playerLife = 1;

    /// <summary>
    /// If game isStart.
    /// </summary>
    private bool gameStart;

    /// <summary>
    /// If game isPause.
    /// </summary>
    private bool isPause;

    /// <summary>
    /// The tempball.
    /// </summary>
    private ball tempball;

    /// <summary>
    /// If is watch Ad at this time.
    /// </summary>
    private bool watchADNew;

    /// <summary>
    /// The AD image.
    /// </summary>
    private Texture2D ADImage;

    /// <summary>
    /// An instance of Bulldozer.
    /// </summary>
    public Bulldozer bulldozer;

    /// <summary>
    /// The dorp thing.
    /// </summary>
    public GameObject dropGO;

	/// <summary>
	/// Gets or sets the continue times.
	/// </summary>
	/// <value>The continue times.</value>
	public int continueTimes { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="GameControl"/> is gameOver.
	/// </summary>
	/// <value><c>true</c> if game over; otherwise, <c>false</c>.</value>
	public bool gameOver { get; set; }

	/// <summary>
	/// Gets or sets the teaching level.
	/// </summary>
	/// <value>The teaching level.</value>
	public int teachingLevel { get; set; }

	/// <summary>
	/// Gets or sets the teaching drop.
	/// </summary>
	/// <value>The teaching drop.</value>
	public int teachingDrop { get; set; }

	/// <summary>
	/// Gets or sets the in side brick dead.
	/// </summary>
	/// <value>The in side brick dead.</value>
	public int inSideBrickDead{ get; set;}

	/// <summary>
	/// An instance of GameControl.
	/// </summary>
	public static GameControl instance = null;

    /// <summary>
    /// Initial all variables before game loop is beginning.
    /// </summary>
    private void Awake()
    {
        //Intial singleton instance.
        if (instance == null)
        {
            // Later duplicates destroy their object, but the rest of Awake and FirstInit still run
            // for them in this frame.
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        //Set all variables in zero.
        gameOver = false;
        inSideBrickDead = 0;
        gold = 0;
        continueTimes = 0;
        watchADNew = false;

        //To set before game.
        FirstInit();
    }

    /// <summary>
    /// To init no play game time's method.
    /// To enable the method is apply whether new bricks or old bricks.
    /// </summary>
    private void FirstInit()
    {
        //Get clear bouns.
        GameObject dropThingGO = (GameObject)Instantiate(this.dropGO);
        // A throwaway drop object is created only so SetDropType(false) runs its setup, and is
        // destroyed right after.
        dropThingGO.GetComponent<dropthing>().SetDropType(false);
        Destroy(dropThingGO);
    }

    /// <summary>
    /// Start this instance.
    /// Instantiate ball and other game objects.
    /// </summary>
    private void Start()
    {
        //Initial ball.
        this.InitBall();

        //Initial scoreControl.
        scoreControl.Init();

        //Initial brickControl.
        brickControl = GameObject.Find("BrickControl").GetComponent<BrickControl>();

        //Set left corner initial text.
        SetComboText();
        SetGoldText();

        // load ad image
        StartCoroutine(ADManager.loadImgFromUrl((Texture2D value) =>
        {
            // Stays null until the download finishes; WatchAdcertis uses null to fall back to a
            // real ad.
            this.ADImage = value;
        }));
    }

    /// <summary>
    /// The way to initial ball.
    /// </summary>
    private void InitBall()
    {
        // Spawned at y -5 with gravity 0 so the ball hangs still until the first tap starts the
        // game.
        tempball = (ball)Instantiate(ball, new Vector3(0, -5, -2), Quaternion.identity);

        //Ball stays still before game start.
        tempball.SetGravity(0);

        //Play teaching animate.
        this.teachingPanel.SetActive(true);
        Teaching teaching = this.teachingPanel.GetComponent<Teaching>();
        // The teaching finger is drawn 8 world units below the ball, converted to screen space for
        // the UI.
        teaching.SetFingerPosition(Camera.main.WorldToScreenPoint(new Vector3(tempball.transform.position.x, tempball.transform.position.y - 8, 0)));
        teaching.SetTeachingText(-1);
    }

    /// <summary>
    /// Function to be invoked when player click something.
    /// </summary>
    public void OnBallReflex()
    {
        //To judge game over or not.  
        if (gameOver)
        {
            // Taps are ignored once the game is over, until PlayAgain clears the flag.
            return;
        }

        //Try game start.
        this.GameStart();

        //Get mouse click position.
        Vector3 mouseClickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        //Instantiate the prefab of click effect.
        Instantiate(mouseClickPrefabe, new Vector3(mouseClickPosition.x,
            mouseClickPosition.y, -2), Quaternion.identity);
        // Only the x of the tap is passed on; the ball uses it to decide its bounce.
        this.ReflexBall(mouseClickPosition.x);
    }

    /// <summary>
    /// Sets the level up text.
    /// </summary>
    /// <param name="newLevel">The new level.</param>
    public void SetLevelUp(int newLevel)
    {
        //Set level to new.
        this.level = newLevel;

        //Set to brick.
        this.brickControl.SetLevelUp(level);

        // Level 1 plays the game-start animation; any other level plays the level-up one.
        if (this.level == 1)
        {
            levelUpPanel.gameObject.GetComponent<Animator>().SetTrigger("GameStart");
        }
        else
        {
            levelUpPanel.gameObject.GetComponent<Animator>().SetTrigger("IsLevelUp");
        }

        //Switch check.
        this.SetBallGravityByLevel();
        // Both depend on the level field set above, so it must be assigned before these calls.
        this.SetMaxFeverByLevel();
    }

    /// <summary>
    /// Games the start.
    /// And start game time.
    /// </summary>
    public void GameStart()
    {
        // Guarded so later taps do not restart the timer; PlayAgain clears the flag for a
        // continue.
        if (!gameStart)
        {
            timeControl.StartGame();
            gameStart = true;

            //Ball start.
            tempball.GameStart();
            // Applies the level gravity; at level 1 this is 0.5 + 1 * 0.5 = 1.
            SetBallGravityByLevel();
        }
    }

    /// <summary>
    /// To reduce less ball.
    /// </summary>
    public void LessBall()
    {
        // A lost ball costs negativeBall life and also breaks the combo.
        this.CutPlayerLife(this.negativeBall);
        ComboReset();
    }

    /// <summary>
    /// To add score when get clear bonus.
    /// </summary>
    /// <param name="clearBonus">The clear bonus count.</param>
    public void addScoreByClearBonus(int clearBonus)
    {
        // Each clear bonus unit is worth 10000 points, e.g. 3 gives 30000.
        scoreControl.AddScore(clearBonus * 10000);
        this.clearBouns.GetComponentInChildren<Text>().text = (clearBonus * 10000).ToString();
        this.clearBouns.gameObject.GetComponent<Animator>().SetTrigger("IsClearBouns");
    }

    /// <summary>
    /// Add score via score control.
    /// </summary>
    public void addScore()
    {
        // Each hit scores 10 plus the current combo, e.g. combo 5 gives 15.
        scoreControl.AddScore(10 + combo);
    }

    /// <summary>
    /// Adds the score by drop thing.
    /// </summary>
    public void addScoreByDropThing()
    {
        scoreControl.AddScore(500);
    }

    /// <summary>
    /// Adds the gold by drop thing.
    /// </summary>
    public void AddGoldByDropThing()
    {
        this.gold += 10;
        SetGoldText();
    }

    /// <summary>
    /// Reload scene.
    /// To restart game.
    /// </summary>
    public void ReloadScene()
    {
        // The local high score is saved only when beaten, before the round values are copied to
        // GamePlayer.
        if (scoreControl.GetScore() > GamePlayer.instance.GetHighScore())
        {
            GamePlayer.instance.SaveHighScore(scoreControl.GetScore());
        }

        GamePlayer.instance.playScore = scoreControl.GetScore();
        GamePlayer.instance.playTime = timeControl.GetPlayTime();
        GamePlayer.instance.playGold = gold;
        GamePlayer.instance.itemUse = 0;
        // The gold earned in the round is credited to the store balance once, here, at the end of
        // the game.
        GamePlayer.instance.AddGold(gold);

        // Analytics for gold and finished games are only sent on iPhone.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (gold > 0)
            {
                TDGAVirtualCurrency.OnReward(gold, "Drop Item in Game");
            }

            Dictionary<string, object> finishGame = new Dictionary<string, object>();
            finishGame.Add("Time", timeControl.GetPlayTime());
            finishGame.Add("Continue", continueTimes);
            TalkingDataGA.OnEvent("Finish Game", finishGame);
        }

        // Scene index 1 is loaded next.
        loadingPanel.StartLoadingScene(1);
    }

    /// <summary>
    /// Adds the Hit.
    /// Fever will be added when a ball hit on the brick.
    /// </summary>
    public void AddHit()
    {
        // The current combo sets the fever gain, which FeverControl caps at 10 per hit.
        feverControl.AddHit(combo);
    }

    /// <summary>
    /// To end all fever effect.
    /// </summary>
    public void EndFeverTime()
    {
        feverControl.EndFeverTime();
    }

    /// <summary>
    /// To change max value to fever.
    /// </summary>
    private void SetMaxFeverByLevel()
    {
        feverControl.SetMaxCollectFeverValueByLevel(level);
    }

    /// <summary>
    /// Sets the time scale.
    /// Used to pause the game.
    /// </summary>
    /// <param name="scale">The scale.</param>
    /// <param name="pauseType">if set to <c>true</c> [pause type].</param>
    public void SetTimeScale(float scale, bool pauseType = false)
    {
          //pause game 
          if (pauseType)
          {
              // A pause call always applies its scale.
              Time.timeScale = scale;
              return;
          }

          //rest game
          if (!isPause)
          {
              // Other callers, such as settings or level-up, are ignored while the player has
              // paused, so they cannot unpause the game.
              Time.timeScale = scale;
              return;
          }
    }

    /// <summary>
    /// Game to be paused when clear bonus.
    /// Brick to be explosion.
    /// </summary>
    public void EndClearBonus()
    {
        this.SetTimeScale(1);
        this.brickControl.ExplosionAllBrick();
    }
    /// <summary>
    /// Gets the new level in int.
    /// </summary>
    /// <returns></returns>
    public int GetNewLevel()
    {
        return level;
    }

    /// <summary>
    /// To get combo when ball hit brick.
    /// </summary>
    public void AddCombo()
    {
        //Counter add one and set the text to screen.
        combo += 1;
        SetComboText();
    }

    /// <summary>
    /// To initial combo when ball hit on wall.
    /// </summary>
    public void ComboReset()
    {
        //Counter setting to zero and set the text to screen.
        combo = 0;
        SetComboText();
    }

    /// <summary>
    /// Set combo text to left corner.
    /// </summary>
    public void SetComboText()
    {
        comboNumber.SetNumber(combo);
        if(combo > 0)
        {
            this.ComboGB.SetActive(true);
            this.ComboGB.GetComponent<Animator>().SetTrigger("AddCombo");
        }
        else
        {
            this.ComboGB.SetActive(false);
        }
        tempball.SetComboEffect(combo);
    }

    /// <summary>
    /// Sets the gold text to left corner.
    /// </summary>
    public void SetGoldText()
    {
        this.goldText.text = this.gold.ToString();
    }

    /// <summary>
    /// To bounce the ball away from the tap.
    /// </summary>
    /// <param name="position_X">The position x.</param>
    public void ReflexBall(float position_X)
    {
        tempball.Rally(position_X);
    }

    /// <summary>
    /// Gets the combo value in int.
    /// </summary>
    /// <returns></returns>
    public int getComboValue()
    {
        return this.combo;
    }

    /// <summary>
    /// Games over.
    /// </summary>
    private void GameOver()
    {
		if (this.gameOver) 
		{
			return;
		}

        // load defeat sound
        Singleton<AudioManager>.Instance.PlayBGM("Lose Themes", false);

        this.gameOver = true;
        // The flag is set before the drop, so a second life loss during the fall does not run this
        // again.
        StartCoroutine(brickControl.AllBrickDrop());
        timeControl.EndGame();
        // After a 3 second delay, the first loss offers a continue and the second reloads the
        // scene.
        Invoke("ExitGame", 3f);
    }

    /// <summary>
    /// Continue game to watch ad.
    /// </summary>
    public void WatchAdcertis()
    {
        if (this.ADImage != null)
        {
            watchADNew = true;
            GameObject[] tagGos = GameObject.FindGameObjectsWithTag("AD");
            // Assumes at least one object tagged "AD" exists, or indexing the empty array throws.
            tagGos[0].GetComponent<ADManager>().showFakeAD(this.ADImage);
        }
        else
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                // In the editor no ad can be shown, so the game continues at once.
                watchADNew = true;
                Continueplay();
                return;
            }

            Singleton<AudioManager>.Instance.PauseBGM();

            watchADNew = true;
            Debug.LogError("WatchAdcertis");
            // Continueplay only resumes the game if watchADNew was set before this ad.
            ADManager.showRewardedVideoOrInte();
        }
    }

    /// <summary>
    /// To again while game is over.
    /// </summary>
    public void PlayAgain()
    {
        gameStart = false;

        // A fresh ball is spawned, and the earlier one is not removed here.
        InitBall();

        //Switch advertisePanel.
        advertisePanel.GetComponent<Animator>().SetBool("IsOpen", false);
        gameOver = false;
        timeControl.ReStart();

        //Reset Player Life
        playerLife = 1;
    }

    /// <summary>
    /// To exit game while game is over.
    /// </summary>
    private void ExitGame()
    {
        // continueTimes is set to 1 only by Continueplay, so each run allows at most one ad
        // continue.
        if (this.continueTimes == 0)
        {
            advertisePanel.GetComponent<Animator>().SetBool("IsOpen", true);
        }
        else
        {
            this.ReloadScene();
        }
    }

    /// <summary>
    /// Bricks the is over line.
    /// </summary>
    /// <param name="number">The number.</param>
    public void BrickIsOverLine(int number)
    {
        // Each brick past the line costs negativeBrick life.
        this.CutPlayerLife(number * this.negativeBrick);
    }

    /// <summary>
    /// Set player life to reduce.
    /// </summary>
    /// <param name="hurt">The hurt.</param>
    private void CutPlayerLife(int hurt)
    {
        playerLife -= hurt;
        // Clamped so a large hit lands exactly on 0 and game over still fires.
        playerLife = Mathf.Max(playerLife, 0);

        if (playerLife == 0)
        {
            this.GameOver();
        }
    }

    /// <summary>
    /// Determines whether [is game start].
    /// </summary>
    /// <returns></returns>
    public bool IsGameStart()
    {
        return this.gameStart;
    }

    /// <summary>
    /// Call to open setting penal.
    /// </summary>
    public void StartSetting()
    {
        this.setLevelPanel.gameObject.SetActive(true);
        // Without the pause flag this is ignored while the game is paused.
        this.SetTimeScale(0);
    }

    /// <summary>
    /// Call to close setting penal.
    /// </summary>
    public void CloseSetting()
    {
        this.setLevelPanel.gameObject.SetActive(false);
        this.SetTimeScale(1);
    }

    /// <summary>
    /// Sets the level by setting.
    /// </summary>
    /// <param name="setLevel">The set level.</param>
    public void SetLevelBySetting(int setLevel)
    {
        Debug.Log(setLevel);
        timeControl.SetLevelBySetting(setLevel);
    }

    /// <summary>
    /// To change ball gravity while level up.
    /// </summary>
    private void SetBallGravityByLevel()
    {
        // Gravity grows by 0.5 per level, e.g. level 4 gives 2.5.
        float newGravity = 0.5f + level * 0.5f;
        tempball.SetGravity(newGravity);
    }

    /// <summary>
    /// To switch pause button.
    /// </summary>
    public void SwitchPause()
    {
        //Game switch pause condition.
        if (isPause)
        {
            this.SetTimeScale(1, true);
            isPause = false;
            // The icon shows the next action: pause while playing, play while paused.
            pauseButton.image.sprite = Resources.Load<Sprite>("sprite/UI_brick_pause");
        }
        else if (isPause == false)
        {
            this.SetTimeScale(0, true);
            isPause = true;
            pauseButton.image.sprite = Resources.Load<Sprite>("sprite/UI_brick_play");
			Singleton<AudioManager>.Instance.PlaySFX("08761_SFX_Button", 1);
        }
    }

    /// <summary>
    /// Continues play over ad.
    /// </summary>
    public void Continueplay()
    {
        if (watchADNew)
        {
            watchADNew = false;
            // This is the marker ExitGame uses to forbid a second continue.
            continueTimes = 1;
            PlayAgain();
        }
    }

    /// <summary>
    /// Checks the ball position.
    /// </summary>
    /// <returns></returns>
    public bool CheckBallPosition()
    {
        if (tempball != null)
        {
            // Any y above -10 counts as the ball still being in play; with no ball this returns
            // true.
            if (tempball.transform.position.y > -10)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Plays in fever time.
    /// </summary>
    public void UseItemBomb()
    {
        // fever sound
        Singleton<AudioManager>.Instance.PlaySFX("00632_SFX_Explosion", 1);

        feverControl.UseItemBomb();
    }

    /// <summary>
    /// To end fever time by item.
    /// </summary>
    public void EndItemBomb()
    {
        feverControl.EndUseItemBomb();
    }
}
