/*
 * On click, sets the shop panel's willReset flag.
 */
using UnityEngine;

public class DeactivateBtn : MonoBehaviour
{
    public findChkbox shopPanel;
    void OnClick()
    {
        shopPanel.willReset = true;
    }

}
