// Scene set-up "HSPExample": the HSP SDK sample screens, all on the one object the screens find by
// name ("HSPExample"). HSPExample.Start makes the "HSPUnityPlugin" object and the SDK instance
// itself; every other screen starts disabled and is switched on from its main menu.
using UnityEngine;

namespace Start.Scenes
{
	public static class HSPExampleScene
	{
		public const string Name = "HSPExample";

		public static void Build()
		{
			GameObject example = new GameObject("HSPExample");
			example.AddComponent<HSPExample>();
			example.AddComponent<CoreExample>();
			example.AddComponent<ProfileExample>();
			example.AddComponent<AmigoExample>();
			example.AddComponent<RankingExample>();
			example.AddComponent<PurchaseExample>();
			example.AddComponent<CGPExample>();
			example.AddComponent<SocialServiceExample>();
			example.AddComponent<UiViewExample>();
			example.AddComponent<CoinForJPExample>();
			example.AddComponent<MemberDataExample>();
			example.AddComponent<UtilExample>();
		}
	}
}
