// Scene set-up "ToastScene", shown on return from a long stay in the background: ToastManager, and
// the button ("BtnContinue") whose click calls its SetReadyLoad to go back to Login. No game logic here.
using UnityEngine;

namespace Start.Scenes
{
	public static class ToastSceneScene
	{
		public const string Name = "ToastScene";

		public static void Build()
		{
			ShopScene.RegisterFont();
			ToastManager toast = new GameObject("ToastManager").AddComponent<ToastManager>();
			GameObject root = new GameObject("UI Root");
			ShopScene.Child(root, "Toast").AddComponent<UISprite>().spriteName = "Toast";
			ShopScene.Button(root, "BtnContinue", toast, "SetReadyLoad");
		}
	}
}
