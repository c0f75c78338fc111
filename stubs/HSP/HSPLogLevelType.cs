// Stand-in for the HSP SDK's HSPLogLevelType (not in the tree): the log levels HSPConfiguration
// reads and writes.
public enum HSPLogLevelType
{
	NONE,
	LOW,
	MIDDLE,
	HIGH
}
