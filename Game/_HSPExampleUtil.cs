/// <summary>
/// Builds the display strings that the example screens put in their text areas: a result header
/// with its code and message, one bracketed name and value line, and a configuration block read
/// from HSPConfiguration. Each line ends in a newline so that callers can join the pieces by simple
/// concatenation.
/// </summary>
public class HSPExampleUtil
{
	public HSPExampleUtil()
	{}

	public static string GetDisplayHSPResult(HSPResult result)
	{
		string resultString = string.Empty;

		if (result != null)
		{
			// The x format writes an integral code in lowercase hexadecimal, so a code of 255
			// shows as ff.
			resultString = string.Format(">>>> Result >>>>\nCode:{0:x}\nMessage:{1}\n",result.GetCode(),result.GetDetail());
		}

		return resultString;
	}

	public static string GetDisplayCallbackResult(string name, object value, bool isChild=false)
	{
		string resultString = string.Empty;

		// A null value yields an empty string, so callers can append the result without checking
		// first.
		if (value != null)
		{
			// isChild only indents the line with a leading tab.
			if(isChild)
			{
				resultString = string.Format("\t[{0}] : {1}\n", name, value.ToString());
			}
			else
			{
				resultString = string.Format("[{0}] : {1}\n", name, value.ToString());
			}
		}

		return resultString;
	}

	public static string GetDisplayConfiguration()
	{
		string resultString = ">>>> Configuration >>>>\n";

		resultString += string.Format("Log level : {0}\n", HSPConfiguration.GetInstance().GetLogLevel());
		resultString += string.Format("Launching zone : {0}\n", HSPConfiguration.GetInstance().GetLaunchingZone());
		resultString += string.Format("Launching address : {0}\n", HSPConfiguration.GetInstance().GetAddressLaunching());
		resultString += string.Format("Market code : {0}\n", HSPConfiguration.GetInstance().GetMarketCode());
		resultString += string.Format("Locale : {0}\n", HSPConfiguration.GetInstance().GetLocale());

		return resultString;
	}

}
