/// <summary>
/// The one IngameDataManager of the game, holding the language strings and balance tables.
/// </summary>
public static class _IDM
{
	public static IngameDataManager I = new IngameDataManager();
}
