/*
 * A reusable scroll-list row that one of several Set_*SlotData methods fills as a mail, friend
 * ranking, heart request, world ranking, invite or event banner entry. Each setter stores
 * SlotIndex, its callback and key_User, then writes labels, sprites and the photo texture. The
 * Click* handlers later hand SlotIndex back through whichever callback the last setter stored.
 * type_MailSlot decides whether ClickSlotBtn uses the mail callback or the slot callback, so the
 * friend, heart-request, world and invite setters reset it to -1. Update polls profileImageDic for
 * key_User every frame, and while the list scrolls it disables the collider and notifies the
 * InfiniteListPopulator when the row leaves the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 랭킹, 친구, 우정(하트) 슬롯 2016.07.??
public class Slot_Rank : MonoBehaviour  {    
    /// <summary>
    /// Key that Update looks up in _UD.I.profileImageDic. User rows use the user SNO as a string
    /// and invite rows use "f" plus the Facebook id. Mail and event rows leave it empty, so Update
    /// does not touch the texture they set.
    /// </summary>
    public string key_User = string.Empty;
    public ScrollUI_Common common;
    public ScrollUI_Ranking ranking;

    //====================== New Mail 관련===============
    public UISprite sprite_MailButton;            // 메일 슬롯 전용 버튼
    //====================== New Mail 관련===============
    public int SlotIndex;
    //====================== Friends 관련===============
    public UISprite sprite_NationFlag;

    // 하트 보내기, 하트 달성 보상 받기 관련
    // SlotIndex와 User 를 항상 갖고 있는다.
    public User data_User;      //개별 슬롯 데이터
    
    /// <summary>
    /// Receives SlotIndex and the mail type, and is invoked only while type_MailSlot is not -1.
    /// </summary>
    private System.Action<int, int> callback_MailButton;
    
    /// <summary>
    /// Shared by friend, heart-request and invite rows, and receives SlotIndex together with this
    /// row.
    /// </summary>
    private System.Action<int, Slot_Rank> callback_SlotButton;
    private System.Action<User> callback_Profile;

    // ===============================================

    // 배너 슬롯 관련
    // ================================================
    // Event Banner 용
    private System.Action<int, string> callback_Banner;

    /// <summary>
    /// Holds the event's imageUrl, not its bannerUrl, and is what ClickEventBanner passes to
    /// callback_Banner.
    /// </summary>
    private string url_EventBanner = string.Empty;

    // =================================================

    // 활성 or 비활성화
    public InfiniteListPopulator listPopulator = new InfiniteListPopulator();
    public UIPanel panel = new UIPanel();
    /// <summary>
    /// Starts true, so the first transition Update reacts to is the row leaving the panel.
    /// </summary>
    private bool isVisible = true;

    // Use this for initialization
    void Start() {
        // Cached here because Update toggles this collider whenever visibility changes.
        thisCollider = GetComponent<BoxCollider>();
        this.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// -1 marks a non-mail row. Set_MailSlotData replaces it with the mail's type, which picks both
    /// the row text and the callback ClickSlotBtn uses.
    /// </summary>
    private int type_MailSlot = -1;

    // Update is called once per frame
    void Update() {
        // 컴포넌트가 없을 때.
        if (listPopulator == null) {
            return;
        }
        if (panel == null) {
            return;
        }

        // Visibility is rechecked only while the scroll view has vertical momentum. Work happens
        // only on a change: leaving the panel disables the collider and starts ItemIsInvisible
        // with itemNumber, while coming back only re-enables the collider.
        if (Mathf.Abs(listPopulator.thisScrollView.currentMomentum.y) > 0) {
            bool visible = verifyVisibility();
            if (visible != isVisible) {
                isVisible = visible;
                thisCollider.enabled = isVisible;
                if (!isVisible) {
                    StartCoroutine(listPopulator.ItemIsInvisible(itemNumber));
                }
            }
        }
        // Polled every frame, so an image that appears in profileImageDic after the row was filled
        // replaces the default photo. Rows with an empty key_User are skipped.
        if (!string.IsNullOrEmpty(key_User) && (_UD.I.profileImageDic.ContainsKey(key_User))) {
            common.urlPhotoTexture.mainTexture = _UD.I.profileImageDic[key_User];
        }
    }

    public bool verifyVisibility() {
        // Judged by the name label alone, through the panel's IsVisible check on that widget.
        return panel.IsVisible(common.userNameLabel);
    }

    public int itemNumber;
    public int itemDataIndex;
    private BoxCollider thisCollider;

    public void ClickSlotBtn() {
        // Mail rows report their mail type, and all other rows report this row itself. A null
        // callback makes the click do nothing.
        if (type_MailSlot == -1) {
            if (callback_SlotButton != null) {
                callback_SlotButton.Invoke(SlotIndex, this);
            }
        } else {
            if (callback_MailButton != null) {
                callback_MailButton.Invoke(SlotIndex, type_MailSlot);
            }
        }
    }

    public void ClickProfileBtn() {
        if (callback_Profile != null) {
            // data_User is set only by the friend, heart-request and world setters.
            callback_Profile.Invoke(data_User);
        }
    }

    public void ClickEventBanner() {
        if (callback_Banner != null) {
            callback_Banner.Invoke(SlotIndex, url_EventBanner);
        }
    }

    /// <summary>
    /// Reads _GD.I.mailList[index], so index must be within that list.
    /// </summary>
    public void Set_MailSlotData(int index, System.Action<int, int> MailCB) {
        SlotIndex = index;
        callback_MailButton = MailCB;
        // The photo is set below, so Update must not replace it with an earlier row's user photo.
        key_User = string.Empty;

        MailInfo _mail = _GD.I.mailList[index];
        type_MailSlot = _mail.type;

        Debug.LogError("MAIL_TYPE_" + type_MailSlot);

        string text = string.Empty;

        // Btn02 is the starting button sprite; the gift case (3) and the default notice case
        // switch it to Btn01.
        sprite_MailButton.spriteName = "Btn02";

        // Cases 2 and 12 build the same text but use different icons: H_And_SP for 2 and
        // Heart_Plus_One for 12.
        switch(type_MailSlot) {
            // 코인 지급
            case 1:
                text = _IDM.I.getString("MailSlotMeat_Coin1");
                text += _UD.I.getSNOMatchAppFriendNickName(_mail.from);
                text += _IDM.I.getString("MailSlotMeat_Coin2");
                ranking.myCharSprite.spriteName = "Heart_Plus_One";                
            break;
            // 하트 지급
            case 2:
                text = _IDM.I.getString("MailSlotMeat_Heart1");
                text += _UD.I.getSNOMatchAppFriendNickName(_mail.from);
                text += _IDM.I.getString("MailSlotMeat_Heart2");
                ranking.myCharSprite.spriteName = "H_And_SP";                
            break;
            // 상품
            case 3:
                string _msg = _mail.msg;

            // langua 별로 message 처리하기
            if (_msg.Contains("/")) {
                if (Application.systemLanguage.ToString() == SystemLanguage.Korean.ToString()) {
                    _msg = _msg.Split('/')[1];
                }
                else {
                    _msg = _msg.Split('/')[0];
                }
            }

            text = _msg;
            text +=_UD.I.getSNOMatchAppFriendNickName(_mail.from);
            ranking.myCharSprite.spriteName = "Icon_Event_Gift";
            sprite_MailButton.spriteName = "Btn01";
            break;
            // 하트 요청시 오는 메일
            case 5:
                text = _IDM.I.getString("MailSlotMeat_RequestHeart1");
                text += _UD.I.getSNOMatchAppFriendNickName(_mail.from);
                text += _IDM.I.getString("MailSlotMeat_RequestHeart2");
                ranking.myCharSprite.spriteName = "Heart_Plus_One";
            break;
            // 하트 지급 - 한정 이벤트용 2016.09.
            case 12:
                text = _IDM.I.getString("MailSlotMeat_Heart1");
                text += _UD.I.getSNOMatchAppFriendNickName(_mail.from);
                text += _IDM.I.getString("MailSlotMeat_Heart2");
                ranking.myCharSprite.spriteName = "Heart_Plus_One";
                break;
            // 그 외 (그냥 보내는 공지사항 수준의 메일)
            default:
                text = _IDM.I.getString("MailSlotMeat_Notice");
                // Here the icon sprite name itself comes from a localized string.
                ranking.myCharSprite.spriteName = _IDM.I.getString("sp_MailSlot_ok");
                ranking.myCharSprite.MakePixelPerfect();
                sprite_MailButton.spriteName = "Btn01";
            break;
        }
        ranking.myCharSprite.MakePixelPerfect();
        sprite_MailButton.MakePixelPerfect();

        // A mail with a non-empty sender shows that sender's cached image, or the default profile
        // image if none is cached. A mail with an empty sender shows the GM image. The photo is
        // set only here, because key_User was cleared.
        Texture photo = ShopManager.Instance.defaultProfileImage;
        if (_mail.from.Length > 0) {
            if (_UD.I.profileImageDic.ContainsKey(_mail.from)) {
                photo = _UD.I.profileImageDic[_mail.from];
            }
            else {
                photo = ShopManager.Instance.defaultProfileImage;
            }
        }
        else {
            photo = ShopManager.Instance.defaultGMImage;
        }
        common.urlPhotoTexture.mainTexture = photo;
        common.urlPhotoTexture.MakePixelPerfect();

        common.userNameLabel.text = text;
        common.userNameLabel.bitmapFont = _IDM.I.getFont();
    }

    public void Set_FriendsSlotData(int index, System.Action<int, Slot_Rank> HeartCB, System.Action<User> ProfileCB) {
        SlotIndex = index;
        type_MailSlot = -1;
        callback_SlotButton = HeartCB;
        callback_Profile = ProfileCB;

        // Friend rows read getFriendData with false; world rows use the same call with true.
        User _user = _UD.I.getFriendData(false, index);
        data_User = _user;

        key_User = _user.hsp_userSNO.ToString();

        // Ranks below 4 get a "!" prefix, so rank 2 shows "!2" while rank 4 shows "4".
        ranking.rankLabel.text = ((int)_user.hsp_rank < 4) ? "!" + _user.hsp_rank.ToString() : _user.hsp_rank.ToString();

        if (string.IsNullOrEmpty(_user.gs_nickName)) {
            common.userNameLabel.text = _user.fb_Data.fb_nick;
        }
        else {
            common.userNameLabel.text = _user.gs_nickName;
        }

        // Scores of zero or less show "No Score". Others use the n0 format, so 1234567 appears
        // with group separators, such as "1,234,567" under en-US.
        int bestScore = (int)_user.hsp_bestScore;
        if (bestScore <= 0) {
            ranking.scoreLabel.text = "No Score";
        }
        else {
            ranking.scoreLabel.text = bestScore.ToString("n0");
        }

        // An empty character name falls back to _GD.I.myCharDefault, and the sprite name is that
        // name plus "_Btn".
        string charName = (_user.hsp_myCharName == string.Empty) ? _GD.I.myCharDefault : _user.hsp_myCharName;
        ranking.myCharSprite.spriteName = charName + "_Btn";
        ranking.myCharSprite.MakePixelPerfect();

        // 사용하기 전에 default 값을 할당해 준다.
        common.urlPhotoTexture.mainTexture = ShopManager.Instance.defaultProfileImage;

        // 프로필 이미지 체크
        if (_UD.I.profileImageDic.ContainsKey(key_User)) {
            common.urlPhotoTexture.mainTexture = _UD.I.profileImageDic[key_User];
        }
        else {
            // Requests the missing image. Update shows it once profileImageDic holds an entry
            // under key_User.
            PluginManager.Instance.GetImage(key_User, _user.fb_Data.fb_Url, 0);
        }

        // The local player's own row shows items and best combo instead of the gift controls.
        if (_UD.I.localUserData.hsp_userSNO == _user.hsp_userSNO) {
            ranking.myItemsGo.SetActive(true);
            ranking.obj_giftRoot.SetActive(false);
            ranking.myMaxComboLabel.text = _user.gs_bestCombo.ToString();
        }
        else {
            ranking.myItemsGo.SetActive(false);
            ranking.obj_giftRoot.SetActive(true);
            // 다 꺼버린다.
            ranking.obj_giftWait.SetActive(false);
            ranking.obj_giftSend.SetActive(false);
            ranking.obj_giftReject.SetActive(false);

            // 거절
            if (_user.hsp_rejectHeart == true) {
                ranking.obj_giftReject.SetActive(true);
            }
            else {
                // 비활성화 중일 때 중지 되니까, 한번 점검 해준다.
                if (listPopulator.gameObject.transform.parent.gameObject.activeSelf == false) {
                    listPopulator.gameObject.transform.parent.gameObject.SetActive(true);
                }
                // The timer coroutine runs on this row, and a friend who rejects hearts never gets
                // one.
                StartCoroutine(Refresh_HeartWaitTime());
            }
        }

        sprite_NationFlag.spriteName = ShopManager.Instance.GetFlagSpriteName(_user.gs_flag);
        sprite_NationFlag.MakePixelPerfect();
    }

    // 하트보내기 슬롯
    public void Set_RequestHeartData(int index, System.Action<int, Slot_Rank> RequestCB) {
        SlotIndex = index;
        type_MailSlot = -1;
        callback_SlotButton = RequestCB;

        // Reads requestHeartFriends[index], so index must be within that list. This row writes
        // only the name and photo.
        User _user = _UD.I.requestHeartFriends[index];
        data_User = _user;

        key_User = _user.hsp_userSNO.ToString();

        if (string.IsNullOrEmpty(_user.gs_nickName)) {
            common.userNameLabel.text = _user.fb_Data.fb_nick;
        }
        else {
            common.userNameLabel.text = _user.gs_nickName;
        }

        // 사용하기 전에 default 값을 할당해 준다.
        common.urlPhotoTexture.mainTexture = ShopManager.Instance.defaultProfileImage;
        // 프로필 이미지 체크
        if (_UD.I.profileImageDic.ContainsKey(key_User)) {
            common.urlPhotoTexture.mainTexture = _UD.I.profileImageDic[key_User];
        }
        else {
            PluginManager.Instance.GetImage(key_User, _user.fb_Data.fb_Url, 0);
        }
    }

    /// <summary>
    ///  하트 보내기 타이머 표시
    ///  단, 서버에는 저장하지 않고 메인 숫자 ts로 체크하는 방식
    /// </summary>
    /// <returns></returns>
    IEnumerator Refresh_HeartWaitTime() {
        // The send button and the wait timer show exactly opposite states, both driven by whether
        // a send timestamp is stored for key_User.
        ranking.obj_giftSend.SetActive(!_LD.I.CheckInt_SendHeartRestTs(key_User));
        ranking.obj_giftWait.SetActive(_LD.I.CheckInt_SendHeartRestTs(key_User));

        bool playTime = false;
        if (_LD.I.CheckInt_SendHeartRestTs(key_User)) {
            // gapTs is the number of seconds since the stored send time. At or past
            // sendHeartCoolTimeTs the record is deleted, and the buttons flip on the next tick.
            // Otherwise the remainder is shown as mm:ss; for example, a 3600 cooldown with a gap
            // of 3000 leaves 600, shown as "10:00".
            int gapTs = _GD.I.GetCurrTs() - _LD.I.GetInt_SendHeartRestTs(key_User);

            if (gapTs >= _GD.I.sendHeartCoolTimeTs) {
                _LD.I.DeleteInt_SendHeartRestTs(key_User);
            }
            else {
                int restTs = _GD.I.sendHeartCoolTimeTs - gapTs;
                ranking.giftTimeLabel.text = (restTs / 60).ToString("00") + ":" + (restTs % 60).ToString("00");
            }

            // 만약 현재 보여지는 화면이 world화면이라면 중지.
            if (listPopulator.gameObject.transform.parent.gameObject.activeSelf) {
                playTime = true;
            }
        }

        // Each tick waits one second and then starts a fresh coroutine instead of looping in
        // place.
        yield return new WaitForSeconds(1.0f);
        if (playTime) {
            StartCoroutine(Refresh_HeartWaitTime());
        }
    }

    /// <summary>
    /// Same as the friend row, except the rank is plain with no "!" prefix and there are no gift or
    /// own-row controls.
    /// </summary>
    public void Set_WorldSlotData(int index, System.Action<User> ProfileCB) {
        SlotIndex = index;
        type_MailSlot = -1;
        callback_Profile = ProfileCB;

        User _user = _UD.I.getFriendData(true, index);
        data_User = _user;

        key_User = _user.hsp_userSNO.ToString();

        ranking.rankLabel.text = _user.hsp_rank.ToString();

        if (string.IsNullOrEmpty(_user.gs_nickName)) {
            common.userNameLabel.text = _user.fb_Data.fb_nick;
        }
        else {
            common.userNameLabel.text = _user.gs_nickName;
        }

        int bestScore = (int)_user.hsp_bestScore;
        if (bestScore <= 0) {
            ranking.scoreLabel.text = "No Score";
        }
        else {
            ranking.scoreLabel.text = bestScore.ToString("n0");
        }

        // 사용하기 전에 default 값을 할당해 준다.
        common.urlPhotoTexture.mainTexture = ShopManager.Instance.defaultProfileImage;
        // 프로필 이미지 체크
        if (_UD.I.profileImageDic.ContainsKey(key_User)) {
            common.urlPhotoTexture.mainTexture = _UD.I.profileImageDic[key_User];
        }
        else {
            PluginManager.Instance.GetImage(key_User, _user.fb_Data.fb_Url, 0);
        }
        
        sprite_NationFlag.spriteName = ShopManager.Instance.GetFlagSpriteName(_user.gs_flag);
        sprite_NationFlag.MakePixelPerfect(); 
    }

    // 친구초대 슬롯
    public void Set_InviteSlotData(int index, System.Action<int, Slot_Rank> InviteCB) {
        SlotIndex = index;
        type_MailSlot = -1;
        callback_SlotButton = InviteCB;

        // The combo label carries the invite text. The rank and score labels show the coin and
        // social point rewards with a "+" prefix, so a reward of 100 shows "+100".
        ranking.myMaxComboLabel.text = _IDM.I.getString("InviteSlot_Invite");
        ranking.myMaxComboLabel.bitmapFont = _IDM.I.getFont();

        FBUser _user = _UD.I.friendUserList[index];
        // Prefixed with "f", unlike the SNO keys of the other rows; Update polls profileImageDic
        // with this key as well.
        key_User = "f" + _user.fb_ID;

        // 프로필을 완성하지 못했을 경우에는 데이터를 채우지 못한다.
        if(!_user.completeFacebookData) {
            common.userNameLabel.text = string.Empty;
            ranking.rankLabel.text = string.Empty;
            ranking.scoreLabel.text = string.Empty;
            common.urlPhotoTexture.mainTexture = ShopManager.Instance.defaultProfileImage;
            // Returns before any image request. Because key_User is already set, Update still
            // shows a cached photo if one appears.
            return;
        }

        common.userNameLabel.text = _user.fb_nick;
        ranking.rankLabel.text = "+" + _GD.I.inviteRewardCoin.ToString();
        ranking.scoreLabel.text = "+" + _GD.I.inviteRewardSocialPoint.ToString();

        // 사용하기 전에 default 값을 할당해 준다.
        common.urlPhotoTexture.mainTexture = ShopManager.Instance.defaultProfileImage;
        // 프로필 이미지 체크
        if (_UD.I.profileImageDic.ContainsKey(key_User)) {
            common.urlPhotoTexture.mainTexture = _UD.I.profileImageDic[key_User];
        }
        else {
            PluginManager.Instance.GetImage(key_User, _user.fb_Url, 0);
        }
    }

    public void Set_EventSlotData(int index, System.Action<int, string> ClickCB) {
        SlotIndex = index;
        // The banner is set below, so Update must not replace it with an earlier row's user photo.
        key_User = string.Empty;

        url_EventBanner = _GD.I.EventSlotInfo[index].imageUrl;

        callback_Banner = ClickCB;

        // Event 종료 시기를 쓴다.
        int endTs = _GD.I.EventSlotInfo[index].endTs;

        // 현재시간과의 비교를 한다.
        int gapTs = endTs -_GD.I.GetCurrTs();

        // gapTs는 초단위로 나온다. (우리는 현재 ts를 초단위로 받고 있다.)
        // 참고 사항 D, H 등은 Format 으로 보여준다.
        int _day = gapTs / 60 / 60 / 24;
        // gapTs is split into whole days and leftover hours. For example, 200000 seconds gives 2
        // days (172800), leaving 27200, which is 7 hours, shown as "2D / 7H". Integer division
        // drops the minutes.
        int _hour = (gapTs - _day * 24*60*60)/60/60;
        common.userNameLabel.text = _IDM.I.getString("EventSlot_Remained") + " " + _day.ToString() + "D / " + _hour.ToString() + "H";
        common.userNameLabel.bitmapFont = _IDM.I.getFont();

        if(common.userNameLabel.gameObject.activeSelf == false) {
            common.userNameLabel.gameObject.SetActive(true);
        }
        // Starts from the default banner. A cached bannerTexture replaces it; otherwise a
        // non-empty bannerUrl is requested through Get_BannerImage with this index. Update does
        // not poll for it, because key_User is empty.
        common.urlPhotoTexture.mainTexture = ShopManager.Instance.texture_DefaultBanner;
        if (_GD.I.EventSlotInfo[index].bannerTexture != null) {
            common.urlPhotoTexture.mainTexture = _GD.I.EventSlotInfo[index].bannerTexture;
        }
        else if (!string.IsNullOrEmpty(_GD.I.EventSlotInfo[index].bannerUrl)) {
            // 서버 로부터 배너를 요청한다.            
            GameMaster.Instance.Get_BannerImage(_GD.I.EventSlotInfo[index].bannerUrl, index, true);
        }
    }
}
