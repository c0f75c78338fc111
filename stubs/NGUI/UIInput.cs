// Replacement for NGUI's UIInput: a text field keeping the text typed into it (the start's `input`
// command sets value).
public class UIInput : UIWidgetContainer
{
	public string value { get; set; } = "";
}
