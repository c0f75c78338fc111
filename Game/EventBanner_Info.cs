using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Event banner entry with URLs and its active window in second timestamps. ObscuredInt and
/// ObscuredString keep values encrypted in memory.
/// </summary>
public class EventBanner_Info
{
    // 우리 서버에서 테이블 순서대로 나올 때 사용하던 번호, 우리 서버 내부에서 사용하는 번호는 별도 존재함.
    public ObscuredInt seq_number;
    public ObscuredString imageUrl;
    public ObscuredString bannerUrl;
    public ObscuredString linkUrl;

    public ObscuredInt startTs;
    public ObscuredInt endTs;

    // Event Banner 용으로만 쓰인다.
    public Texture2D imageTexture;
    public Texture2D bannerTexture;

    /// <summary>
    /// Everything starts empty or zero, and textures stay null until loaded.
    /// </summary>
    public EventBanner_Info()
    {
        seq_number = 0;
        imageUrl = string.Empty;
        bannerUrl = string.Empty;
        linkUrl = string.Empty;
        startTs = 0;
        endTs = 0;

        imageTexture = null;
        bannerTexture = null;
    }
}
