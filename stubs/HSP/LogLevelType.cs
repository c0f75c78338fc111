// Stand-in for the HSP SDK's NE.Hsp.LogLevelType (not in the tree): levels of HSPLog.
namespace NE.Hsp
{
	public enum LogLevelType
	{
		DEBUG,
		INFO,
		ERROR
	}
}
