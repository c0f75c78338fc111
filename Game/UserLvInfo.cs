using UnityEngine;
using System;

[System.Serializable]
public class ComboBubbleInterval : System.Object
{
    //제한 시작 인덱스
    public int limitedLv;
    //지정된 인덱스에서 파스텔 코인까지 간격
    public float moreDistance;
}
[System.Serializable]
public class DefaultSpeed : System.Object
{
    public int limitedLv;
    /// <summary>
    /// A list of speeds, where ComboBubbleInterval holds a single distance.
    /// </summary>
    public float[] defaultSpeed;
}
