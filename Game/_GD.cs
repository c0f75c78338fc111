/// <summary>
/// The one _GameData of the game. It is made on first use, since its constructor loads the data
/// files.
/// </summary>
public static class _GD
{
	static _GameData instance;
	public static _GameData I
	{
		get
		{
			if (instance == null)
			{
				instance = new _GameData();
			}
			return instance;
		}
	}
}
