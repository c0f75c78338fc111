/// <summary>
/// Twenty-three names take zero to twenty-two; NONE follows at twenty-three.
/// </summary>
public enum CHAR_LIST
{
	HAPPY,
	PULLIE,
	TIKI,
	SAMMIE,
	DODO,
	PINKY,
	COOKIE,
	TOADY,
	BOING,
	KOBE,
	SHUSHU,
	NINA,
	MELON,
	HODI,
	LEON,
	MACKY,
	PEPE,
	DELPHY,
	CORY,
	SHARKIE,
	OWLY,
	COCO,
	GOGO,
	NONE,
}
