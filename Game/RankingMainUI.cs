/*
 * References for the main ranking screen: tabs, scroll view, table, lock sprite with unlock
 * button, a pick object, gift controls and the root panel.
 */
using UnityEngine;

public class RankingMainUI
{
    public UILabel lbl_testcode;
    public RankTabs rankTabs;
    public UIScrollView scrollView;
    public UITable table;
    public UISprite sprite_lock;
    public GameObject obj_unlockBtn;
    public UILabel unlockBtnLbl;
    public GameObject obj_mypick;
    public GameObject obj_giftRoot;
    public GameObject obj_giftAll;
    public GameObject obj_giftReject;
    public GameObject panel;
}
