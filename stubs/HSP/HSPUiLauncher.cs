// Stand-in for the HSP SDK's HSPUiLauncher (not in the tree): asks the platform to open the screen
// an HSPUiUri names; the platform says whether it opened it.
using NE.Hsp;

public class HSPUiLauncher
{
	private static HSPUiLauncher launcher;

	public static HSPUiLauncher GetInstance()
	{
		if (launcher == null) {
			launcher = new HSPUiLauncher();
		}
		return launcher;
	}

	public bool Launch(HSPUiUri uri)
	{
		HSPLog.Debug("Launch UI : " + uri.GetFormatedString());

		return HSPUnityPluginController.hsp_uiLauncher_launch(uri.GetFormatedString());
	}
}
