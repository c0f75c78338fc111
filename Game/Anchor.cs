/// <summary>
/// Ten values: none, then center, bottom and top for middle, left, right.
/// </summary>
public enum Anchor
{
	none,
	
	middle_center,
	
	middle_bottom,
	middle_top,
	
	left_center,
	left_bottom,
	left_top,
	
	right_center,
	right_bottom,
	right_top
}
