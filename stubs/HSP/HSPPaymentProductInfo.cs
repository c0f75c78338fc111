// Stand-in for the HSP SDK's HSPPaymentProductInfo (not in the tree): a product of the game's
// store, held by the platform under a handle number.
using System;
using System.Collections.Generic;

using NE.Hsp;

public class HSPPaymentProductInfo : IDisposable
{
	private int productInfoNum;

	public HSPPaymentProductInfo(int productInfoNum)
	{
		this.productInfoNum = productInfoNum;
	}

	public void Dispose()
	{
		HSPUnityPluginController.hsp_global_releaseObject(productInfoNum);
	}

	public string GetProductID()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_paymentProductInfo_getProductID(productInfoNum));
	}

	public string GetProductName()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_paymentProductInfo_getProductName(productInfoNum));
	}

	public string GetProductInformation()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_paymentProductInfo_getProductInformation(productInfoNum));
	}

	public string GetProductDescription()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_paymentProductInfo_getProductDescription(productInfoNum));
	}

	public string GetPrice()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_paymentProductInfo_getPrice(productInfoNum));
	}

	public string GetCurrency()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_paymentProductInfo_getCurrency(productInfoNum));
	}

	public string GetValidStartDate()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_paymentProductInfo_getValidStartDate(productInfoNum));
	}

	public string GetValidEndDate()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_paymentProductInfo_getValidEndDate(productInfoNum));
	}

	/// <summary>
	/// The platform returns the items as one field string: the item count, then per item its id,
	/// name, information, description, provide type, quantity (int) and use type.
	/// </summary>
	public List<HSPPaymentItemInfo> GetItemInfoList()
	{
		List<HSPPaymentItemInfo> itemInfoList = new List<HSPPaymentItemInfo>();
		string data = Util.GetSystemString(HSPUnityPluginController.hsp_paymentProductInfo_getItemInfoList(productInfoNum));

		int itemCount = 0;
		HSPUnityPlugin.GetIntValue(ref data, ref itemCount);
		for (int i = 0; i < itemCount; i++) {
			string id = null, name = null, information = null, description = null, provideType = null, useType = null;
			int quantity = 0;
			HSPUnityPlugin.GetStringValue(ref data, ref id);
			HSPUnityPlugin.GetStringValue(ref data, ref name);
			HSPUnityPlugin.GetStringValue(ref data, ref information);
			HSPUnityPlugin.GetStringValue(ref data, ref description);
			HSPUnityPlugin.GetStringValue(ref data, ref provideType);
			HSPUnityPlugin.GetIntValue(ref data, ref quantity);
			HSPUnityPlugin.GetStringValue(ref data, ref useType);
			itemInfoList.Add(new HSPPaymentItemInfo(id, name, information, description, provideType, quantity, useType));
		}

		return itemInfoList;
	}
}
