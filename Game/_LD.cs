/// <summary>
/// The one _LocalData of the game.
/// </summary>
public static class _LD
{
	public static _LocalData I = new _LocalData();
}
