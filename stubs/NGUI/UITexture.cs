// Replacement for NGUI's UITexture: a widget showing a texture; keeps the texture set on it.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}
