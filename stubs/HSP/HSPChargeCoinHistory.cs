// Stand-in for the HSP SDK's HSPChargeCoinHistory (not in the tree): one row of a member's coin
// charge history (HSPCoinJp.QueryChargeCoinHistory), held by the platform under a handle number.
using System;

using NE.Hsp;

public class HSPChargeCoinHistory : IDisposable
{
	private int historyNum;

	public HSPChargeCoinHistory(int historyNum)
	{
		this.historyNum = historyNum;
	}

	public void Dispose()
	{
		HSPUnityPluginController.hsp_global_releaseObject(historyNum);
	}

	public string GetAuthDate()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getAuthDate(historyNum));
	}

	public string GetAuthNo()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getAuthNo(historyNum));
	}

	public string GetCancelFg()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getCancelFg(historyNum));
	}

	public string GetChargeItemId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getChargeItemId(historyNum));
	}

	public long GetChrg1Amt()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getChrg1Amt(historyNum);
	}

	public long GetChrg1Bal()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getChrg1Bal(historyNum);
	}

	public long GetChrg2Amt()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getChrg2Amt(historyNum);
	}

	public long GetChrg2Bal()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getChrg2Bal(historyNum);
	}

	public long GetChrg3Amt()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getChrg3Amt(historyNum);
	}

	public long GetChrg3Bal()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getChrg3Bal(historyNum);
	}

	public long GetChrg4Amt()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getChrg4Amt(historyNum);
	}

	public long GetChrg4Bal()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getChrg4Bal(historyNum);
	}

	public long GetCoinBal()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getCoinBal(historyNum);
	}

	public string GetCpId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getCpId(historyNum));
	}

	public string GetCurrency()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getCurrency(historyNum));
	}

	public string GetItemId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getItemId(historyNum));
	}

	public string GetLocation()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getLocation(historyNum));
	}

	public string GetMemo()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getMemo(historyNum));
	}

	public string GetMgrId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getMgrId(historyNum));
	}

	public long GetPayAmt()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getPayAmt(historyNum);
	}

	public string GetPayDate()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getPayDate(historyNum));
	}

	public string GetPaySeq()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getPaySeq(historyNum));
	}

	public string GetPgId()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getPgId(historyNum));
	}

	public string GetPkgSeq()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getPkgSeq(historyNum));
	}

	public int GetRowCnt()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getRowCnt(historyNum);
	}

	public string GetTitle()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getTitle(historyNum));
	}

	public int GetTotalCnt()
	{
		return HSPUnityPluginController.hsp_chargeCoinHistory_getTotalCnt(historyNum);
	}

	public string GetTrType()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_chargeCoinHistory_getTrType(historyNum));
	}
}
