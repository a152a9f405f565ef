// Stand-in for the NGUI kit: UISpriteData, one named sprite rectangle of an atlas texture (pixels,
// y from the top).
public class UISpriteData
{
	public string name;
	public int x;
	public int y;
	public int width;
	public int height;
}
