using UnityEngine;

/// <summary>
/// Simple textured sprite -- a textured quad with preset dimensions.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Overrides the inherited Sliced type, so this variant always reports Tiled.
	/// </summary>
	override public Type type { get { return Type.Tiled; } }
}
