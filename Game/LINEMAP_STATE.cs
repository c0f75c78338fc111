/// <summary>
/// Four explicitly numbered values zero to three; MAX equals four, their count.
/// </summary>
public enum LINEMAP_STATE
{	
	SPRING = 0,
	SUMMER = 1,
	WINTER = 2,
	VOLCANO = 3,
	MAX,
}
