/// <summary>
/// Ten states numbered explicitly zero to nine; MAX equals ten, their count.
/// </summary>
public enum CHAR_STATE
{	
	TOTO = 0,
	MUMU = 1,
	LULU = 2,
	POPO = 3,
	DUDU = 4,
	KIKI = 5,
	PEPE = 6,
	LEON = 7,
	KYUKYU = 8,
	WOOPA = 9,
	MAX,
}
