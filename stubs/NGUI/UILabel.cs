// Replacement for NGUI's UILabel: keeps its text and font. relativeSize is the printed size in units of
// the font size (the label's scale): width = longest line, each glyph counted half the font size wide
// (the stand-in has no font metrics), height = number of lines.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
	public UIFont bitmapFont { get; set; }

	public Vector2 relativeSize
	{
		get
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) if (l.Length > longest) longest = l.Length;
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}
