/*
 * Serializable UI reference groups for friend and ranking scroll rows: a shared name label and
 * photo texture, ranking labels with gift state objects, and a per-player transform array.
 */
using UnityEngine;

[System.Serializable]
public class ScrollUI_Common
{
   public UILabel userNameLabel;
   public UITexture urlPhotoTexture;
}
[System.Serializable]
public class ScrollUI_Ranking
{
    public UILabel rankLabel;
    public UILabel scoreLabel;
    public UISprite myCharSprite;
    public GameObject myItemsGo;
    public UILabel myMaxComboLabel;
    
    public GameObject obj_giftRoot;
    public GameObject obj_giftSend;
    public GameObject obj_giftReject;
    public GameObject obj_giftWait;
    public UILabel giftTimeLabel;
}

[System.Serializable]
public class PlayerObjectsInfo : System.Object
{
    public Transform[] obj;
}
