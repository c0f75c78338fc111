using UnityEngine;

/// <summary>
/// The lobby's top bar: coins and hearts as the player holds them in _UD.I; the balances after a purchase follow the server.
/// </summary>
public class PanelController_Main : MonoBehaviour
{
	static PanelController_Main _instance;
	public static PanelController_Main Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PanelController_Main ) ) as PanelController_Main;
			}
			return _instance;
		}
	}

	[SerializeField] UILabel label_Coin;
	[SerializeField] UILabel label_Heart;

	void Start()
	{
		Add_Coin(0);
		Add_Heart(0);
	}

	// 음수면 차감
	public void Add_Coin(int value)
	{
		_UD.I.myCoin += value;
		label_Coin.text = _UD.I.myCoin.ToString("n0");
	}

	// 산 뒤의 코인과 보석은 서버 응답을 따른다
	public void Set_Balance(TorretiaNetManager net)
	{
		_UD.I.myCoin = int.Parse(net.result["coin"].ToString());
		_UD.I.myJewel = int.Parse(net.result["jewel"].ToString());
		Add_Coin(0);
	}

	public void Add_Heart(int value)
	{
		_UD.I.myHeart += value;
		label_Heart.text = _UD.I.myHeart.ToString();
	}
}
