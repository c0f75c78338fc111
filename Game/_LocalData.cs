using UnityEngine;
using static HSPCore;
using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.ObscuredTypes;
/*########################################################################*/
// + Purpose of the _LocalData class:
//    - Save local data.
/*########################################################################*/
public class _LocalData {

    /// <summary>
    /// Prefix for most keys so that several accounts on one device keep separate values; it stays
    /// empty until set, which makes those keys shared across accounts.
    /// </summary>
    public string USER_KEY = string.Empty;

    //HSP 로그인 방식(ID/FB)
    public string HSP_LOGIN_PREFS_KEY = "_HSP_LOGIN_TYPE_";

    //GPGS 로그인 방식(Login/Logout)
    public string GPGS_LOGIN_PREFS_KEY = "_GPGS_LOGIN_";

    public string COSTUME_PREFS_KEY = "_COSTUME_";
    public string STARTING_PREFS_KEY = "_STARTING_";
    public string ITEM_SETTING_PREFS_KEY = "_ITEM_SETTING_";
    public string MAIL_COUNT_PREFS_KEY = "_MAIL_COUNT_";
    public string MAIL_LAST_SEQ_PREFS_KEY = "_MAIL_LAST_SEQUENCE_";
    public string INVITE_COUNT_PREFS_KEY = "_INVITE_COUNT_";
    public string GACHA_RENEWAL_PREFS_KEY = "_GACHA_RE_TIME_";

    //옵션.
    public string BGM_SETTING_PREFS_KEY = "_OPTION_BGM_";
    public string SOUND_SETTING_PREFS_KEY = "_OPTION_SOUND_";
    public string PUSH_SETTING_PREFS_KEY = "_OPTION_PUSH_NOTI_";
    public string HEART_SETTING_PREFS_KEY = "_OPTION_SEND_HEART_";

    public string GACHA_REFRESH_PREFS_KEY = "_GACHA_REFRESH_TIME_";
    public string MISSION_COUNT_PREFS_KEY = "_MISSION_COUNT_VALUE_";
    public string MISSION_INFO_PREFS_KEY = "_MISSION_INFO_VALUE_";
    public string ACHIEVE_STATE_PREFS_KEY = "_ACHIEVE_STATE_";
    public string HEART_REST_TICK_PREFS_KEY = "_AFTER_REGEN_TIME_TICK_";
    public string NOTICE_READ_T_PREFS_KEY = "_EVENT_AND_NOTIME_TIME_";
    public string LAST_LOGIN_DAY_PREFS_KEY = "_LAST_LOGIN_DAY_";
    public string DAILY_LOGIN_PREFS_KEY = "_DAILY_LOGIN_DAY_";
    public string DAILY_REWARD_PREFS_KEY = "_ALREADY_GET_DAILY_REWARD_";

    //유저간 하트 송수신 시간.
    public string HEART_SEND_PREFS_KEY = "_SEND_REST_TIME_";
    public string HEART_REQUEST_PREFS_KEY = "_REQUEST_REST_TIME_";

    //애드엑스 이벤트 중복방지용.
    public string ADX_EVENT_PREFS_KEY = "_ADX_SEND_EVENT_";

    //타사광고 중복 방지용
    public string HSP_TERMS_PREFS_KEY = "_TERM_EVENT_";

    public string ITEM_DE_COUNT_PREFS_KEY = "_ITEM_DELIVERY_COUNT_";
    public string ITEM_DE_DATA_PREFS_KEY = "_ITEM_DELIVERY_DATA_";

    /*########################################################################*/

    //HSP 로그인 방식 가져오기
    public string GetString_HspLType() {
        // Unlike most keys here, the login type is not prefixed with USER_KEY, because it is read
        // before any user is known.
        string key = this.HSP_LOGIN_PREFS_KEY;

        // Defaults to GUEST when nothing has been stored, so a fresh install reports GUEST login.
        return ObscuredPrefs.GetString(key, HSPLoginType.GUEST.ToString());
    }

    //HSP 로그인 방식 가져오기
    public HSPLoginType GetType_HspLType() {
        string key = this.HSP_LOGIN_PREFS_KEY;

        // Any stored string other than the GUEST or FACEBOOK names falls through to GUEST, so an unknown
        // or renamed enum value never throws.
        string str = ObscuredPrefs.GetString(key, HSPLoginType.GUEST.ToString());
        if (HSPLoginType.GUEST.ToString() == str) {
            return HSPLoginType.GUEST;
        } else if (HSPLoginType.FACEBOOK.ToString() == str) {
            return HSPLoginType.FACEBOOK;
        }

        return HSPLoginType.GUEST;
    }

    //HSP 로그인 방식 저장.
    public void SetType_HspLType(HSPLoginType lType) {
        string key = this.HSP_LOGIN_PREFS_KEY;

        ObscuredPrefs.SetString(key, lType.ToString());
    }

    //GPGS 로그인 여부 가져오기
    public bool GetBool_GPGSLogin() {
        // Device-wide flag, not prefixed with USER_KEY.
        string key = this.GPGS_LOGIN_PREFS_KEY;

        return ObscuredPrefs.GetBool(key, false);
    }

    //GPGS 로그인 방식 저장
    public void SetBool_GPGSLogin(bool state) {
        string key = this.GPGS_LOGIN_PREFS_KEY;

        ObscuredPrefs.SetBool(key, state);
    }

    //특정 ID 캐릭터의 코스튬 인덱스 가져오기.
    public int GetNum_CharCostume(string sprite) {
        // The sprite name is part of the key, so each character keeps its own costume index; an
        // unsaved character reads 0.
        string key = (this.USER_KEY + this.COSTUME_PREFS_KEY + sprite);

        return ObscuredPrefs.GetInt(key, 0);
    }

    //특정 ID 캐릭터에 코스튬 인덱스 설정.
    public void SetNum_CharCostume(string sprite, int value = 0) {
        string key = (this.USER_KEY + this.COSTUME_PREFS_KEY + sprite);

        ObscuredPrefs.SetInt(key, value);
    }

    //스타팅 캐릭터가 저장되어있지 않다면.
    public void CheckNum_Starting(int index) {
        string key = (this.USER_KEY + this.STARTING_PREFS_KEY + index);

        // Seeds slot index with the character of the same index only on first run, so a later call
        // never overwrites the player's choice.
        if (ObscuredPrefs.HasKey(key) == false)
            ObscuredPrefs.SetInt(key, index);

        return;
    }

    //스타팅 캐릭터를 가져옵니다.
    public int GetNum_Starting(int index) {
        string key = (this.USER_KEY + this.STARTING_PREFS_KEY + index);

        // An unseeded slot reads back its own index, matching what CheckNum_Starting would have
        // written.
        return ObscuredPrefs.GetInt(key, index);
    }

    //스타팅 캐릭터를 설정합니다.
    public void SetNum_Starting(int index, int character = 0) {
        string key = (this.USER_KEY + this.STARTING_PREFS_KEY + index);

        ObscuredPrefs.SetInt(key, character);
    }

    //아이템 설정(뽑기/인)을 가져옵니다.
    public bool GetBool_ItemSetting(ITEM_STATE type) {
        string key = (this.USER_KEY + this.ITEM_SETTING_PREFS_KEY + type);

        return ObscuredPrefs.GetBool(key, false);
    }

    //아이템 설정(뽑기/인)을 설정합니다.
    public void SetBool_ItemSetting(ITEM_STATE type, bool state = false) {
        string key = (this.USER_KEY + this.ITEM_SETTING_PREFS_KEY + type);

        ObscuredPrefs.SetBool(key, state);
    }

    //초대 이벤트 횟수를 가져옵니다.
    public int GetInt_InviteEventCount(string notice_seq) {
        string key = (this.USER_KEY + this.INVITE_COUNT_PREFS_KEY + notice_seq);

        return ObscuredPrefs.GetInt(key, 0);
    }

    //초대 이벤트 횟수를 설정합니다.
    public void SetInt_InviteEventCount(string notice_seq, int count) {
        string key = (this.USER_KEY + this.INVITE_COUNT_PREFS_KEY + notice_seq);

        ObscuredPrefs.SetInt(key, count);
    }

    //초대 이벤트 횟수를 증감합니다.
    public void AddInt_InviteEventCount(string notice_seq, int add = 1) {
        string key = (this.USER_KEY + this.INVITE_COUNT_PREFS_KEY + notice_seq);
        // Read-modify-write without a lock; a negative add decrements and the result is not
        // clamped.
        int value = this.GetInt_InviteEventCount(notice_seq) + add;

        ObscuredPrefs.SetInt(key, value);
    }

    //다음 새로운 뽑기 시작까지 남은 시간을 가져옵니다.
    public int GetInt_WaitFreeRenewalTick() {
        // Stored with plain PlayerPrefs, not ObscuredPrefs, so it lives in a different store and
        // is not encrypted like the other values.
        string key = (this.USER_KEY + this.GACHA_RENEWAL_PREFS_KEY);

        return PlayerPrefs.GetInt(key, 0);
    }

    //다음 새로운 뽑기 시작까지 남은 시간을 설정합니다.
    public void SetInt_WaitFreeRenewalTick(int tick) {
        string key = (this.USER_KEY + this.GACHA_RENEWAL_PREFS_KEY);

        PlayerPrefs.SetInt(key, tick);
    }

    //다음 새로운 뽑기 시작까지 남은 시간을 감소 시킵니다.
    public void MinInt_WaitFreeRenewalTick(int min) {
        string key = (this.USER_KEY + this.GACHA_RENEWAL_PREFS_KEY);
        // Subtracts elapsed time and clamps at zero, e.g. 30 remaining minus 45 stores 0 rather
        // than -15.
        int value = this.GetInt_WaitFreeRenewalTick() - min;

        value = value < 0 ? 0 : value;

        PlayerPrefs.SetInt(key, value);
    }

    //BGM 사용여부를 가져옵니다.
    public bool GetBool_BGMSetting() {
        string key = (this.USER_KEY + this.BGM_SETTING_PREFS_KEY);

        // Sound, BGM, push and heart options all default to true, so a new user starts with
        // everything on.
        return ObscuredPrefs.GetBool(key, true);
    }

    //BGM 사용여부를 설정합니다.
    public void SetBool_BGMSetting(bool setting) {
        string key = (this.USER_KEY + this.BGM_SETTING_PREFS_KEY);

        ObscuredPrefs.SetBool(key, setting);
    }

    //사운드 사용여부를 가져옵니다.
    public bool GetBool_SoundSetting() {
        string key = (this.USER_KEY + this.SOUND_SETTING_PREFS_KEY);

        return ObscuredPrefs.GetBool(key, true);
    }

    //사운드 사용여부를 설정합니다.
    public void SetBool_SoundSetting(bool setting) {
        string key = (this.USER_KEY + this.SOUND_SETTING_PREFS_KEY);

        ObscuredPrefs.SetBool(key, setting);
    }

    //푸시 메세지 설정을 가져옵니다.
    public bool GetBool_NotificationSetting() {
        string key = (this.USER_KEY + this.PUSH_SETTING_PREFS_KEY);

        return ObscuredPrefs.GetBool(key, true);
    }

    //푸시 메세지 설정을 설정합니다.
    public void SetBool_NotificationSetting(bool setting) {
        string key = (this.USER_KEY + this.PUSH_SETTING_PREFS_KEY);

        ObscuredPrefs.SetBool(key, setting);
    }

    //하트 요청 허용 설정을 가져옵니다.
    public bool GetBool_SendHeartSetting() {
        string key = (this.USER_KEY + this.HEART_SETTING_PREFS_KEY);

        return ObscuredPrefs.GetBool(key, true);
    }

    //하트 요청 허용 설정을 설정합니다.
    public void SetBool_SendHeartSetting(bool setting) {
        string key = (this.USER_KEY + this.HEART_SETTING_PREFS_KEY);

        ObscuredPrefs.SetBool(key, setting);
    }

    //가챠 리셋 시간을 가져옵니다.
    public string GetString_GachaRefreshTime() {
        string key = (this.USER_KEY + this.GACHA_REFRESH_PREFS_KEY);

        // With no stored value the current time's ticks are returned, so a missing refresh time
        // reads as "now" rather than as zero.
        return ObscuredPrefs.GetString(key, _GD.I.GetCurrTime().Ticks.ToString());
    }

    //가챠 리셋 시간을 설정합니다.
    public void SetString_GachaRefreshTime(string time) {
        string key = (this.USER_KEY + this.GACHA_REFRESH_PREFS_KEY);

        ObscuredPrefs.SetString(key, time);
    }

    //일별 미션 목록을 가져옵니다.
    public string GetString_MissionValue(int day) {
        string key = (this.USER_KEY + this.MISSION_INFO_PREFS_KEY + day);

        // The stored value is a comma-joined "type,currV,maxV,ts" string, so the default must
        // follow the same four-field layout for callers that split it.
        return ObscuredPrefs.GetString(key, _GD.I.mission_defaultValue);
    }

    //일별 미션 목록을 설정합니다.
    public void SetString_MissionValue(int day, int type, int currV, int maxV, int ts) {
        string key = (this.USER_KEY + this.MISSION_INFO_PREFS_KEY + day);
        // Fields are joined with commas in this fixed order; readers split on commas, so none of
        // these ints may be reordered.
        string val = (type + "," + currV + "," + maxV + "," + ts);

        ObscuredPrefs.SetString(key, val);
    }

    //일별 미션 정보가 있는지 체크합니다.
    public bool CheckString_MissionValue(int day) {
        string key = (this.USER_KEY + this.MISSION_INFO_PREFS_KEY + day);

        return ObscuredPrefs.HasKey(key);
    }

    //일별 미션 보상 개수를 가져옵니다.
    public int GetInt_MissionCount(int day) {
        string key = (this.USER_KEY + this.MISSION_COUNT_PREFS_KEY + day);

        return ObscuredPrefs.GetInt(key, 0);
    }

    //일별 미션 보상 개수를 설정합니다.
    public void SetInt_MissionCount(int day, int count) {
        string key = (this.USER_KEY + this.MISSION_COUNT_PREFS_KEY + day);

        ObscuredPrefs.SetInt(key, count);
    }

    //업적 달성 상태를 가져옵니다.
    public bool GetBool_AchieveState(string achieve) {
        string key = (this.USER_KEY + this.ACHIEVE_STATE_PREFS_KEY + achieve);

        return ObscuredPrefs.GetBool(key, false);
    }

    //업적 달성 상태를 설정합니다.
    public void SetBool_AchieveState(string achieve, bool state) {
        string key = (this.USER_KEY + this.ACHIEVE_STATE_PREFS_KEY + achieve);

        ObscuredPrefs.SetBool(key, state);
    }

    //마지막 하트 사용 시간 재생을 가져옵니다.
    public int GetInt_HeartRegenTime() {
        string key = (this.USER_KEY + this.HEART_REST_TICK_PREFS_KEY);

        // Defaults to the current timestamp, so a user with no saved regen time starts the regen
        // clock now.
        return ObscuredPrefs.GetInt(key, _GD.I.GetCurrTs());
    }

    //마지막 하트 사용 시간 재생을 설정합니다.
    public void SetInt_HeartRegenTime(int time) {
        string key = (this.USER_KEY + this.HEART_REST_TICK_PREFS_KEY);

        ObscuredPrefs.SetInt(key, time);
    }

    //팝업 거절한 공지인지 확인합니다.
    public bool Checkbool_NoticeReject(int seq) {
        string key = (this.USER_KEY + this.NOTICE_READ_T_PREFS_KEY + seq);

        return ObscuredPrefs.HasKey(key);
    }

    //팝업 거절한 공지의 시간을 가져옵니다.
    public int GetInt_NoticeReject(int seq) {
        string key = (this.USER_KEY + this.NOTICE_READ_T_PREFS_KEY + seq);

        // Stores and defaults to a day-of-month, not a full date, so comparisons wrap at month
        // boundaries, e.g. day 31 followed by day 1.
        return ObscuredPrefs.GetInt(key, _GD.I.GetCurrTime().Day);
    }

    //팝업 거절한 공지 시간을 설정합니다.
    public void SetInt_NoticeReject(int seq, int time) {
        string key = (this.USER_KEY + this.NOTICE_READ_T_PREFS_KEY + seq);

        ObscuredPrefs.SetInt(key, time);
    }

    //팝업 거절한 공지 시간을 제거합니다.
    public void DeleteInt_NoticeReject(int seq) {
        string key = (this.USER_KEY + this.NOTICE_READ_T_PREFS_KEY + seq);

        ObscuredPrefs.DeleteKey(key);
    }

    //연속출석 마지막 일자를 가져옵니다.
    public int GetInt_DailyLastLoginDay(int sequence) {
        // Keyed by sequence; the stored value is the step, note the parameter order in the setter
        // is (step, sequence).
        string key = (this.USER_KEY + this.DAILY_LOGIN_PREFS_KEY + sequence);

        return ObscuredPrefs.GetInt(key, 0);
    }

    //연속출석 마지막 일자를 설정 합니다.
    public void SetInt_DailyLastLoginDay(int step, int sequence) {
        string key = (this.USER_KEY + this.DAILY_LOGIN_PREFS_KEY + sequence);

        ObscuredPrefs.SetInt(key, step);
    }

    //연속출석 보상 수령 여부를 가져옵니다.
    public bool GetBool_DailyLoginReward(int day) {
        string key = (this.USER_KEY + this.DAILY_REWARD_PREFS_KEY + day);

        return ObscuredPrefs.GetBool(key, false);
    }

    //연속출석 보상 수령 여부를 저장 합니다.
    public void SetBool_DailyLoginReward(int day, bool state) {
        string key = (this.USER_KEY + this.DAILY_REWARD_PREFS_KEY + day);

        ObscuredPrefs.SetBool(key, state);
    }

    //마지막 접속 일(출석이랑은 다름)을 가져옵니다.
    public int GetInt_LastLoginDay() {
        string key = (this.USER_KEY + this.LAST_LOGIN_DAY_PREFS_KEY);

        // Day-of-month only; defaults to today so a first run does not look like a new day.
        return ObscuredPrefs.GetInt(key, _GD.I.GetCurrTime().Day);
    }

    //마지막 접속 일(출석이랑은 다름)을 저장합니다.
    public void SetInt_LastLoginDay(int day) {
        string key = (this.USER_KEY + this.LAST_LOGIN_DAY_PREFS_KEY);

        ObscuredPrefs.SetInt(key, day);
    }

    //대상 회원번호의 하트 보낸 시간이 존재하는지 확인합니다.
    public bool CheckInt_SendHeartRestTs(string friendSno) {
        string key = (this.USER_KEY + this.HEART_SEND_PREFS_KEY + friendSno);

        return ObscuredPrefs.HasKey(key);
    }

    //대상 회원번호의 하트를 보낸 시간을 가져옵니다.
    public int GetInt_SendHeartRestTs(string friendSno) {
        string key = (this.USER_KEY + this.HEART_SEND_PREFS_KEY + friendSno);

        // No default given, so an absent key yields the library's default; call
        // CheckInt_SendHeartRestTs first to tell "never sent" from a real value.
        return ObscuredPrefs.GetInt(key);
    }

    //대상 회원번호의 하트를 보낸 시간을 설정합니다.
    public void SetInt_SendHeartRestTs(string friendSno, int Ts) {
        string key = (this.USER_KEY + this.HEART_SEND_PREFS_KEY + friendSno);

        ObscuredPrefs.SetInt(key, Ts);
    }

    //대상 회원번호의 하트를 보낸 시간을 제거합니다.
    public void DeleteInt_SendHeartRestTs(string friendSno) {
        string key = (this.USER_KEY + this.HEART_SEND_PREFS_KEY + friendSno);

        ObscuredPrefs.DeleteKey(key);
    }

    //대상 회원번호의 하트 요청 시간이 존재하는지 확인합니다.
    public bool CheckInt_RequestHeartRestTs(string friendSno) {
        string key = (this.USER_KEY + this.HEART_REQUEST_PREFS_KEY + friendSno);

        return ObscuredPrefs.HasKey(key);
    }

    //대상 회원번호의 하트를 요청한 시간을 가져옵니다.
    public int GetInt_RequestHeartRestTs(string friendSno) {
        string key = (this.USER_KEY + this.HEART_REQUEST_PREFS_KEY + friendSno);

        return ObscuredPrefs.GetInt(key, 0);
    }

    //대상 회원번호의 하트를 요청한 시간을 설정합니다.
    public void SetInt_RequestHeartRestTs(string friendSno, int Ts) {
        string key = (this.USER_KEY + this.HEART_REQUEST_PREFS_KEY + friendSno);

        ObscuredPrefs.SetInt(key, Ts);
    }

    //대상 회원번호의 하트 요청 시간을 제거합니다.
    public void DeleteInt_RequestHeartRestTs(string friendSno) {
        string key = (this.USER_KEY + this.HEART_REQUEST_PREFS_KEY + friendSno);

        ObscuredPrefs.DeleteKey(key);
    }

    //애드엑스 이벤트를 보냈는지 여부를 가져옵니다.
    public bool GetBool_isFirstAdxEvent(string eventName) {
        // Ad event keys skip USER_KEY, so a sent event is remembered per device, not per account.
        string key = (this.ADX_EVENT_PREFS_KEY + eventName);

        return ObscuredPrefs.GetBool(key);
    }

    //애드엑스 이벤트를 보냈는지 여부를 설정합니다.
    public void SetBool_isFirstAdxEvent(string eventName, bool state) {
        string key = (this.ADX_EVENT_PREFS_KEY + eventName);

        ObscuredPrefs.SetBool(key, state);
    }

    //아이템 사용량 이벤트 횟수를 가져옵니다.
    public int GetInt_AdxItemUsageEvent(string eventName) {
        // Shares ADX_EVENT_PREFS_KEY with the bool flags; an event name used for both would
        // collide in one key.
        string key = (this.ADX_EVENT_PREFS_KEY + eventName);

        return ObscuredPrefs.GetInt(key, 0);
    }

    //아이템 사용량 이벤트 횟수를 카운트합니다.<- 1을 더합니다.
    public void AddInt_AdxItemUsageEvent(string eventName) {
        string key = (this.ADX_EVENT_PREFS_KEY + eventName);
        int value = this.GetInt_AdxItemUsageEvent(eventName) + 1;

        ObscuredPrefs.SetInt(key, value);
    }

    //HSP 이용약관 타사광고 동의 여부를 가져옵니다.
    public bool GetBool_HSPTermsState() {
        // Device-wide, like the login type.
        string key = this.HSP_TERMS_PREFS_KEY;

        return ObscuredPrefs.GetBool(key, false);
    }

    //HSP 이용약관 타사광고 동의 여부를 설정합니다.
    public void SetBool_HSPTermsState(bool state) {
        string key = this.HSP_TERMS_PREFS_KEY;

        ObscuredPrefs.SetBool(key, state);
    }

    /*########################################################################*/

    //아이템 선물 데이터가 있는지 체크합니다.
    public bool CheckString_DeliveryData() {
        // Holds one pending gift payload per user; callers should delete it after delivering it so
        // it is not granted twice.
        string key = (this.USER_KEY + this.ITEM_DE_DATA_PREFS_KEY);
        
        return ObscuredPrefs.HasKey(key);
    }

    //아이템 선물 데이터를 가져옵니다.
    public string GetString_DeliveryData() {
        string key = (this.USER_KEY + this.ITEM_DE_DATA_PREFS_KEY);

        return ObscuredPrefs.GetString(key);
    }

    //아이템 선물 데이터를 설정합니다.
    public void SetString_DeliveryData(string data) {
        string key = (this.USER_KEY + this.ITEM_DE_DATA_PREFS_KEY);

        ObscuredPrefs.SetString(key, data);
    }

    //아이템 선물 데이터를 제거합니다.
    public void DeleteString_DeliveryData() {
        string key = (this.USER_KEY + this.ITEM_DE_DATA_PREFS_KEY);

        ObscuredPrefs.DeleteKey(key);
    }
}
