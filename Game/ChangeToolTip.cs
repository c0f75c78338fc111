/*
 * Shows a random tooltip message beside a random character sprite each time this label's object
 * becomes active. Start loads the strings and font once; Update picks a new message and sprite on
 * the first frame after activation, and tipShown is cleared on disable so the next activation
 * picks again.
 */
using UnityEngine;

public class ChangeToolTip : MonoBehaviour
{

    public UISprite sp_char;
    bool tipShown;
    /// <summary>
    /// Start fills this from the keys msg_ToolTip_0 to msg_ToolTip_11, so the array length sets how
    /// many keys are read.
    /// </summary>
    string[] tooltip = new string[12];

    string[] charbtn = new string[]{
		"c000_Btn", "c010_Btn", "c020_Btn", "c030_Btn", "c040_Btn",
		"c050_Btn", "c060_Btn", "c070_Btn", "c080_Btn", "c090_Btn",
		"c100_Btn", "c110_Btn", "c120_Btn", "c130_Btn", "c140_Btn",
		"c150_Btn", "c160_Btn", "c170_Btn", "c180_Btn", "c190_Btn", "c200_Btn", "c210_Btn"
	};

	void Start()
	{
		_IDM.I.DataLoad();
		gameObject.GetComponent<UILabel>().bitmapFont = _IDM.I.getFont();
		for(int i = 0; i < tooltip.Length; i++){
			tooltip[i] = _IDM.I.getString("msg_ToolTip_"+i);
        }
	}

    void Update()
    {
        if (gameObject.activeSelf && !tipShown)
        {
            tipShown = true;
            gameObject.GetComponent<UILabel>().text = tooltip[Random.Range(0, tooltip.Length)];
            sp_char.spriteName = charbtn[Random.Range(0, charbtn.Length)];
            sp_char.MakePixelPerfect();
        }

        if (!gameObject.activeSelf && tipShown)
            tipShown = false;
    }

    // Update does not run while inactive, so the flag is cleared here.
    void OnDisable()
    {
        tipShown = false;
    }
}
