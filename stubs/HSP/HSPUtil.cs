// Stand-in for the HSP SDK's HSPUtil (not in the tree): the device's country code, the platform's
// version, and two platform screens (the Toast terms alert and the Joga web view) whose outcome
// comes to the util handlers of HSPUnityPluginController.Sdk.cs.
using NE.Hsp;

public class HSPUtil
{
	/// <summary>
	/// Results are the platform's numbers; none is named in the C# layer.
	/// </summary>
	public enum HSPJogaResult
	{
	}

	public interface HSPAlertViewWithToastTermsCB
	{
		void onCheckResult(bool isAgree);
	}

	public interface HSPJogaWebViewCB
	{
		void onResult(HSPJogaResult resultStatus);
	}

	public static string GetCountryCode()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_util_getCountryCode());
	}

	public static string GetHSPVersion()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_util_getHSPVersion());
	}

	public static void AlertViewWithToastTerms(HSPAlertViewWithToastTermsCB callback)
	{
		HSPLog.Debug("Alert view with Toast terms");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_util_alertViewWithToastTerms(key);
	}

	public static void JogaWebView(HSPJogaWebViewCB callback)
	{
		HSPLog.Debug("Joga web view");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_util_jogaWebView(key);
	}
}
