// Stand-in for the HSP SDK's HSPUiFactory (not in the tree): makes the HSPUiUri of a platform
// screen from its name ("supports.cscenter", "webview", ...).
public static class HSPUiFactory
{
	public static HSPUiUri GetUiUri(string uriString)
	{
		return new HSPUiUri(uriString);
	}
}
