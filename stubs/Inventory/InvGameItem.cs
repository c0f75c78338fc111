// Replacement for the NGUI inventory example's InvGameItem: one actual item of a kind, with its quality
// (12 grades) and level.
public class InvGameItem
{
	public enum Quality { Broken, Worn, Plain, Fine, Good, Sturdy, Superior, Rare, Epic, Heroic, Mythic, Legendary }

	InvBaseItem mBaseItem;

	public Quality quality = Quality.Plain;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi)
	{
		mBaseItem = bi;
	}

	public InvBaseItem baseItem { get { return mBaseItem; } }
}
