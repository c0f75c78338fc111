// Stand-in for the HSP SDK's HSPPaymentItemInfo (not in the tree): an item a store product gives,
// as HSPPaymentProductInfo.GetItemInfoList reads it from the platform.
public class HSPPaymentItemInfo
{
	private string itemId;
	private string itemName;
	private string itemInfomation;
	private string itemDescription;
	private string itemProvideType;
	private int itemQuantity;
	private string itemUseType;

	public HSPPaymentItemInfo(string itemId, string itemName, string itemInfomation, string itemDescription,
		string itemProvideType, int itemQuantity, string itemUseType)
	{
		this.itemId = itemId;
		this.itemName = itemName;
		this.itemInfomation = itemInfomation;
		this.itemDescription = itemDescription;
		this.itemProvideType = itemProvideType;
		this.itemQuantity = itemQuantity;
		this.itemUseType = itemUseType;
	}

	public string GetItemID()
	{
		return itemId;
	}

	public string GetItemName()
	{
		return itemName;
	}

	public string GetItemInfomation()
	{
		return itemInfomation;
	}

	public string GetItemDescription()
	{
		return itemDescription;
	}

	public string GetItemProvideType()
	{
		return itemProvideType;
	}

	public int GetItemQuantity()
	{
		return itemQuantity;
	}

	public string GetItemUseType()
	{
		return itemUseType;
	}
}
