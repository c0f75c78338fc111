/*
 * Keeps the logged-in player's profile and turns it to and from the JSON extra-data string carried
 * on an HSP score. Set_ExtraFromHsp parses that string through LitJson into a flat ExtraData,
 * copies it into User and FBUser, and turns 0/1 ints into bools. Get_ExtraFromData and
 * Get_ExtraJSONFromData run the same mapping in reverse. FBUser can also be filled straight from a
 * Facebook JSON node, and Set_ExtraFromTemp fills User with random values.
 */
using System;
using UnityEngine;
using static HSPCore;


/// <summary>
/// 고정 유저에게 저장할 엑스트라 데이터.
/// </summary>
[Serializable]
public class ExtraData {

    /// <summary>
    /// LitJson maps public fields by name, so these field names are the JSON keys; renaming one
    /// stops already stored strings from filling it.
    /// </summary>
    public string fbID;
    public string fbnick;
    public string fbUrl;
    public int bScore;
    public int bCombo;
    public string combine;
    public string flag;
    public string nick;
    /// <summary>
    /// Reject and the four tutorial ints act as flags: reading treats any nonzero value as true,
    /// and writing stores only 0 or 1.
    /// </summary>
    public int reject;
    public string myChar;
    public int cTuto;
    public int dTuto;
    public int mTuto;
    public int inTuto;

    /// <summary>
    /// 초기 생성자
    /// </summary>
    public ExtraData() {
        this.fbID = string.Empty;
        this.fbnick = string.Empty;
        this.fbUrl = string.Empty;

        this.bScore = 0;
        this.bCombo = 0;

        //기본 캐릭터 조합을 정해줍니다.
        this.combine = "c000,c010,c020,c030,c040";
        this.flag = string.Empty;
        this.nick = string.Empty;
        this.reject = 0;
        this.myChar = "c000"; //첫 캐릭터 c000이 설정되는 부분.

        this.cTuto = 0;
        this.dTuto = 0;
        this.mTuto = 0;
        this.inTuto = 0;
    }
}

/// <summary>
/// 페이스북 유저 정보를 저장할 클래스. 
/// </summary>
[Serializable]
public class FBUser {

    public string fb_ID;       // 페이스북 ID
    public string fb_nick;     // 페이스북 닉네임
    public string fb_Url;      // 페이스북 프로필 사진 URL
    /// <summary>
    /// Only Set_FBDataFromJSON sets this to true; Set_ExtraFromHsp fills the three Facebook fields
    /// without touching it, because ExtraData has no such flag.
    /// </summary>
    public bool completeFacebookData;  // 페이스북 정보 저장 여부

    /// <summary>
    /// Initializes a new instance of the FBUser class.
    /// </summary>
    public FBUser() {
        this.fb_ID = string.Empty;
        this.fb_nick = string.Empty;
        this.fb_Url = string.Empty;

        this.completeFacebookData = false;
    }

    /// <summary>
    /// Sets the F b_ user data from JS.
    /// </summary>
    /// <param name="root">Root.</param>
    public void Set_FBDataFromJSON(SimpleJSON.JSONNode root) {

        this.fb_ID = root["id"].Value;
        this.fb_nick = root["name"].Value;
        this.fb_Url = root["picture"]["data"]["url"].Value;
        this.completeFacebookData = true;
    }
}

/// <summary>
/// 로그인한 유저의 정보를 저장하는 클래스.
/// </summary>
[Serializable]
public class User {

    public FBUser fb_Data;

    /// <summary>
    /// Obscured types convert implicitly from and to plain values, which lets the constructor
    /// assign 0 and Get_ExtraFromData copy them into int fields.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt hsp_rank;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt hsp_bestScore;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong hsp_userSNO;
    public bool hsp_rejectHeart;
    public string hsp_myCharName;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt gs_bestScore;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt gs_bestCombo;
    /// <summary>
    /// This field has no counterpart in ExtraData, so it is neither loaded from nor saved to the
    /// extra string.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt gs_bestDistance;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString gs_combinations;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString gs_flag;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString gs_nickName;

    public bool clear_CharTuto;
    public bool clear_DrawTuto;
    public bool clear_ModeTuto;
    public bool clear_inGameTuto;


    // 엑스트라 레코드 데이터 있음[하트보내기 수락 여부 / 팀초기 닉네임] 스테이터스 값은 있을수도, 있을 수도 없기 때문에, 어쩔 수 없음.
    public bool completeExtraData;

    /// <summary>
    /// 초기 생성자
    /// </summary>
    public User() {
        this.fb_Data = new FBUser();

        this.hsp_rank = 0;
        this.hsp_bestScore = 0;
        this.hsp_userSNO = 0L;
        this.hsp_rejectHeart = false;
        this.hsp_myCharName = "c000";

        this.gs_bestScore = 0;
        this.gs_bestCombo = 0;
        this.gs_bestDistance = 0;
        this.gs_combinations = "c000,c010,c020,c030,c040";
        this.gs_flag = string.Empty;
        this.gs_nickName = string.Empty;

        this.clear_CharTuto = false;
        this.clear_DrawTuto = false;
        this.clear_ModeTuto = false;
        this.clear_inGameTuto = false;

        this.completeExtraData = false;
    }

    /// <summary>
    /// HSP 로 부터 받은 엑스트라 값 처리.
    /// </summary>
    /// <param name="score">Score.</param>
    public void Set_ExtraFromHsp(HSPScore score) {

        // A null extra string or malformed JSON throws here and lands in the catch, which leaves
        // every profile field as it was except member number and score.
        try {
            this.hsp_userSNO = score.GetMemberNo();
            this.hsp_bestScore = (int)score.GetScore();

            string extra = score.GetExtraData();
            ExtraData saveExtra = new ExtraData();

            // An empty string skips parsing, so all fields other than member number and score keep
            // their current values.
            if (extra.Length > 0) {
                // The parsed object replaces the default instance; keys absent from the JSON keep
                // the ExtraData constructor defaults.
                saveExtra = LitJson.JsonMapper.ToObject<ExtraData>(extra);

                this.fb_Data.fb_ID = saveExtra.fbID;
                this.fb_Data.fb_nick = saveExtra.fbnick;
                this.fb_Data.fb_Url = saveExtra.fbUrl;
                this.gs_bestScore = saveExtra.bScore;
                this.gs_bestCombo = saveExtra.bCombo;
                this.gs_combinations = saveExtra.combine;
                this.gs_flag = saveExtra.flag;
                this.gs_nickName = saveExtra.nick;
                // For example, a stored reject of 2 also reads as true.
                this.hsp_rejectHeart = saveExtra.reject == 0 ? false : true;
                this.hsp_myCharName = saveExtra.myChar;

                this.clear_CharTuto = saveExtra.cTuto == 0 ? false : true;
                this.clear_DrawTuto = saveExtra.dTuto == 0 ? false : true;
                this.clear_ModeTuto = saveExtra.mTuto == 0 ? false : true;
                this.clear_inGameTuto = saveExtra.inTuto == 0 ? false : true;

                this.completeExtraData = true;

            } else {
                this.completeExtraData = false;
            }

        } catch (Exception) {
            // These repeat the first two steps; if GetMemberNo or GetScore itself threw, they
            // throw again out of the method.
            this.hsp_userSNO = score.GetMemberNo();
            this.hsp_bestScore = (int)score.GetScore();
            this.completeExtraData = false;
        }

        return;
    }

    /// <summary>
    /// 에디터에서 임시로 저장하기 위한 함수.
    /// </summary>
    /// <param name="num">Number.</param>
    public void Set_ExtraFromTemp(long num) {
        // The member number is a fixed base plus num, so distinct num values give distinct
        // numbers.
        this.hsp_userSNO = long.Parse("100000000000000") + num;
        // Unity's integer Random.Range excludes the upper bound, so the score lies in 0 to
        // 29,999,999 and the combo below lies in 0 to 998.
        this.hsp_bestScore = UnityEngine.Random.Range(0, 30000000);

        this.fb_Data.fb_nick = "Temp_World_" + num;
        this.fb_Data.fb_Url = "https://profile-images.example/p50x50/temp_profile.jpg";

        this.gs_bestScore = this.hsp_bestScore;
        this.gs_bestCombo = UnityEngine.Random.Range(0, 999);
        this.gs_combinations = "c000,c010,c020,c030,c040";
        this.hsp_rejectHeart = false;
        this.hsp_myCharName = "c010";
        // This is marked complete even though nothing was parsed; fb_ID, flag, nick and the
        // tutorial flags keep whatever they held.
        this.completeExtraData = true;
    }

    /// <summary>
    /// 외부로, HSP 스코어로 로우 엑스트라 데이터를 변환하려는 목적의 함수.
    /// </summary>
    /// <returns>The exter from data.</returns>
    public ExtraData Get_ExtraFromData() {

        // Each bool becomes 0 or 1, so passing the result back through Set_ExtraFromHsp restores
        // the same bools.
        return new ExtraData {
            fbID = this.fb_Data.fb_ID,
            fbnick = this.fb_Data.fb_nick,
            fbUrl = this.fb_Data.fb_Url,
            bScore = this.gs_bestScore,
            bCombo = this.gs_bestCombo,
            combine = this.gs_combinations,
            flag = this.gs_flag,
            nick = this.gs_nickName,
            reject = this.hsp_rejectHeart == false ? 0 : 1,
            myChar = this.hsp_myCharName,
            cTuto = this.clear_CharTuto == false ? 0 : 1,
            dTuto = this.clear_DrawTuto == false ? 0 : 1,
            mTuto = this.clear_ModeTuto == false ? 0 : 1,
            inTuto = this.clear_inGameTuto == false ? 0 : 1
        };
    }

    /// <summary>
    /// Produces the string that Set_ExtraFromHsp reads back.
    /// </summary>
    public string Get_ExtraJSONFromData() {
        return LitJson.JsonMapper.ToJson(this.Get_ExtraFromData());
    }
}
