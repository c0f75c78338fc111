using UnityEngine;

public class CloseFogControl : MonoBehaviour
{

    public PanelControl panelControl;
    public GameObject controlFog;
	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// NGUI click callback that only records which fog object the panel control treats as current.
    /// </summary>
    void OnClick()
    {
        panelControl.currentFog = controlFog;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
