/// <summary>
/// Items used once stop at USING; the later states apply to lasting items.
/// </summary>
public enum USEITEM_STATE
{
	BEFORE_USE,
	USING,			// 1회만 사용하고 마는 아이템은 여기까지만 있으면 됨
	AFTER_USE,
	USED,
	LULU_HIDE,
	NONE,

}
