/*
 * Exposes the native plugin's configuration as C# getters and setters, each forwarding to one
 * HSPUnityPluginController call, with no settings kept on the C# side. String results are
 * converted through NE.Hsp.Util.GetSystemString. Log level is the only value translated here,
 * between HSPLogLevelType and the plugin's level strings. A lazily created shared instance is
 * offered through GetInstance.
 */
using System;

public class HSPConfiguration
{
	/// <summary>
	/// Level strings exchanged with the plugin; GetLogLevel and SetLogLevel both use these four
	/// values, so editing one constant changes both directions.
	/// </summary>
	private const string HSP_LOG_NONE = "NONE";
	private const string HSP_LOG_LOW = "LOW";
	private const string HSP_LOG_MIDDLE = "MIDDLE";
	private const string HSP_LOG_HIGH = "HIGH";
	/// <summary>
	/// Public locale and market codes for callers; nothing in this class compares SetLocale or
	/// SetMarketCode arguments against them.
	/// </summary>
	public const string HSP_LOCALE_JP = "JP";
	public const string HSP_LOCALE_KR = "KR";
   
	public const string HSP_MARKET_KG = "KG";
	public const string HSP_MARKET_JG = "JG";
	public const string HSP_MARKET_KS = "KS";
	public const string HSP_MARKET_KT = "KT";
	public const string HSP_MARKET_KL = "KL";

   	/// <summary>
   	/// Created on the first GetInstance call and never cleared; the constructor is public and the
   	/// class holds no other fields, so any separate instance reads and writes the same plugin
   	/// settings.
   	/// </summary>
   	private static HSPConfiguration instance = null;
	
	public HSPConfiguration()
	{
	}
	
	public static HSPConfiguration GetInstance() 
	{
		if (instance == null) {
			instance = new HSPConfiguration();
		}
		return instance;
	}
	
	public bool IsEnforcedDeviceLogin()
	{
		return HSPUnityPluginController.hsp_configuration_isEnforcedDeviceLogin();
	}
	
	public bool IsRealLaunchingZone()
	{
		return HSPUnityPluginController.hsp_configuration_isRealLaunchingZone();
	}
	
	/// <summary>
	/// The value is looked up by key in the plugin and converted like every other string getter
	/// here.
	/// </summary>
	public string GetConfigurationItem(string key)
	{
		return NE.Hsp.Util.GetSystemString(
			HSPUnityPluginController.hsp_configuration_getConfigurationItem(key));
	}
	
	public long GetHeartBeatTimeInterval()
	{
		return HSPUnityPluginController.hsp_configuration_getHeartBeatTimeInterval();
	}
	
	public string GetAddressLaunching()
	{
		return NE.Hsp.Util.GetSystemString(
			HSPUnityPluginController.hsp_configuration_getAddressLaunching());
	}
	
	public string GetLaunchingZone()
	{
		return NE.Hsp.Util.GetSystemString(
			HSPUnityPluginController.hsp_configuration_getLaunchingZone());
	}
	
	public long GetLncRefreshTimeInterval()
	{
		return HSPUnityPluginController.hsp_configuration_getLncRefreshTimeInterval();
	}

	/// <summary>
	/// Obsolete with error set to true, so any call fails to compile; GetLogLevel reads the same
	/// plugin value and maps it to the enum.
	/// </summary>
	[Obsolete("GetDebugLevel is deprecated, please use GetLogLevel instead.", true)]
	public string GetDebugLevel()
	{
		return NE.Hsp.Util.GetSystemString(
			HSPUnityPluginController.hsp_configuration_getDebugLevel());
	}

	/// <summary>
	/// Compares the plugin's string exactly and case-sensitively: "MIDDLE" gives MIDDLE, while
	/// "middle", "NONE" or null all fall through to NONE.
	/// </summary>
	public HSPLogLevelType GetLogLevel()
	{
		string debugLevel = NE.Hsp.Util.GetSystemString(
			HSPUnityPluginController.hsp_configuration_getDebugLevel());

		if (debugLevel == HSP_LOG_HIGH) {
			return HSPLogLevelType.HIGH;
		}
		else if (debugLevel == HSP_LOG_MIDDLE) {
			return HSPLogLevelType.MIDDLE;
		}
		else if (debugLevel == HSP_LOG_LOW) {
			return HSPLogLevelType.LOW;
		}
		else {
			return HSPLogLevelType.NONE;
		}
	}
	
	public string GetLocale()
	{
		return NE.Hsp.Util.GetSystemString(
			HSPUnityPluginController.hsp_configuration_getLocale());
	}
	
	public string GetMarketCode()
	{
		return NE.Hsp.Util.GetSystemString(
			HSPUnityPluginController.hsp_configuration_getMarketCode());
	}
	
	public long GetTimeoutTCP()
	{
		return HSPUnityPluginController.hsp_configuration_getTimeoutTCP();
	}
	
	public long GetTimeoutHTTP()
	{
		return HSPUnityPluginController.hsp_configuration_getTimeoutHTTP();
	}
	
	public bool IsResendFailedData()
	{
		return HSPUnityPluginController.hsp_configuration_isResendFailedData();
	}
	
	public bool IsShowUiVersionCheck()
	{
		return HSPUnityPluginController.hsp_configuration_isShowUiVersionCheck();
	}
	
	public bool IsShowUiMaintenance()
	{
		return HSPUnityPluginController.hsp_configuration_isShowUiMaintenance();
	}
	
	public bool IsShowUiWelcomeMessage()
	{
		return HSPUnityPluginController.hsp_configuration_isShowUiWelcomeMessage();
	}
	
	public bool IsUsePush()
	{
		return HSPUnityPluginController.hsp_configuration_isUsePush();
	}
	
	public void SetEnforcedDeviceLogin(bool enforcedDeviceLogin)
	{
		HSPUnityPluginController.hsp_configuration_setEnforcedDeviceLogin(enforcedDeviceLogin);
	}
	
	public void SetHeartBeatTimeInterval(long time)
	{
		HSPUnityPluginController.hsp_configuration_setHeartBeatTimeInterval(time);
	}
	
	public void SetConfigurationItem(string key, string val)
	{
		HSPUnityPluginController.hsp_configuration_setConfigurationItem(key, val);
	}
	
	public void SetLaunchingZone(string launchingZone)
	{
		HSPUnityPluginController.hsp_configuration_setLaunchingZone(launchingZone);
	}
	
	public void SetAddressLaunching(string addressLaunching)
	{
		HSPUnityPluginController.hsp_configuration_setAddressLaunching(addressLaunching);
	}
	
	public void SetLncRefreshTimeInterval(long lncRefreshTimeInterval)
	{
		HSPUnityPluginController.hsp_configuration_setLncRefreshTimeInterval(lncRefreshTimeInterval);
	}

	/// <summary>
	/// Obsolete as an error like GetDebugLevel; SetLogLevel writes through the same plugin setter
	/// with a mapped string.
	/// </summary>
	[Obsolete("SetDebugLevel is deprecated, please use SetLogLevel instead.", true)]
	public void SetDebugLevel(string debugLevel)
	{
		HSPUnityPluginController.hsp_configuration_setDebugLevel(debugLevel);
	}

	/// <summary>
	/// Maps the enum to a constant before calling the plugin, so SetLogLevel(HSPLogLevelType.HIGH)
	/// sends "HIGH", which GetLogLevel reads back as HIGH.
	/// </summary>
	public void SetLogLevel(HSPLogLevelType type)
	{
		string debuglevel = null;

		switch (type) {
		case HSPLogLevelType.LOW :
			debuglevel = HSP_LOG_LOW;
			break;
		case HSPLogLevelType.MIDDLE :
			debuglevel = HSP_LOG_MIDDLE;
			break;
		case HSPLogLevelType.HIGH :
			debuglevel = HSP_LOG_HIGH;
			break;
		// NONE and any value not listed above, including an undefined integer cast to the enum,
		// are sent as "NONE".
		default :
			debuglevel = HSP_LOG_NONE;
			break;
		}

		HSPUnityPluginController.hsp_configuration_setDebugLevel(debuglevel);
	}
	
	public void SetLocale(string locale)
	{
		HSPUnityPluginController.hsp_configuration_setLocale(locale);
	}
	
	public void SetMarketCode(string marketCode)
	{
		HSPUnityPluginController.hsp_configuration_setMarketCode(marketCode);
	}
	
	public void SetTimeoutTCP(long timeoutTCP)
	{
		HSPUnityPluginController.hsp_configuration_setTimeoutTCP(timeoutTCP);
	}
	
	public void SetTimeoutHTTP(long timeoutHTTP)
	{
		HSPUnityPluginController.hsp_configuration_setTimeoutHTTP(timeoutHTTP);
	}
	
	public void SetUiWelcomeMessage(bool isShowUiWelcomeMessage)
	{
		HSPUnityPluginController.hsp_configuration_setUiWelcomeMessage(isShowUiWelcomeMessage);
	}
	
	public void SetShowUiVersionCheck(bool isShowUiVersionCheck)
	{
		HSPUnityPluginController.hsp_configuration_setShowUiVersionCheck(isShowUiVersionCheck);
	}
	
	public void SetShowUiMaintenance(bool isShowUiMaintenance)
	{
		HSPUnityPluginController.hsp_configuration_setShowUiMaintenance(isShowUiMaintenance);
	}
	
	public void SetUsePush(bool isUsePush)
	{
		HSPUnityPluginController.hsp_configuration_setUsePush(isUsePush);
	}	
	
	public void SetResendFailedData(bool isResendFailedData)
	{
		HSPUnityPluginController.hsp_configuration_setResendFailedData(isResendFailedData);
	}

	public bool isWebviewHardwareAccelerate() 
	{
		return HSPUnityPluginController.hsp_configuration_isWebviewHardwareAccelerate();
	}

	public void setWebviewHardwareAccelerate(bool webviewHardwareAccelerate)
	{
		HSPUnityPluginController.hsp_configuration_setWebviewHardwareAccelerate(webviewHardwareAccelerate);
	}
}
