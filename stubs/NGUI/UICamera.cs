// Stand-in for the NGUI kit: UICamera keeps the hovered object under the touch or mouse (by a
// collider raycast through its camera) and sends a click to the UIButton it lands on.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject fallThrough;
	public static GameObject hoveredObject;

	public bool eventsGoToColliders;
	public bool useTouch = true;

	public void Update()
	{
		Camera cam = GetComponent<Camera>();
		if (cam == null) return;
		bool touching = useTouch && Input.touchCount > 0;
		Vector3 position = touching ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
		RaycastHit hit;
		hoveredObject = Physics.Raycast(cam.ScreenPointToRay(position), out hit) && hit.collider != null ? hit.collider.gameObject : fallThrough;

		bool released = touching ? Input.GetTouch(0).phase == TouchPhase.Ended : Input.GetMouseButtonUp(0);
		UIButton button = released && hoveredObject != null ? hoveredObject.GetComponent<UIButton>() : null;
		if (button != null && button.isEnabled) EventDelegate.Execute(button.onClick);
	}
}
