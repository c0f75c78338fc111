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
		string formatedString = uri.GetFormatedString();
		HSPLog.Debug("Launch UI : " + formatedString);

		return HSPUnityPluginController.hsp_uiLauncher_launch(formatedString);
	}
}
