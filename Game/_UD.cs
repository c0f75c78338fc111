/// <summary>
/// The one _UserData of the game.
/// </summary>
public static class _UD
{
	public static _UserData I = new _UserData();
}
