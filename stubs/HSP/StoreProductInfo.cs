// Stand-in for the HSP SDK's StoreProductInfo (not in the tree): an App Store product as the store
// describes it (the type of HSPPayment.HSPStoreProductInfoCB's list; no request of the C# layer
// here fills one).
public class StoreProductInfo
{
	public string mProductIdentifier;
	public string mlocalizedTitle;
	public string mlocalizedDescription;
	public string mPrice;
	public string mCurrencyCode;
	public string mPriceLocale;
}
