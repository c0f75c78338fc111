/*
 * Holds the player's currencies, progress, rankings and social lists as ObscuredTypes from the
 * anti-cheat library, with helpers that reset them and look up or move friends. Friends known only
 * through Facebook sit in friendUserList until an SNO is known, then move into appFriendUserList,
 * which score updates and nickname lookups search by SNO. The character, costume and item arrays
 * have no initializer, so clearAllUserData must run before they are indexed.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class _UserData
{
    public ObscuredFloat myExp;
    public ObscuredInt myExpLv;
    public ObscuredInt myJewel;
    public ObscuredInt myCoin;
    public ObscuredInt mySocialPoint;
    public ObscuredInt myHeart;
    public ObscuredString myNickName;
    public ObscuredString myFlag;
    public ObscuredInt[] myCharLv;
    /// <summary>
    /// Indexed [character, slot], with five slots per character.
    /// </summary>
    public ObscuredInt[,] myCostume;
    public ObscuredInt[] myItem;

    public ObscuredInt achievePlayCount;
    public ObscuredInt achieveDistance;
    public ObscuredInt achieveCombo;
    public ObscuredInt achieveSpGacha;
    public ObscuredInt achieveCoinGacha;
    public ObscuredString achieveData;

    public ObscuredInt userFriendRank;
    public ObscuredInt userWorldRank;

    public ObscuredInt friendsCount;
    public ObscuredInt appFriendsCount;
    public ObscuredInt worldRankUserCount;

    public User localUserData = new User();
    public List<FBUser> friendUserList = new List<FBUser>();
    public List<User> appFriendUserList = new List<User>();
    public List<User> worldRankUserList = new List<User>();
    public List<User> requestHeartFriends = new List<User>();
    public List<string> inviteFriends = new List<string>();
    public Dictionary<string, Texture2D> profileImageDic = new Dictionary<string, Texture2D>();

    public void clearAllUserData()
    {
        myExp = 0.0f;
        myExpLv = 0;
        myJewel = 0;
        myCoin = 0;
        mySocialPoint = 0;
        myHeart = 0;
        myFlag = string.Empty;
        myNickName = string.Empty;

        // Array sizes come from _GD.I at the time of the call, and the loops below then assign
        // zero to each slot.
        myCharLv = new ObscuredInt[_GD.I.CHAR_COUNT];
        myCostume = new ObscuredInt[_GD.I.CHAR_COUNT, 5];
        myItem = new ObscuredInt[_GD.I.itemIndex.Length];

        for (int i = 0; i < myCharLv.Length; i++)
        {
            myCharLv[i] = 0;
        }

        for (int i = 0; i < _GD.I.CHAR_COUNT; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                myCostume[i, j] = 0;
            }
        }

        for (int i = 0; i < myItem.Length; i++)
        {
            myItem[i] = 0;
        }

        achievePlayCount = 0;
        achieveDistance = 0;
        achieveCombo = 0;
        achieveSpGacha = 0;
        achieveCoinGacha = 0;
        achieveData = string.Empty;

        userFriendRank = 0;
        userWorldRank = 0;

        friendsCount = 0;
        appFriendsCount = 0;
        worldRankUserCount = 0;

        // localUserData is replaced, but the lists and dictionary are emptied in place, so
        // references held elsewhere stay attached to them.
        localUserData = new User();
        friendUserList.Clear();
        appFriendUserList.Clear();
        worldRankUserList.Clear();
        requestHeartFriends.Clear();
        inviteFriends.Clear();
        profileImageDic.Clear();
    }

    /// <summary>
    /// Picks the world ranking list when isWorld is true, else app friends; index is not
    /// range-checked, so an out-of-range value throws from the List indexer.
    /// </summary>
    public User getFriendData(bool isWorld, int index)
    {
        if (!isWorld)
        {
            return appFriendUserList[index];
        }
        else
        {
            return worldRankUserList[index];
        }
    }

    /// <summary>
    /// Compares each friend's SNO as text with sno and returns the first match; with no match it
    /// logs an error and returns a new empty User instead of null.
    /// </summary>
    public User getSNOMatchAppFriendData(string sno)
    {
        for (int i = 0; i < appFriendUserList.Count; i++)
        {
            if (appFriendUserList[i].hsp_userSNO.ToString() == sno) { Debug.Log("FRIEND_WAS_NOT_NULL"); return appFriendUserList[i]; }
        }

        Debug.LogError("FRIEND_WAS_NULL");
        return new User();
    }

    /// <summary>
    /// Same search, returning the match's Facebook nickname, or an empty string after logging an
    /// error.
    /// </summary>
    public string getSNOMatchAppFriendNickName(string sno)
    {
        for (int i = 0; i < appFriendUserList.Count; i++)
        {
            if (appFriendUserList[i].hsp_userSNO.ToString() == sno) { Debug.Log("FRIEND_WAS_NOT_NULL"); return appFriendUserList[i].fb_Data.fb_nick; }
        }

        Debug.LogError("FRIEND_WAS_NULL");
        return string.Empty;
    }

    /// <summary>
    /// Finds the first Facebook friend with FbID, copies its ID, nickname and URL into a new User
    /// marked complete with SNO, appends it to the app friends and removes the old entry. With SNO
    /// zero or below, or no match, nothing changes.
    /// </summary>
    public void Set_HSPSigningFacebook(string FbID, long SNO)
    {
        bool isNeedMove = false;
        int currentUserIndex = 0;
        for (int i = 0; i < _UD.I.friendUserList.Count; i++)
        {
            if (_UD.I.friendUserList[i].fb_ID == FbID && SNO > 0)
            {
                isNeedMove = true;
                currentUserIndex = i;
                break;
            }
        }

        if (isNeedMove)
        {
            User newHSPUser = new User();
            newHSPUser.fb_Data.fb_ID = friendUserList[currentUserIndex].fb_ID;
            newHSPUser.fb_Data.fb_nick = friendUserList[currentUserIndex].fb_nick;
            newHSPUser.fb_Data.fb_Url = friendUserList[currentUserIndex].fb_Url;
            newHSPUser.fb_Data.completeFacebookData = true;
            newHSPUser.hsp_userSNO = SNO;

            _UD.I.appFriendUserList.Add(newHSPUser);
            _UD.I.friendUserList.RemoveAt(currentUserIndex);
        }
    }

    /// <summary>
    /// Updates every app friend whose SNO equals the score's member number; scores matching no one
    /// are ignored.
    /// </summary>
    public void setAppFriendsHSPScoreData(HSPScore score)
    {
        for (int i = 0; i < appFriendUserList.Count; i++)
        {
            if (appFriendUserList[i].hsp_userSNO == score.GetMemberNo())
            {
                appFriendUserList[i].Set_ExtraFromHsp(score);
            }
        }
    }

    /// <summary>
    /// Removes only the first entry sharing the local user's SNO; breaking after RemoveAt avoids
    /// continuing over shifted indices.
    /// </summary>
    public void removeUserFromAppFriendList()
    {
        for (int i = 0; i < appFriendUserList.Count; i++)
        {
            if (appFriendUserList[i].hsp_userSNO == localUserData.hsp_userSNO) { appFriendUserList.RemoveAt(i); break; }
        }
    }
}
