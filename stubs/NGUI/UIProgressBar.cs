// Replacement for NGUI's UIProgressBar: keeps its fill value, held between 0 and 1.
public class UIProgressBar : UIWidgetContainer
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = value < 0 ? 0 : value > 1 ? 1 : value; }
	}
}
