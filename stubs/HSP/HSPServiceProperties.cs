// Stand-in for the HSP SDK's HSPServiceProperties (not in the tree): the game's launching
// properties from the platform, among them the addresses of the game's servers. The reply of
// LoadServiceProperties comes to the handler in HSPUnityPluginController.cs.
using NE.Hsp;

public class HSPServiceProperties
{
	/// <summary>
	/// Launching states are the platform's numbers; 0 lets the game start.
	/// </summary>
	public enum HSPLaunchingState
	{
	}

	public enum HSPServerName
	{
		GS
	}

	public interface HSPLoadServicePropertiesCB
	{
		void OnServicePropertiesLoad(HSPResult result);
	}

	public HSPServiceProperties()
	{
	}

	public HSPLaunchingState GetLaunchingState()
	{
		return (HSPLaunchingState)HSPUnityPluginController.hsp_serviceProperties_getLaunchingState();
	}

	public string GetServerAddress(HSPServerName serverName)
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_serviceProperties_getServerAddress((int)serverName));
	}

	public void LoadServiceProperties(HSPLoadServicePropertiesCB callback)
	{
		HSPLog.Debug("Load service properties");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_serviceProperties_loadServiceProperties(key);
	}
}
