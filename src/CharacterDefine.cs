/*
 * Holds static lookup tables for characters and shop items, reached through the Instance created
 * in the static constructor. Character tables follow characterType order, Cat through Wendy. Item
 * tables follow the order Random, Bomb, Easy, Extend time, Bulldozer. Sprite tables are loaded
 * from Resources and copied with Object.Instantiate when the class is first used. Path tables hold
 * strings for callers to load.
 */
using UnityEngine;

public class CharacterDefine {
	/// <summary>
	/// Static field initializers run before the static constructor, so the sprite arrays already
	/// exist when Instance is made.
	/// </summary>
	public static CharacterDefine Instance;

	public string bigTeachingSprite = "sprite/Teaching/UI_brick_00battle_tutorial";

	//select characters
	public enum characterType{Cat, Hook, Peterpan, Smith, Tinker, Wendy, All};

	//sprite
	public static Sprite[] _characterSpriteList = new Sprite[]{Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_cat2")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_hook2")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_peterpan2")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_smith2")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_tinker2")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_wendy2")),
	};
	/// <summary>
	/// Instance properties return the shared static arrays, so changing an element changes it for
	/// every reader.
	/// </summary>
	public Sprite[] characterSpriteList{ get { return _characterSpriteList; }}

	public static Sprite[] _characterLockSpriteList = new Sprite[]{Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_cat3")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_hook3")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_peterpan3")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_smith3")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_tinker3")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_wendy3")),
	};
	public Sprite[] characterLockSpriteList{ get { return _characterLockSpriteList; }}

	public string[] _characterBigSpriteList = new string[]{"sprite/Character/cat_rim",
		"sprite/Character/Hook_rim",
		"sprite/Character/peterpan_rim",
		"sprite/Character/smith_rim",
		"sprite/Character/Tinker_rim",
		"sprite/Character/Wendy_rim",
	};
	public string[] characterBigSpriteList{ get { return _characterBigSpriteList; }}


	public static Sprite[] _characterBallSpriteList = new Sprite[]{Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_cat")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_hook")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_peterpan")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_smith")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_tinker")),
		Object.Instantiate (Resources.Load<Sprite> ("sprite/Character/ball_wendy")),
	};
	public Sprite[] characterBallSpriteList{ get { return _characterBallSpriteList; }}


	/// <summary>
	/// Background paths by character: Cat and Hook share red, Peterpan and Tinker share green, and
	/// Smith and Wendy share blue.
	/// </summary>
	public string[] characterAttributeBackgroundList = new string[]{
		"sprite/MainMenu/Character/UI_brick_04character_BGcircle_red", 
		"sprite/MainMenu/Character/UI_brick_04character_BGcircle_red",
		"sprite/MainMenu/Character/UI_brick_04character_BGcircle_green",
		"sprite/MainMenu/Character/UI_brick_04character_BGcircle_blue",
		"sprite/MainMenu/Character/UI_brick_04character_BGcircle_green",
		"sprite/MainMenu/Character/UI_brick_04character_BGcircle_blue"};
	public string[] characterName = new string[]{"PUSS IN BOOTS",
												"CAPTAIN HOOK",
												"PETER PAN",
												"MR. SMEE",
												"TINKER BELL",
												"WENDY DARLING"
												};

	public string[] itemName = new string[]{"Random",
											"Big bomb",
											"Easyplay",
											"Drop time",
											"Bulldozer"
											};

	/// <summary>
	/// These prices match the gold costs on the goods in BrickSurvivalAssets, in itemIdList order;
	/// change both together.
	/// </summary>
	public int[] itemPrice = new int[]{5000,5000,10000,5000,12000
											};

	//item use status
	public int[] useItemStatus = new int[]{
		GameDefine.UseItemStatus.RANDOM,
		GameDefine.UseItemStatus.BOMB,
		GameDefine.UseItemStatus.EASY,
		GameDefine.UseItemStatus.EXTENDTIME,
		GameDefine.UseItemStatus.BULLDOZER
	};

	/// <summary>
	/// Same strings as the SingleUseVG item ids in BrickSurvivalAssets.
	/// </summary>
	public string[] itemIdList = new string[]{
		"item_random",
		"item_bomb",
		"item_easy",
		"item_extendtime",
		"item_bulldozer"
	};

		//character status
	public int[] characterStatus = new int[]{
		GameDefine.CharacterStatus.CAT,
		GameDefine.CharacterStatus.HOOK,
		GameDefine.CharacterStatus.PETERPAN,
		GameDefine.CharacterStatus.SMITH,
		GameDefine.CharacterStatus.TINKER,
		GameDefine.CharacterStatus.WENDY
	};

	/// <summary>
	/// Amounts in characterType order; Wendy's entry is 0.
	/// </summary>
	public int[] characterNumberMoney = new int[]{36000,40500,49500,66000,108000,0
	};

	static CharacterDefine() {
		Instance = new CharacterDefine ();
	}
}
