using UnityEngine;

/// <summary>
/// The Facebook friend invite panel.
/// </summary>
public class PanelController_Invite : MonoBehaviour
{
	static PanelController_Invite _instance;
	public static PanelController_Invite Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PanelController_Invite ) ) as PanelController_Invite;
			}
			return _instance;
		}
	}

	[SerializeField] GameObject obj_InvitePanel;

	public void Start_InvitePanelFromPopup()
	{
		obj_InvitePanel.SetActive(true);
	}
}
