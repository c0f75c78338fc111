/*
 * Draws a Unity immediate-mode panel that stays off until another component enables it: a
 * scrollable left column of buttons and a right text area showing the latest result. The buttons
 * launch a chosen support UI view, a web view for the typed URL, an alert with terms, or a second
 * kind of web view. Direct launches and the nested callback classes all report by overwriting the
 * static textString, which is static so the callback instances can reach it without a reference to
 * this component. HSPGUI.PresetGUI and RestoreGUI bracket all drawing.
 */
using UnityEngine;

public class UiViewExample : MonoBehaviour
{
	#region fields for HOWL Server Platform S
	int selectedUiView;
	private Vector2 scrollPosition = Vector2.zero;
	private string[] uiViews = new string[] { "CS Center", "FAQ", "Notice" };
	private string weburl = "http://www.naver.com";
	#endregion

	//
	// Variables for example
	//
	private static string textString = string.Empty;

	//
	// Methods
	//
	void Awake()
	{
		// Starts disabled so OnGUI does not draw until the main example sets enabled to true.
		enabled = false;
	}

	void OnGUI()
	{
		HSPGUI.PresetGUI();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		{
			GUILayout.BeginVertical();
			{
				// A finger drag adds its vertical delta to scrollPosition before BeginScrollView
				// reads it, so touch dragging moves the list.
				if (Input.touchCount > 0) {
					if (Input.GetTouch(0).phase == TouchPhase.Moved) {
						scrollPosition.y += Input.GetTouch(0).deltaPosition.y;
					}
				}
				scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.MinWidth(HSPGUI.MenuWidth));

				if (HSPGUI.Button("Back to main"))
				{
					// Hands control back by enabling the HSPExample component on the object named
					// HSPExample, then disabling this one.
					GameObject.Find("HSPExample").GetComponent<HSPExample>().enabled = true;
					enabled = false;
				}
				//
				// HOWL Server Platform S API for UiView
				//
				GUILayout.Space(10);
				// The button font size is changed only for the selection grid and reset on the
				// line after it.
				GUI.skin.button.fontSize = HSPGUI.SelectionGridBoxFontSize;
				selectedUiView = GUILayout.SelectionGrid(selectedUiView, uiViews, 2, GUILayout.Width(Screen.width / 2));
				GUI.skin.button.fontSize = HSPGUI.ButtonFontSize;
				if (HSPGUI.Button("Launch UI view")) {
					string uriString = null;
					// Index 1 gives supports.faq, index 2 gives supports.notice, and 0 or any
					// other value gives supports.cscenter.
					switch (selectedUiView) {
						case 1:
							uriString = "supports.faq";
							break;
						case 2:
							uriString = "supports.notice";
							break;
						default:
							uriString = "supports.cscenter";
							break;
					}

					HSPUiUri uriObject = HSPUiFactory.GetUiUri(uriString);
					bool isLaunched = HSPUiLauncher.GetInstance().Launch(uriObject);
					if(isLaunched) {
						textString = string.Format("UI view [{0}] is launched.", uriString);
					} else {
						textString = string.Format("Failed to launch UI view [{0}].", uriString);
					}
				}
				//
				// HOWL Server Platform S API for Web view
				//
				GUILayout.Space(10);
				HSPGUI.LabelAndTextField("URL", ref weburl);

				if (HSPGUI.Button("Launch web view"))
				{
					// A null or empty URL skips the launch and shows the same failure text as a
					// failed launch.
					if(!string.IsNullOrEmpty(weburl)) {
						HSPUiUri uriObject = HSPUiFactory.GetUiUri("webview");
						uriObject.SetParameter("_title", "HSP web view");
						uriObject.SetParameter("weburl", weburl);
						bool isLaunched = HSPUiLauncher.GetInstance().Launch(uriObject);

						if(isLaunched) {
							textString = string.Format("Web view is launched.\n URL : {0}", weburl);
						} else {
							textString = "Failed to launch web view.";
						}
					} else {
						textString = "Failed to launch web view.";
					}
				}

				//
				// HOWL Server Platform S API for 'Alert View with Toast terms'
				//
				if (HSPGUI.Button("Launch alert view with Toast terms"))
				{
					// The result arrives later through onCheckResult, which replaces the text area
					// contents.
					HSPUtil.AlertViewWithToastTerms(new CallbackAlertViewWithToastTerms());
				}

				//
				// HOWL Server Platform S API for 'Joga Web view'
				//
				if (HSPGUI.Button("Launch Joga web view"))
				{
					HSPUtil.JogaWebView(new CallbackJogaWebView());
				}

				GUILayout.EndScrollView();
			}
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			{
				// Reserves half the screen width and the full screen height for the result text.
				Rect textAreaRect = GUILayoutUtility.GetRect(Screen.width / 2, Screen.height);
				GUI.TextArea(textAreaRect, textString);
			}
			GUILayout.EndVertical();
		}
		GUILayout.EndHorizontal();
		HSPGUI.RestoreGUI();
	}
	
	//
	// Callback classes
	//
	public class CallbackAlertViewWithToastTerms : HSPUtil.HSPAlertViewWithToastTermsCB
	{
		public void onCheckResult(bool isAgree)
		{
			textString = HSPExampleUtil.GetDisplayCallbackResult("Is agree?", isAgree, false);
		}
	}

	public class CallbackJogaWebView : HSPUtil.HSPJogaWebViewCB
	{
		public void onResult(HSPUtil.HSPJogaResult resultStatus)
		{
			textString = HSPExampleUtil.GetDisplayCallbackResult("Joga result", resultStatus, false);
		}
	}
}
