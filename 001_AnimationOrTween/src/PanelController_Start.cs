using UnityEngine;

/// <summary>
/// The pre-run panel where items are equipped (ItemSlotInfo rows), with the chosen item's name and
/// effect.
/// </summary>
public class PanelController_Start : MonoBehaviour
{
	static PanelController_Start _instance;
	public static PanelController_Start Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PanelController_Start ) ) as PanelController_Start;
			}
			return _instance;
		}
	}

	[SerializeField] GameObject obj_StartPanel;
	[SerializeField] UILabel label_ItemName;
	[SerializeField] UILabel label_ItemEffect;

	// 로비에 들어오면 저장된 아이템 설정대로 다시 장착한다 (보유 아이템 또는 코인 사용).
	void Start()
	{
		foreach (ItemSlotInfo slot in obj_StartPanel.GetComponentsInChildren<ItemSlotInfo>())
		{
			slot.InitThisItemSlot();
		}
	}

	public void Set_DescriptionPanel(ITEM_STATE item)
	{
		label_ItemName.text = _GD.I.itemName[(int)item];
		label_ItemEffect.text = _GD.I.itemEffect[(int)item];
	}

	// 뽑기 패널로 가기 전에 닫는다. 뽑기 패널은 PanelController_Gacha 가 연다.
	public void Exit_toGacha()
	{
		obj_StartPanel.SetActive(false);
	}

	// 게임 시작: 장착한 아이템을 싣고 인게임으로. 끝나면 GameManager 가 Shop 으로 돌아와 결과를 보여준다.
	public void Start_Game()
	{
		for(int i = 0; i < _GD.I.equipItem.Length; i++)
		{
			_GD.I.equipItem[i] = _LD.I.GetBool_ItemSetting((ITEM_STATE)i) ? 1 : 0;
		}
		_GD.I.ingamePauseMainmenu = false;
		_GD.I.result_fromMainGame = true;
		Application.LoadLevel("InGame");
	}
}
