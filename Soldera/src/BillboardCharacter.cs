/*
 * Every frame, including in edit mode, aligns this object's forward direction with the camera's.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BillboardCharacter : MonoBehaviour {

	public Camera billboardCamera;

	private void Update() {
		if (billboardCamera == null)
			return;

		transform.forward = billboardCamera.transform.forward;
	}
}
