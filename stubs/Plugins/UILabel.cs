// Stand-in for the NGUI interface kit: a text widget.
public class UILabel : UIWidget
{
	public string text = string.Empty;
}
