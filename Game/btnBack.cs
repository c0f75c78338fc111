/*
 * Clicking sets the name of tempBtn's current GameObject to null.
 */
using UnityEngine;

public class btnBack : MonoBehaviour
{
    public ButtonControl tempBtn;
    void Start()
    {
            
    }

    void OnClick()
    {
        tempBtn.currentGo.name = null;
    }

    void Update()
    {
            
    }
}
