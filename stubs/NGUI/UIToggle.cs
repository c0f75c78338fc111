// Replacement for NGUI's UIToggle (checkbox): keeps its checked state; a click flips it. isChecked is the
// older name of value.
public class UIToggle : UIWidgetContainer
{
	public bool value { get; set; }
	public bool isChecked { get { return value; } set { this.value = value; } }

	void OnClick()
	{
		value = !value;
	}
}
