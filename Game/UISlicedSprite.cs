using UnityEngine;

/// <summary>
/// Simple sprite -- a quad with preset dimensions.
/// </summary>

[ExecuteInEditMode]
public class UISlicedSprite : UISprite
{
	/// <summary>
	/// Always reports Sliced, whatever type is set elsewhere.
	/// </summary>
	override public Type type { get { return Type.Sliced; } }
}
