/*
 * Groups references to home, standby, setting and option backgrounds, message objects, pause
 * cables, currency and heart labels and panels, a card texture and the character transform. It is
 * neither a component nor marked serializable, so Unity does not fill these fields; whatever uses
 * them must assign them in code.
 */
using UnityEngine;

public class FindUI
{
    public GameObject homeLoaded_GO;
    public GameObject realHome_GO;
    public GameObject uiTweenLeft_GO;
    public GameObject uiTweenRight_GO;
    public GameObject uiTweenBottom_GO;
    public GameObject uiTweenTop_GO;
    public GameObject standby_GO;
    public GameObject buyMent_GO;
	public GameObject jewelMent_GO;
    public GameObject uiOutSetting_Bg_GO;
    public GameObject uiOutSetting_Bg02_GO;
    public GameObject uiOutline_Bg_GO;
    public GameObject uiOutoption_Bg_GO;
    public GameObject uiOutoption_Bg02_GO;
    public GameObject pushStandby_GO;
    public GameObject uiInline_Bg_GO;
    public GameObject pausePanCableLeft;
    public GameObject pausePanCableRight;
    public GameObject backtoonceMent_GO;
    public GameObject nackTimeMent_GO;
	public UILabel buyMentO;
	
	public UIPanel ItemAndCoin_Up_GO;
	public UIPanel Jewel_Up_GO;

	public UIPanel fog_JewelGotUp_GO;
	public UIPanel fog_JewelGot_GO;
	
    public UILabel JewelGotUp_GO;
    public UILabel CoinLabel_GO;
    public UILabel JewelLabel_GO;		
	public UILabel JewelGot_GO;
    public UILabel JewelGotUpLabel_GO;
    public UILabel CoinLabel_Set_GO;
    public UILabel GetCardLabel_GO;
    public UILabel HeartLabel_GO;
    public UIPanel HeartUp_GO;
    public GameObject HeartUpBg_GO;
    public UITexture CardImage_GO;			
    

    public Transform character;

}
