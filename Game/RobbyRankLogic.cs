/*
 * Holds lobby ranking page, paging and refresh settings, and initialises the friend scroll one
 * frame after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebDBNetwork;
using LitJson;

public class RobbyRankLogic : WebDBMonoBehaviour
{
    public int rankPage = 1;
    public bool isBestInvite;
    public bool isWeeklyBest;

    public bool isDoneListInit;

    //Friend & Rank Config
    public FriendScroll friendScroll;
    public int defRankPerPage = 10;
    public int rankPerPage;
    public float rankRefreshTime = 5f;

    bool isAPILoading;
    bool isAPILoading2;

    List<object> ranksObject;
    JsonData dataRanks;
    public int hitMeRankPage = 0;
    public int totalPageCount = 0;

    public int hitMeRankSkipPg = 20;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(DefaultInit());
    }

    IEnumerator DefaultInit()
    {
        // Waiting one frame lets components finish their own Start before friendScroll.SetInit
        // runs.
        yield return null;
        friendScroll.SetInit();
    }
    

}
