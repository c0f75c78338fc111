// Replacement for NGUI's UISprite: keeps the sprite name and the sprite type (virtual, since the game's
// UIFilledSprite/UISlicedSprite/UITiledSprite fix it by overriding the getter).
public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	Type mType;

	public string spriteName { get; set; }
	public virtual Type type { get { return mType; } set { mType = value; } }
}
