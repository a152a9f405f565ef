// Stand-in for the NGUI kit: UISlider, a progress bar the player can drag.
public class UISlider : UIProgressBar
{
}
