// Stand-in for the HSP SDK's GoogleProductInfo (not in the tree): a Google Play product as the
// store describes it; filled from the reply of HSPPayment.requestGoogleIabProductInfos.
public class GoogleProductInfo
{
	public string mProductId;
	public string mTitle;
	public string mDescription;
	public string mPrice;
	public string mCurrencyCode;
	public string mType;
}
