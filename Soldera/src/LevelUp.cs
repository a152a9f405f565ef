/*
 * Level-up flash: play feeds the room snapshot to the plane shader, runs a linear timer from 0 to
 * animationDuration whose value Update writes to _TimeLeft, and spawns a wave effect at the screen
 * spot of the header XP icon.
 */
using UnityEngine;

public class LevelUp: FullScreenFX
{
	public bool DEV_controls = false;
	SOLDERA.Map.Sprite.FloatInterpolator  fxTimer;
	Renderer fxPlaneRenderer;

	protected override void Awake ()
	{
		base.Awake();
		animationDuration = 2.5f;
		// animationDuration is set first so the timer starts at 2.5, the same value its later ramp
		// ends on.
		fxTimer = new SOLDERA.Map.Sprite.FloatInterpolator(animationDuration);
		fxPlaneRenderer = fxPlane.GetComponent<Renderer> ();
	}
	
	protected override void Update ()
	{
		base.Update ();
		if (DEV_controls) {
			if (Input.GetMouseButtonDown (0)) {
				play ();
			}
		}
		if (fxPlaneRenderer != null) {
			fxPlaneRenderer.material.SetFloat ("_TimeLeft", fxTimer.value);
		}
	}
	
	protected override void _play ()
	{
		Vector3 FxCenter = new Vector3 (0.05f, 0.95f, 0f);
		fxPlaneRenderer.material.SetVector ("_FxCenter", FxCenter);
		fxPlaneRenderer.material.SetTexture ("_MainTex", Soldera.CommRoom.CommRoom.snapshot);
		
		fxTimer.setTarget (0f);
		// Target and duration are both animationDuration, so the value tracks elapsed seconds.
		fxTimer.setTarget (animationDuration, animationDuration, SOLDERA.Map.Sprite.AnimatedInterpolationMode.Linear);

		UIWidget icon = SOLDERA.Header.HeaderManager.GetInstance().GetXPIcon();
		Camera cameraUI = SOLDERA.Header.HeaderManager.GetInstance().GetCamera();
		if (icon != null && cameraUI != null) {
			// Offsets are measured in units of the UI camera's orthographicSize, half its view
			// height; an icon 3 units right at size 5 gives dx 0.6, placing the wave 6 units right
			// and 1 unit forward under a size-10 camera.
			float dx = (icon.transform.position.x - cameraUI.transform.position.x) / cameraUI.orthographicSize;
			float dy = (icon.transform.position.y - cameraUI.transform.position.y) / cameraUI.orthographicSize;
			GameObject waveFx = GameObject.Instantiate( Resources.Load<GameObject>("MapFX/FX/LevelUpWaveFx")) as GameObject;
			waveFx.transform.position = camera.transform.position + new Vector3 (dx * camera.orthographicSize, dy * camera.orthographicSize, 1f);
			waveFx.layer = LayerMask.NameToLayer("FullscreenFX");
		}
	}
}
