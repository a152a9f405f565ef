// Stand-in for the NGUI kit: UILabel keeps its text and settings for the game to read back; no
// glyphs are laid out or drawn.
public class UILabel : UIWidget
{
	public int fontSize = 16;
	public int maxLineCount;
	public bool multiLine = true;

	private string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	/// <summary>
	/// Nothing is drawn, so there is no geometry to rebuild.
	/// </summary>
	public void MarkAsChanged()
	{
	}
}
