using UnityEngine;
using evravo.com.Framework.Patterns;

/// <summary>
/// This class control numberic fever bar, and enable fever effect.
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
public class FeverControl : MonoBehaviour
{
    /// <summary>
    /// An instance of BricControl.
    /// </summary>
    public BrickControl brickControl;

    /// <summary>
    /// The cat fever animator.
    /// </summary>
    public Animator CatFever;

    /// <summary>
    /// The hook fever animator.
    /// </summary>
    private Animator hookFever;

    /// <summary>
    /// The cannon fever animator.
    /// </summary>
    public Animator CannonFever;

    /// <summary>
    /// Item bomb animator.
    /// </summary>
    public Animator itemBombAnimator;

    /// <summary>
    /// GameObject of cat fever.
    /// </summary>
    public GameObject CatFeverGO;

    /// <summary>
    /// The cannon game object.
    /// </summary>
    public GameObject cannonGO;

    /// <summary>
    /// An instance of FeverBar.
    /// </summary>
    public FeverBar feverBar;

    /// <summary>
    /// The collect fever value.
    /// </summary>
    private int collectFeverValue;

    /// <summary>
    /// The max collect fever value.
    /// </summary>
    private int maxCollectFeverValue;

    /// <summary>
    /// The max of the fever value per hit .
    /// </summary>
    private int maxAddFeverValue = 10;

    /// <summary>
    /// This represents the current type of fever time.
    /// </summary>
    private FeverType feverType;

    /// <summary>
    /// Whether a fever animation is playing, from StartFeverTime until EndFeverTime.
    /// </summary>
    private bool isFeverTime;

    /// <summary>
    /// Defines the type of fever.
    /// </summary>
    private enum FeverType
    {
        
        /// <summary>
        /// The cat type fever will let ball goes straight.
        /// </summary>
        Cat=0,
        
        /// <summary>
        /// the hook type fever will destroy all bricks without a ball.
        /// </summary>
        Hook,
        
        /// <summary>
        /// The cannon type fever will destroy all bricks in same row as a ball.
        /// </summary>
        Cannon,
        
        /// <summary>
        /// The end.
        /// </summary>
        end
    }

    /// <summary>
    /// Initial all variables before game loop is begining.
    /// Instantiate cat_fever game object and set parameter in fever bar.
    /// </summary>
    private void Awake()
    {
        //In first time bar must be zero.
        collectFeverValue = 0;
        
        //Max value is initial in zero.
        maxCollectFeverValue = 0;

        //Instantiate cat_fever game object.
        CatFeverGO = Instantiate(Resources.Load("prefabe/Fever/CatFever")) as GameObject;
        // Parented under this object so the effect follows it and is torn down with it; the fever
        // prefabs are instantiated once here and reused for every fever.
        CatFeverGO.transform.SetParent(transform);

        //Get animator from cat_fever game object.
        CatFever = CatFeverGO.GetComponent<Animator>();

        //Instantiate hook_fever game object.
        GameObject hookFeverPrefab = Instantiate(Resources.Load("prefabe/Fever/HookFever")) as GameObject;
        // The hook animator is only reachable through this field, since unlike the other animators
        // it is private and set here.
        hookFeverPrefab.transform.SetParent(transform);

        //Get animator from hook_fever game object.
        this.hookFever = hookFeverPrefab.GetComponent<Animator>();

        //Instantiate cannon_fever game object.
        GameObject cannonFeverPrefab = Instantiate(Resources.Load("prefabe/Fever/CannonFever")) as GameObject;
        // The cannon prefab must contain a child named "CannonFever2", or the Find below returns
        // null and the .gameObject access throws.
        cannonFeverPrefab.transform.SetParent(transform);

        //Get animator from cannon_fever game object.
        CannonFever = cannonFeverPrefab.GetComponent<Animator>();

        //Get cannon game object from child game object.
        this.cannonGO = cannonFeverPrefab.transform.Find("CannonFever2").gameObject;
    }

    /// <summary>
    /// Sets the max value of colletc fever value by level.
    /// </summary>
    /// <param name="level">The level.</param>
    public void SetMaxCollectFeverValueByLevel(int level)
    {
        //Every level fever value will be increase.
        this.maxCollectFeverValue = level * 10;
    }

    /// <summary>
    /// Functioin to be added when the ball hits brick.
    /// </summary>
    /// <param name="NewCombo">The New combo.</param>
    public void AddHit(int NewCombo)
    {
        //Get the value.
        int addFeverValue = Mathf.Min(NewCombo, this.maxAddFeverValue);

        //Combo will collect when a ball hit the brick.
        this.collectFeverValue += addFeverValue;

        //When the collect value is larger then max value.
        if (this.collectFeverValue >= this.maxCollectFeverValue)
        {
            //Then collect value will get the max value.
            this.collectFeverValue = this.maxCollectFeverValue;

            //Then the fever is start, unless one is still playing.
            if (!this.isFeverTime)
            {
                this.isFeverTime = true;
                this.StartFeverTime();
            }
        }

        //Update in bar.
        feverBar.SetFeverBarPosition(this.collectFeverValue, this.maxCollectFeverValue);
    }

    /// <summary>
    /// Starts the fever time.
    /// And play each animation.
    /// </summary>
    private void StartFeverTime()
    {
        //Random get one type fever.
        this.feverType = (FeverType)Random.Range(0, 3);

        //According the type to do differnent things.
        switch (this.feverType)
        {
            // Random.Range with int arguments excludes the upper bound, so only Cat, Hook and
            // Cannon are picked and "end" never is.
            case FeverType.Cat:
                //Play sound effect.
                Singleton<AudioManager>.Instance.PlaySFX("00800_SFX_BookCatalogPageTear", 1);

                //Position of the cat.
                float catPositionx = brickControl.GetCatFeverPosition();
                // The cat is placed at a fixed height of 13 in world units, at the column the
                // brick control chooses.
                CatFeverGO.transform.position = new Vector3(catPositionx, 13, 0f);

                //Play animation.
                this.CatFever.SetTrigger("IsFever");
                // The effect itself is applied later in EndFeverTime, which the animation is
                // expected to trigger through GameControl.
                break;
            case FeverType.Hook:
                //Play sound effect.
                Singleton<AudioManager>.Instance.PlaySFX("05375_SFX_EvilLaughMale", 1);

                //Brink shine.
                brickControl.HookFeverShine();

                //Play animation.
                this.hookFever.SetTrigger("IsFever");
                break;
            case FeverType.Cannon:
                //Play sound effect.
                Singleton<AudioManager>.Instance.PlaySFX("1-02 Gun, Cannon", 1);

                //Find position of cannon.
                Vector2 index = brickControl.GetCannonFeverIndex();
                // The cannon's z of -2 below matches the ball and click effects, so it draws in
                // front of the bricks.
                Vector3 position = brickControl.GetBrickPositionByIndex(index);

                //Change the position of cannon.
                this.cannonGO.transform.position = new Vector3(position.x, position.y, -2);

                //Play animation.
                this.CannonFever.SetTrigger("IsFever");
                break;
        }
    }

    /// <summary>
    /// When the time is end.
    /// According the type to do each method.
    /// </summary>
    public void EndFeverTime()
    {
        // feverType holds the type picked by the last StartFeverTime, so this must run after that
        // call for the matching effect to fire.
        switch (this.feverType)
        {
            case FeverType.Cat:
                //Make ball go straight.
                this.brickControl.Straight();
                break;
            case FeverType.Hook:
                //All brick to be dead.
                this.brickControl.AllHit();
                break;
            case FeverType.Cannon:
                //Destroy all brick in one row.
                this.brickControl.BombByFever();
                break;
        }

        //Set bar to zero.
        this.collectFeverValue = 0;
        this.isFeverTime = false;
        // The bar only empties here; until the animation ends, further hits keep it full.
        feverBar.SetFeverBarPosition(this.collectFeverValue, this.maxCollectFeverValue);

    }

    /// <summary>
    /// Use the item bomb.
    /// Instantiate item_bomb game object and setup connect Animator.
    /// </summary>
    public void UseItemBomb()
    {
        //Instantiate game object.
        GameObject itemBombPrefab = Instantiate(Resources.Load("prefabe/Fever/ItemBomb")) as GameObject;
        // A new bomb object is created on every use and only the latest animator is kept in the
        // field.
        itemBombPrefab.transform.SetParent(transform);

        //To get Animator from item bomb.
        this.itemBombAnimator = itemBombPrefab.GetComponent<Animator>();

        //Let Animator can play effect.
        this.itemBombAnimator.SetTrigger("IsFever");
    }

    /// <summary>
    /// End the item bomb
    /// Invoke to destory all bricks.
    /// </summary>
    public void EndUseItemBomb()
    {
        // AllDead is the item bomb's own clear and is separate from the hook fever's AllHit.
        this.brickControl.AllDead();
    }
}
