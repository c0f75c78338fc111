// Stand-in for the HSP SDK's HSPResult (not in the tree): the outcome of a request, a result code
// (0 is success) and the platform's text for it.
using System;

using NE.Hsp;

public class HSPResult : IDisposable
{
	private int code;

	public HSPResult(int code)
	{
		this.code = code;
	}

	/// <summary>
	/// The result holds no native object, so there is nothing to release.
	/// </summary>
	public void Dispose()
	{
	}

	public int GetCode()
	{
		return code;
	}

	public string GetDetail()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_result_getDetail(code));
	}

	public bool IsSuccess()
	{
		return code == 0;
	}

	public interface HSPRequestResultPageURLCB
	{
		void OnResultPageURLReceive(string url, HSPResult result);
	}
}
