/*
 * Shows daily bonus marks. Start and ResetTurn make every mark almost transparent, and ResetTurn
 * also snaps the reset objects back to the origin and unit scale. OnClickChange hides the skip
 * background and flashes the mark at forCheckdataDaily minus two, fading it out while doubling its
 * scale.
 */
using UnityEngine;

public class UIDailyBonusCheck: MonoBehaviour {

    public UISprite[] daily;

    public FindCheckDaily findchk;
    public GameObject skipbg;
    public GameObject[] reset;
    public int maxTurn;

    // Use this for initialization
    void Start()
    {
        foreach(UISprite sp in daily)
        {
            sp.color = new Color(1, 1, 1, .01f);
        }
        // For example, a forCheckdataDaily of 3 selects daily[1].
        maxTurn = findchk.forCheckdataDaily - 2;
    }
    public void ResetTurn()
    {
        foreach (UISprite sp in daily)
        {
            sp.color = new Color(1, 1, 1, .01f);
        }
        foreach (GameObject go in reset)
        {
            TweenPosition.Begin(go, .01f, new Vector3(0, 0, 0));
            TweenScale.Begin(go, .01f, new Vector3(1, 1, 1));
        }
    }
    public void OnClickChange()
    {
        skipbg.SetActive(false);
        maxTurn = findchk.forCheckdataDaily -2;
        daily[maxTurn].color = new Color(1, 1, 1, 1f);
        TweenAlpha.Begin(daily[maxTurn].gameObject, 1f, 0);
        TweenScale.Begin(daily[maxTurn].gameObject, 1f, new Vector3(2, 2, 2));

    }
}
