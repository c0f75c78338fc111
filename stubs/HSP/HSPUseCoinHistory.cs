// Stand-in for the HSP SDK's HSPUseCoinHistory (not in the tree): one row of a member's coin use
// history (HSPCoinJp.QueryUseCoinHistory), held by the platform under a handle number.
using System;

using NE.Hsp;

public class HSPUseCoinHistory : IDisposable
{
	private int historyNum;

	public HSPUseCoinHistory(int historyNum)
	{
		this.historyNum = historyNum;
	}

	public void Dispose()
	{
		HSPUnityPluginController.hsp_global_releaseObject(historyNum);
	}

	public string GetCancelFg()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getCancelFg(historyNum));
	}

	public long GetChrg1Bal()
	{
		return HSPUnityPluginController.hsp_useCoinHistory_getChrg1Bal(historyNum);
	}

	public long GetChrg2Bal()
	{
		return HSPUnityPluginController.hsp_useCoinHistory_getChrg2Bal(historyNum);
	}

	public long GetChrg3Bal()
	{
		return HSPUnityPluginController.hsp_useCoinHistory_getChrg3Bal(historyNum);
	}

	public long GetChrg4Bal()
	{
		return HSPUnityPluginController.hsp_useCoinHistory_getChrg4Bal(historyNum);
	}

	public long GetCoinBal()
	{
		return HSPUnityPluginController.hsp_useCoinHistory_getCoinBal(historyNum);
	}

	public string GetCpId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getCpId(historyNum));
	}

	public string GetItemId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getItemId(historyNum));
	}

	public string GetMemo()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getMemo(historyNum));
	}

	public string GetMgrId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getMgrId(historyNum));
	}

	public long GetPayAmt()
	{
		return HSPUnityPluginController.hsp_useCoinHistory_getPayAmt(historyNum);
	}

	public string GetPayDate()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getPayDate(historyNum));
	}

	public string GetPaySeq()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getPaySeq(historyNum));
	}

	public string GetPgId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getPgId(historyNum));
	}

	public string GetReqDocno()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getReqDocno(historyNum));
	}

	public int GetRowCnt()
	{
		return HSPUnityPluginController.hsp_useCoinHistory_getRowCnt(historyNum);
	}

	public string GetTitle()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getTitle(historyNum));
	}

	public int GetTotalCnt()
	{
		return HSPUnityPluginController.hsp_useCoinHistory_getTotalCnt(historyNum);
	}

	public string GetTrType()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_useCoinHistory_getTrType(historyNum));
	}
}
