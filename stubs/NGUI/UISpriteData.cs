// Stand-in for the NGUI kit: UISpriteData, one sprite rectangle of an atlas texture (pixels,
// y from the top).
public class UISpriteData
{
	public int x;
	public int y;
	public int width;
	public int height;
}
