// Replacement for NGUI's UITable: only held in an inspector field.
public class UITable : UIWidgetContainer
{
}
