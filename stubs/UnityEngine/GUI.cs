// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUILayoutUtility, GUIUtility, GUISkin,
// GUIStyle, GUIStyleState, GUILayoutOption, RectOffset, TextAnchor, FontStyle) (engine not rebuilt):
// each OnGUI pass records the controls drawn (labels, buttons, text fields, selection grids) so the
// start can print them; a button the driver pressed returns true in the next pass, a text field returns
// what the driver typed into it. Layout and styles only keep their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class RectOffset
	{
		internal int left, right, top, bottom;
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		internal string styleName = "";
		GUIStyleState normalState = new GUIStyleState();

		public GUIStyle() { }
		public static implicit operator GUIStyle(string name) { return new GUIStyle { styleName = name }; }

		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public GUIStyleState normal { get { return normalState; } }
		public RectOffset padding { get; set; }
		public bool stretchHeight { get; set; }
		public bool stretchWidth { get; set; }
		public bool wordWrap { get; set; }
	}

	public class GUISkin : Object
	{
		GUIStyle boxStyle = "box", buttonStyle = "button", labelStyle = "label", textAreaStyle = "textarea", textFieldStyle = "textfield";
		public GUIStyle box { get { return boxStyle; } }
		public GUIStyle button { get { return buttonStyle; } }
		public GUIStyle label { get { return labelStyle; } }
		public GUIStyle textArea { get { return textAreaStyle; } }
		public GUIStyle textField { get { return textFieldStyle; } }
	}

	public sealed class GUILayoutOption
	{
		internal string kind;
		internal float value;
		internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
	}

	public static class GUI
	{
		static GUISkin skinValue = new GUISkin();
		internal static string pressed;
		internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
		internal static List<string> lastPass = new List<string>();
		static List<string> pass;
		static int fields;
		static string pressedInPass;
		static readonly Dictionary<int, string> typedInPass = new Dictionary<int, string>();

		public static GUISkin skin { get { return skinValue; } }

		internal static void BeginPass()
		{
			pass = new List<string>();
			fields = 0;
			pressedInPass = pressed; pressed = null;
			typedInPass.Clear();
			foreach (KeyValuePair<int, string> t in typed) typedInPass[t.Key] = t.Value;
			typed.Clear();
		}

		internal static void EndPass() { lastPass = pass; pass = null; }

		internal static void Reset() { pressed = null; typed.Clear(); lastPass = new List<string>(); pass = null; skinValue = new GUISkin(); }

		static void Record(string s) { if (pass != null) pass.Add(s); }

		internal static void RecordLabel(string text) { Record("label \"" + text + "\""); }

		// The start reads one trimmed line a command, so texts match with their white space collapsed.
		static bool Same(string a, string b) { return string.Join(" ", a.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)) == string.Join(" ", b.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)); }

		internal static bool RecordButton(string text)
		{
			Record("button \"" + text + "\"");
			if (pressedInPass == null || !Same(pressedInPass, text)) return false;
			pressedInPass = null;
			return true;
		}

		internal static string RecordField(string text)
		{
			int n = fields++;
			string t;
			if (typedInPass.TryGetValue(n, out t)) { text = t; typedInPass.Remove(n); }
			Record("field[" + n + "] \"" + text + "\"");
			return text;
		}

		internal static int RecordGrid(int selected, string[] texts)
		{
			for (int i = 0; i < texts.Length; i++)
				if (pressedInPass != null && Same(texts[i], pressedInPass)) { selected = i; pressedInPass = null; }
			Record("grid \"" + string.Join("\" \"", texts) + "\" selected " + selected);
			return selected;
		}

		public static void Label(Rect position, string text) { RecordLabel(text); }
		public static bool Button(Rect position, string text) { return RecordButton(text); }
		public static string TextField(Rect position, string text) { return RecordField(text); }
		public static string TextArea(Rect position, string text) { return RecordField(text); }
		/// <summary>
		/// Empty in this stub, whereas Unity draws the texture into the given rect.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
		public static GUILayoutOption MinWidth(float width) { return new GUILayoutOption("MinWidth", width); }
		public static GUILayoutOption MaxWidth(float width) { return new GUILayoutOption("MaxWidth", width); }
		public static GUILayoutOption MinHeight(float height) { return new GUILayoutOption("MinHeight", height); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		/// <summary>
		/// Returns the position passed in unchanged, whereas Unity returns the scroll position as
		/// updated by the user's scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.RecordLabel(text); }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.RecordLabel(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.RecordButton(text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.RecordField(text); }
		/// <summary>
		/// xCount is ignored in this stub, while Unity uses it as the number of columns in the
		/// grid.
		/// </summary>
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return GUI.RecordGrid(selected, texts); }
	}

	public static class GUILayoutUtility
	{
		/// <summary>
		/// Always gives a rect at the origin, unlike Unity, which reserves the space in the current
		/// layout group and returns a rect placed there.
		/// </summary>
		public static Rect GetRect(float width, float height) { return new Rect(0, 0, width, height); }
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Empty in this stub, while Unity changes GUI.matrix so that the controls drawn after it
		/// appear rotated around the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}
}
