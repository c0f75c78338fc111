// Stand-in for the HSP SDK's HSPOAuth20 (not in the tree): the OAuth 2.0 information of the
// Facebook login, held by the platform under a handle number (HSPFacebook.GetOAuthInfo makes it;
// nothing reads it).
public class HSPOAuth20
{
	private int oauthNum;

	public HSPOAuth20(int oauthNum)
	{
		this.oauthNum = oauthNum;
	}
}
