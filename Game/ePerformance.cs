/// <summary>
/// Values start at one, so default zero matches no named member.
/// </summary>
public enum ePerformance
{
	Fastest = 1,
	Fast = 2,
	Fantastic = 3
}
