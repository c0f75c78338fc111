using UnityEngine;

public class Common 
{
    /* 카카오 개발자 사이트의 REST API 키 */
    public static readonly string KAKAO_CLIENT_ID = "YOUR_KAKAO_CLIENT_ID";
    /// <summary>
    /// Both keys are static readonly, set when the class loads and never reassigned.
    /// </summary>
    public static readonly string KAKAO_CLIENT_SECRET = "YOUR_KAKAO_CLIENT_SECRET";
}
