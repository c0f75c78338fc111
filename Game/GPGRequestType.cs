/// <summary>
/// Numbered request kinds, gift or wish, with no member at zero.
/// </summary>
public enum GPGRequestType
{
	Gift = 1,
	Wish = 2,
	/// <summary>
	/// 3 equals the bits of Gift and Wish combined.
	/// </summary>
	ALL = 3,
}
