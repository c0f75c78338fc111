/*
 * Wraps the HSPCGP promotion plugin in a lazily built singleton. Init asks the plugin to check for
 * a promotion, and CheckCGPPromotion routes a successful answer either to SetExistPromotion, which
 * caches the promotion info, or to AddReward, which completes the promotion at once. Failed checks
 * change nothing.
 */
using UnityEngine;

public class Promotion
{
	private Promotion()
	{
	}

	private static Promotion _Instance = null;
	public static Promotion Instance
	{
		get 
		{
			if(_Instance == null){
				_Instance = new Promotion();
			}
			return _Instance;
		}
		private set{}
	}

	public void Init()
	{
		if(Debug.isDebugBuild)
		{
			Debug.Log("=================================== CheckPromotion");
		}
		HSPCGP.CheckPromotion(new CheckCGPPromotion());
	}
	
	// HSPPromotionInfo 참조
	private bool			mExistPromotion;		// 프로모션 존재 여부
	private bool			mExistReward;			// 프로모션 리워드 존재 여부
	private HSPCGP.HSPPromotionInfo		promotionInfo;

	public void SetExistPromotion()
	{
		mExistPromotion = true;
		promotionInfo = HSPCGP.GetPromotionInfo();
		if(Debug.isDebugBuild)
		{
			Debug.Log("============================= promotion RewardCode : " + promotionInfo.GetRewardCode() + ", value : " + promotionInfo.GetRewardValue() );
		}
	}
	public HSPCGP.HSPPromotionInfo GetPromotion()
	{
		// Returns null until a promotion has been found, and again after CompleteReward clears the
		// flag.
		if(mExistPromotion == false) return null;
		return promotionInfo;
	}
	public void AddReward()
	{
		mExistReward = true;
		// CompleteReward clears mExistReward right after it is set, so ExistReward reads false
		// once this returns.
		CompleteReward();
	}
	public bool ExistPromotion()
	{
		return mExistPromotion;
	}
	public bool ExistReward()
	{
		return mExistReward;
	}

	public void CompleteReward()
	{
		// plugin complete
		HSPCGP.CompletePromotion(true);
		
		// Both flags drop after the plugin is told of completion, so GetPromotion then yields
		// null.
		mExistPromotion = false;
		mExistReward = false;
	}
	public void CompleteInstallReward()
	{
		
	}

	public void NextAction()
	{
		HSPCGP.LaunchPromotion();
	}
	//--------------------

	public class CheckCGPPromotion : HSPCGP.HSPCheckPromotionCB
	{		
		public  void OnCheckPromotion(HSPCGP.HSPPromotionState promotionState, HSPResult result) 
		{
			if(result.IsSuccess()) 
			{
				if(Debug.isDebugBuild)
				{
					Debug.Log("============================= promotionState : " + promotionState.ToString() );
				}

				switch(promotionState) 
				{
				case HSPCGP.HSPPromotionState.ExistPromotion:
					Promotion.Instance.SetExistPromotion();
					break;
				case HSPCGP.HSPPromotionState.ExistReward:
					Promotion.Instance.AddReward();
					break;
				case HSPCGP.HSPPromotionState.None:
					break;
				}
			}
		}
	}
}
