using UnityEngine;

/// <summary>
/// The lobby ("Shop" scene): its blocking fogs, default pictures and the Android back button,
/// which is handed to the open popup's back handler while onActiveBackButton is set.
/// </summary>
public class ShopManager : MonoBehaviour
{
	static ShopManager _instance;
	public static ShopManager Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( ShopManager ) ) as ShopManager;
			}
			return _instance;
		}
	}

	public GameObject d40ColGo;			// 팝업 애니메이션 중 입력 막기
	public GameObject d55LoadingFogGo;	// 로딩 중 입력 막기
	public bool onActiveBackButton = true;

	public Texture defaultProfileImage;
	public Texture defaultGMImage;
	public Texture texture_DefaultBanner;

	void Update()
	{
		if(onActiveBackButton && Input.GetKeyDown(KeyCode.Escape))
		{
			PopupManager.Instance.Play_BackButtonEvent();
		}
	}

	// 국가 코드(예: "KR") -> 국기 스프라이트, 국가 없음은 "WW"(전세계)
	public string GetFlagSpriteName(string flag)
	{
		if(string.IsNullOrEmpty(flag))
		{
			flag = "WW";
		}
		return "Flag_" + flag;
	}
}
