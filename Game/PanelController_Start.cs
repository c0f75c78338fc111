using UnityEngine;
using LitJson;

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

	// 아이템 패널을 열면 저장된 아이템 설정대로 다시 장착한다 (보유 아이템 또는 코인 사용).
	public void Refresh_StartPanel()
	{
		obj_StartPanel.SetActive(true);
		foreach (ItemSlotInfo slot in obj_StartPanel.GetComponentsInChildren<ItemSlotInfo>())
		{
			slot.InitThisItemSlot();
		}
	}

	// 게임을 시작하지 않고 닫으면 장착한 아이템을 돌려준다. 아이템 설정은 남는다.
	public void Exit_StartPanel()
	{
		foreach (ItemSlotInfo slot in obj_StartPanel.GetComponentsInChildren<ItemSlotInfo>())
		{
			slot.ReleaseThisItemSlot();
		}
		obj_StartPanel.SetActive(false);
	}

	public void Set_DescriptionPanel(ITEM_STATE item)
	{
		label_ItemName.text = _GD.I.itemName[(int)item];
		label_ItemEffect.text = _GD.I.itemEffect[(int)item];
	}

	// 뽑기 패널로 가기 전에 닫는다. 뽑기 패널은 PanelController_Gacha 가 연다.
	public void Exit_toGacha()
	{
		Exit_StartPanel();
	}

	// 게임 시작: 저장된 스타팅 캐릭터와 코스튬, 장착한 아이템을 싣고 인게임으로. 인게임 튜토리얼을 마치지
	// 않은 플레이어는 튜토리얼부터. 끝나면 GameManager 가 Shop 으로 돌아와 결과를 보여준다.
	public void Start_Game()
	{
		_GD.I.ingameTutoTotal = !_UD.I.localUserData.clear_inGameTuto;
		// 튜토리얼은 기본 캐릭터(0~4)와 기본 코스튬으로 달린다 (IngameUiManager 가 그렇게 그린다)
		for(int i = 0; i < _GD.I.run_startingMember.Length; i++)
		{
			_GD.I.run_startingMember[i] = _GD.I.ingameTutoTotal ? i : _LD.I.GetNum_Starting(i);
			_GD.I.run_startingCostume[i] = _GD.I.ingameTutoTotal ? 0 : _LD.I.GetNum_CharCostume(_GD.I.C_Info[_GD.I.run_startingMember[i]].sprite);
		}
		for(int i = 0; i < _GD.I.equipItem.Length; i++)
		{
			_GD.I.equipItem[i] = _LD.I.GetBool_ItemSetting((ITEM_STATE)i) ? 1 : 0;
		}
		if(_GD.I.ingameTutoTotal)
			_GD.I.ingameTutoTotalComplete = 0;
		_GD.I.ingamePauseMainmenu = false;
		_GD.I.result_fromMainGame = true;

		// 코인으로 장착한 아이템은 게임서버에서 사서 바로 쓰고(buyuse_item), 가진 아이템은 쓰고(use_item),
		// 서버가 받으면 시작한다.
		JsonData buys = new JsonData();
		buys.SetJsonType(JsonType.Array);
		foreach (ItemSlotInfo slot in obj_StartPanel.GetComponentsInChildren<ItemSlotInfo>())
		{
			int i = (int)slot.thisItem;
			if(!_LD.I.GetBool_ItemSetting(slot.thisItem))
				continue;
			if(!slot.isCoinEquip)
			{
				if(!slot.Get_FreeItem())
					GameMaster.Instance.RequestUseItem((string)_GD.I.itemIndex[i], 1, delegate(TorretiaNetManager net) {});
				continue;
			}
			JsonData buy = new JsonData();
			buy["item_id"] = (string)_GD.I.itemIndex[i];
			buy["qty"] = 1;
			buy["use_coin"] = (int)(_GD.I.itemPrice[i] * (1 - _GD.I.discountItem[i] / 100f));
			buy["use_jewel"] = 0;
			buys.Add(buy);
		}
		if(buys.Count > 0)
			GameMaster.Instance.RequestBuyuseItem(buys.ToJson(), delegate(TorretiaNetManager net) {
				if(net.isSuccess)
					Application.LoadLevel("InGame");
			});
		else
			Application.LoadLevel("InGame");
	}
}
