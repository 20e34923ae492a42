/// <summary>
/// Scene indices in build order.
/// </summary>
public enum ScenesName {
	Loader = 0,
	Menu = 1,
	Game = 2
}
