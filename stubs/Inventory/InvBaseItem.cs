// Replacement for the NGUI inventory example's InvBaseItem: an item kind in a database, with its id, name,
// the equipment slot it goes in and the range of levels it comes in.
[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head, Hands, Feet, Trinket }

	public int id;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}
