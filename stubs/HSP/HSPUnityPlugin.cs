// Stand-in for the HSP SDK's HSPUnityPlugin (not in the tree): the plugin's entry object and the
// field format of the strings that go between the C# layer and the platform.
//
// Field format: a string is a row of fields, each written as <length>:<text>, where <length> is
// the number of characters of <text> in decimal; ints and longs are written as their invariant
// decimal text, so any character may appear in a string field. Example: the int 7, the string
// "a:b" and the long -2 make "1:73:a:b2:-2". Add*Value appends one field; Get*Value takes the
// first field off the front of the string (the string is passed by ref), so fields are read in
// the order they were written.
using System.Globalization;
using UnityEngine;

public class HSPUnityPlugin
{
	public static string version = "stand-in";

	static HSPUnityPlugin plugin;

	/// <summary>
	/// The plugin of the object named "HSPUnityPlugin", which carries the HSPUnityPluginController.
	/// </summary>
	public static HSPUnityPlugin instance
	{
		get {
			if (plugin == null) {
				plugin = new HSPUnityPlugin();
			}
			return plugin;
		}
	}

	/// <summary>
	/// Null when no object named "HSPUnityPlugin" exists.
	/// </summary>
	public HSPUnityPluginController controller
	{
		get {
			GameObject obj = GameObject.Find("HSPUnityPlugin");
			return obj == null ? null : obj.GetComponent<HSPUnityPluginController>();
		}
	}

	public static void AddIntValue(ref string s, int v)
	{
		AddStringValue(ref s, v.ToString(CultureInfo.InvariantCulture));
	}

	public static void AddLongValue(ref string s, long v)
	{
		AddStringValue(ref s, v.ToString(CultureInfo.InvariantCulture));
	}

	public static void AddStringValue(ref string s, string v)
	{
		if (v == null) {
			v = string.Empty;
		}
		s += v.Length.ToString(CultureInfo.InvariantCulture) + ":" + v;
	}

	public static void GetIntValue(ref string res, ref int v)
	{
		v = int.Parse(TakeField(ref res), CultureInfo.InvariantCulture);
	}

	public static void GetLongValue(ref string res, ref long v)
	{
		v = long.Parse(TakeField(ref res), CultureInfo.InvariantCulture);
	}

	public static void GetStringValue(ref string res, ref string v)
	{
		v = TakeField(ref res);
	}

	static string TakeField(ref string res)
	{
		int colon = res.IndexOf(':');
		int length = int.Parse(res.Substring(0, colon), CultureInfo.InvariantCulture);
		string field = res.Substring(colon + 1, length);
		res = res.Substring(colon + 1 + length);
		return field;
	}
}
