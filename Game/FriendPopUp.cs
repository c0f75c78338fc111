/*
 * References for a friend popup: currency, heart, star and count labels, a name input, a guide
 * object and a panel.
 */
using UnityEngine;

public class FriendPopUp  {
    public GameObject byeguide;
    public UILabel byelbl;
    public UILabel cash;
    public UILabel coin;
    public UILabel heart;
    public UILabel tryCount;
    public UIInput nameEdit;
    public UILabel remainCntTxt;
    public UILabel costStar;
    public UILabel gotStar;
    public UILabel gotHeart;
    public UIPanel gmPanel;
}
