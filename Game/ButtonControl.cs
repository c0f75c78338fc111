/*
 * Tracks one currently shown animated panel and toggles a set of UI buttons. AnimControl
 * re-enables every non-null button, hides the previous panel when a different one takes over, and
 * then records the new panel and clip name. DisableBtn turns the same buttons off.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour
{
    public UIButton[] btns;
    public Animation currentGo;
    UIPlayAnimation btnPlayAnimation;

    public string currentClip;
    // Use this for initialization
    void Start()
    {
        btnPlayAnimation = GetComponent<UIPlayAnimation>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DisableBtn()
    {
            for (int i = 0; i < btns.Length; i++)
            {
                if (btns[i] == null) continue;
                btns[i].isEnabled = false;
            }
     }
    
    public void AnimControl(Animation anim,string clipName)
    {
        EnableBtn();
        // The old panel is hidden only when one is tracked, it differs from the new one, and
        // neither is named "Center"; currentClip still holds the old panel's clip here.
        if (currentGo != anim && currentGo != null && anim.name != "Center" && currentGo.name != "Center")
        {
            ReversePanel();
        }
    

        currentGo = anim;
        currentClip = clipName;
    }

    void ReversePanel()
    {
        if (currentClip == "PanelMove")
        {
            currentGo.transform.localPosition = new Vector3(0, -1400, 0);
        }
        else
        {
            currentGo.transform.localPosition = new Vector3(-1400, 0, 0);
        }
        NGUITools.SetActive(currentGo.gameObject, false);
    }

    public void EnableBtn()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            if (btns[i] == null) continue;
            btns[i].isEnabled = true;
        }
        
    }
}
