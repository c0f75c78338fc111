// Stand-in for the HSP SDK's HSPCoinData (not in the tree): the outcome of a coin charge or use of
// HSPCoinJp (amounts and balances per charge kind), held by the platform under a handle number.
using System;

using NE.Hsp;

public class HSPCoinData : IDisposable
{
	private int coinDataNum;

	public HSPCoinData(int coinDataNum)
	{
		this.coinDataNum = coinDataNum;
	}

	public void Dispose()
	{
		HSPUnityPluginController.hsp_global_releaseObject(coinDataNum);
	}

	public long GetChrg1Amt()
	{
		return HSPUnityPluginController.hsp_coinData_getChrg1Amt(coinDataNum);
	}

	public long GetChrg1Bal()
	{
		return HSPUnityPluginController.hsp_coinData_getChrg1Bal(coinDataNum);
	}

	public long GetChrg2Amt()
	{
		return HSPUnityPluginController.hsp_coinData_getChrg2Amt(coinDataNum);
	}

	public long GetChrg2Bal()
	{
		return HSPUnityPluginController.hsp_coinData_getChrg2Bal(coinDataNum);
	}

	public long GetChrg3Amt()
	{
		return HSPUnityPluginController.hsp_coinData_getChrg3Amt(coinDataNum);
	}

	public long GetChrg3Bal()
	{
		return HSPUnityPluginController.hsp_coinData_getChrg3Bal(coinDataNum);
	}

	public long GetChrg4Amt()
	{
		return HSPUnityPluginController.hsp_coinData_getChrg4Amt(coinDataNum);
	}

	public long GetChrg4Bal()
	{
		return HSPUnityPluginController.hsp_coinData_getChrg4Bal(coinDataNum);
	}

	public long GetMinusAmt()
	{
		return HSPUnityPluginController.hsp_coinData_getMinusAmt(coinDataNum);
	}

	public long GetMinusBal()
	{
		return HSPUnityPluginController.hsp_coinData_getMinusBal(coinDataNum);
	}

	public string GetRtnCd()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_coinData_getRtnCd(coinDataNum));
	}

	public string GetRtnPaySeq()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_coinData_getRtnPaySeq(coinDataNum));
	}
}
