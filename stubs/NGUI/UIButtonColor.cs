// Replacement for NGUI's UIButtonColor: the base of UIButton (colour effects are not drawn).
public class UIButtonColor : UIWidgetContainer
{
}
