using UnityEngine;
/// <summary>
/// Simple filled sprite.
/// </summary>

[ExecuteInEditMode]
public class UIFilledSprite : UISprite
{
	/// <summary>
	/// Always reports Filled, whatever type is set elsewhere.
	/// </summary>
	override public Type type { get { return Type.Filled; } }
}
