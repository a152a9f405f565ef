// Stand-in for the NGUI kit: UICamera. There is no touch or mouse here (see Input), so nothing is
// ever hovered (hoveredObject stays the fallThrough) or clicked.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject fallThrough;

	public static GameObject hoveredObject
	{
		get { return fallThrough; }
	}

	public bool eventsGoToColliders;
	public bool useTouch = true;
}
