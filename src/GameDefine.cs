/// <summary>
/// Bit flags: the items chosen for a round (GamePlayer.itemUse) and the bought characters
/// (the character_Buy_Status balance).
/// </summary>
public class GameDefine {

	/// <summary>
	/// Item bits, in item order.
	/// </summary>
	public static class UseItemStatus {
		public const int RANDOM = 1;
		public const int BOMB = 2;
		public const int EASY = 4;
		public const int EXTENDTIME = 8;
		public const int BULLDOZER = 16;
	}

	/// <summary>
	/// Character bits, in characterType order.
	/// </summary>
	public static class CharacterStatus {
		public const int CAT = 1;
		public const int HOOK = 2;
		public const int PETERPAN = 4;
		public const int SMITH = 8;
		public const int TINKER = 16;
		public const int WENDY = 32;
	}
}
