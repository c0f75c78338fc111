// Stand-in for the HSP SDK's HSPUiUri (not in the tree): the address of a platform screen with its
// parameters, made by HSPUiFactory and opened by HSPUiLauncher.
using System.Collections.Generic;

public class HSPUiUri
{
	private string uri;
	private Dictionary<string, string> parameters = new Dictionary<string, string>();

	public HSPUiUri(string uri)
	{
		this.uri = uri;
	}

	public void SetParameter(string name, string value)
	{
		parameters[name] = value;
	}

	/// <summary>
	/// The uri and its parameters as one field string: uri, parameter count, then name and value of
	/// each parameter.
	/// </summary>
	public string GetFormatedString()
	{
		string formatedData = string.Empty;

		HSPUnityPlugin.AddStringValue(ref formatedData, uri);
		HSPUnityPlugin.AddIntValue(ref formatedData, parameters.Count);
		foreach (KeyValuePair<string, string> parameter in parameters) {
			HSPUnityPlugin.AddStringValue(ref formatedData, parameter.Key);
			HSPUnityPlugin.AddStringValue(ref formatedData, parameter.Value);
		}

		return formatedData;
	}
}
