/*
 * Checks every toggle in selectBoxes whenever the object is enabled; the first enable runs before
 * Start, so it uses the serialized array, not the collected children.
 */
using UnityEngine;

public class findChkbox : MonoBehaviour
{
    public UIToggle[] selectBoxes;
    public bool willReset;

    void Start()
    {
        selectBoxes = gameObject.GetComponentsInChildren<UIToggle>();
    }

    public void ClickToReset()
    {
        foreach (UIToggle tog in selectBoxes)
        {
            tog.isChecked = true;
        }
    }
    void OnEnable()
    {
        ClickToReset();
    }
    void Update()
    {
        
    }
}
