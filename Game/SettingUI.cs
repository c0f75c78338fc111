/*
 * References for the settings screen: sound and music toggles, a social button, reset panel
 * controls, a drag panel and a button animator.
 */
using UnityEngine;

public class SettingUI
{
    public UIButton onBgmBtn;
    public UIButton onSoundBtn;

    public UIButton onTwitterBtn;
    public GameObject resetPannel;
    public UILabel resetLabel;
    public UIButton resetBtn;
    public GameObject button_panel;
    public UIDragPanel robby_drag;
    public Animator buttonAnime;

}
