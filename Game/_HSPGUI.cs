/*
 * Holds the shared IMGUI sizing helpers for the example screens. PresetGUI saves the skin's label,
 * box, button and text area font sizes into the Old fields and applies the preset sizes.
 * RestoreGUI writes the saved values back, so each OnGUI calls PresetGUI first and RestoreGUI
 * last. The layout helpers size controls as fractions of the screen, and the positioned overloads
 * place absolute rects, centering them through ApplyAnchor.
 */
using UnityEngine;

public class HSPGUI
{
	public static int LabelFontSize = 15;
	public static int BoxFontSize = 20;
	public static int SelectionGridBoxFontSize = 13;
	public static int ButtonFontSize = 20;
	public static int TextAreaFontSize = 20;

	/// <summary>
	/// Filled by PresetGUI and read by RestoreGUI. A second PresetGUI before RestoreGUI would save
	/// the preset sizes here and lose the skin's own values.
	/// </summary>
	public static int OldLabelFontSize = 0;
	public static int OldBoxFontSize = 0;
	public static int OldButtonFontSize = 0;
	public static int OldTextAreaFontSize = 0;

	public HSPGUI()
	{}

	/// <summary>
	/// Changes the passed style in place and returns nothing.
	/// </summary>
	public static void SetTextStyle(GUIStyle textStyle, Color color)
	{
		textStyle.fontSize = 20;
		textStyle.alignment = TextAnchor.UpperLeft;
		textStyle.wordWrap = true;
		textStyle.padding = new RectOffset(10, 10, 10, 10);
		textStyle.stretchHeight = true;
		textStyle.stretchWidth = false;
		textStyle.normal.textColor = color;
	}

	public static float MenuWidth
	{
		// Integer division comes first, so a screen 1080 wide gives 540 + 20 = 560.
		get { return Screen.width / 2 + 20; }
	}

	public static bool Button(string buttonName)
	{
		// On a 1920 by 1080 screen this gives a button 960 wide and 108 high.
		return GUILayout.Button (buttonName, GUILayout.Width(Screen.width / 2), GUILayout.Height(Screen.height / 10));
	}

	public static bool Button(string buttonName, float left, float top, float width, float height, Anchor anchor, int fontSize)
	{
		// The font size set here stays on the skin after the call returns.
		GUI.skin.button.fontSize = fontSize;

		ApplyAnchor(ref left, ref top, width, height, anchor);
		Rect	rect = new Rect(left, top, width, height);

		return GUI.Button (rect, buttonName);
	}

	public static void ApplyAnchor(ref float left, ref float top, float width, float height, Anchor anchor)
	{
		// Only middle_center changes the position; any other anchor leaves left and top as given.
		switch (anchor) {
		case Anchor.middle_center:
			// Both branches give the centered origin plus the offset: a control 200 wide on a
			// screen 800 wide gets w = 300, and left = 10 becomes 310.
			float w = ((Screen.width - width) / 2.0f);
			if (left != 0) {
				left = w + left;
			} else {
				left = w;
			}
			float h = ((Screen.height - height) / 2.0f);
			if (top != 0) {
				top = h + top;
			} else {
				top = h;
			}
			break;
		}
	}

	public static void Label(string label)
	{
		GUILayout.Label(label, GUILayout.MinHeight(30), GUILayout.Width(Screen.width / 4));
	}

	public static void LabelAndTextField(string label, ref string text)
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label(label, GUILayout.MinHeight(30), GUILayout.Width(Screen.width / 4));
		// The edited text goes back through ref, so callers pass their own field and keep the edit
		// across frames.
		text = GUILayout.TextField (text, GUILayout.MinHeight(30), GUILayout.MaxWidth(Screen.width / 4));
		GUILayout.EndHorizontal();
	}

	public static void Label(string label, float left, float top, float width, float height, Anchor anchor, int fontSize)
	{
		GUI.skin.label.fontSize = fontSize;

		ApplyAnchor(ref left, ref top, width, height, anchor);
		Rect rect = new Rect(left, top, width, height);

		GUI.Label(rect, label);
	}

	public static string TextField(string text, float left, float top, float width, float height, Anchor anchor, int fontSize)
	{
		GUI.skin.textField.fontSize = fontSize;

		ApplyAnchor(ref left, ref top, width, height, anchor);
		Rect rect = new Rect(left, top, width, height);

		return GUI.TextField(rect, text);
	}

	public static void PresetGUI()
	{
		OldLabelFontSize = GUI.skin.label.fontSize;
		OldBoxFontSize = GUI.skin.box.fontSize;
		OldButtonFontSize = GUI.skin.button.fontSize;
		OldTextAreaFontSize = GUI.skin.textArea.fontSize;

		GUI.skin.label.fontSize = LabelFontSize;
		GUI.skin.box.fontSize = BoxFontSize;
		GUI.skin.button.fontSize = ButtonFontSize;
		GUI.skin.textArea.fontSize = TextAreaFontSize;
	}

	public static void RestoreGUI()
	{
		GUI.skin.label.fontSize = OldLabelFontSize;
		GUI.skin.box.fontSize = OldBoxFontSize;
		GUI.skin.button.fontSize = OldButtonFontSize;
		GUI.skin.textArea.fontSize = OldTextAreaFontSize;
	}
}
