/*
 * Plays a level-up banner. Open slides the background in from x = -2000, stretches it from a thin
 * strip to full height while the glows spread apart, then shows the label with a bounce, particles
 * and a decaying shake, and schedules Close. Close squashes the banner, slides it out to x =
 * +2000, stops the particles and fires LevelUpEndedCallback. The interpolators hold the animation
 * state, and Update copies their values onto transforms each frame. The phases chain through
 * interpolationEndedCallback, so each starts when the previous one ends.
 */
using UnityEngine;
using SOLDERA.Map.Sprite;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;

public class LevelUpWidget : MonoBehaviour {
    /// <summary>
    /// These are in seconds: duration for each tween, pause passed with the second phases, and
    /// closeTime as the Invoke delay before Close.
    /// </summary>
    const float duration = 0.25f;
    const float pause = 0.15f;
    const float closeTime = 2f;

    public delegate void LevelUpEnded();
    public LevelUpEnded LevelUpEndedCallback;

    static readonly Vector3 initialPosition = new Vector3(-2000f,0f,0f);
    static readonly Vector3 mainPosition = new Vector3(0f,0f,0f);
    static readonly Vector3 finalPosition = new Vector3(2000f,0f,0f);
    const float displacement = 2000f;

    /// <summary>
    /// A y scale of 0.02 makes the banner a thin horizontal strip before it opens.
    /// </summary>
    static readonly Vector3 initialScale = new Vector3(1f,0.02f,1f);
    static readonly Vector3 mainScale = Vector3.one;

    static readonly Vector3 labelBounceScale = Vector3.one * 1.4f;
    static readonly Vector3 labelMainScale = Vector3.one;

	public bool Opened {get; private set;}
	/// <summary>
	/// True from Open or Close until the last callback of that chain has run.
	/// </summary>
	public bool inTransition {get; private set;}

	public void Open() {
		inTransition = true;
		Opened = true;
        panelCollider.enabled = true;

		// Layers above Depth.levelUpWidget: panel -1, widget 0, background +1, label +2, glows +3,
		// so the glows draw over the label and the label over the background.
		panel.depth = (int)Depth.levelUpWidget - 1;
		widgetChild.depth = (int)Depth.levelUpWidget;
		background.depth = (int)Depth.levelUpWidget + 1;
		label.depth = (int)Depth.levelUpWidget + 2;
		int glowDepth = (int)Depth.levelUpWidget + 3;
		glowTop.GetComponent<UITexture>().depth = glowBottom.GetComponent<UITexture>().depth = glowFront.GetComponent<UITexture>().depth = glowDepth;

		label.gameObject.SetActive(false);
        label.text = labelText;
		glowTop.gameObject.SetActive(false);

		// The one-argument calls give each animation its starting value before the timed call.
		position.setTarget(initialPosition);
		scale.setTarget(initialScale);

		position.setTarget(mainPosition,duration,AnimatedInterpolationMode.Linear);
        // Assignment with = replaces any earlier delegate, so a callback left by Close cannot also
        // fire.
        position.interpolationEndedCallback = delegate { 
            glowOffsetFactor.setTarget(0f);
            glowOffsetFactor.setTarget(1f,duration,pause,AnimatedInterpolationMode.Linear);
            glowTop.gameObject.SetActive(true);

            scale.setTarget(mainScale,duration,pause,AnimatedInterpolationMode.Linear);
            scale.interpolationEndedCallback = delegate { 
                label.gameObject.SetActive(true);
                // Particles are used only outside low quality; Close checks the same flag before
                // stopping them.
                if ( !QualityManager.IsLowQuality() ) {
                	top.gameObject.SetActive(true);
                	bottom.gameObject.SetActive(true);
                	top.Play();
                	bottom.Play();
                }

				// The shake jumps to 15 and eases to 0 over 0.5 s. Update turns it into a vertical
				// sine offset.
				shakeFactor.setTarget(15f);
				shakeFactor.setTarget(0f,0.5f,AnimatedInterpolationMode.EaseInOut);

				labelScale.setTarget(labelBounceScale,duration,AnimatedInterpolationMode.Bounce);
                inTransition = false;

                // Invoked by name, so renaming Close breaks this call and the CancelInvoke in
                // Close.
                Invoke("Close",closeTime);
            };
        };
	}

	public void Close() {
		// Stops the pending automatic call, so a manual Close isn't followed by a second one.
		CancelInvoke("Close");

		panel.depth = (int)Depth.skin;
		widgetChild.depth = (int)Depth.skin;
		background.depth = (int)Depth.skin;
		label.depth = (int)Depth.skin;
		glowBottom.GetComponent<UITexture>().depth = glowFront.GetComponent<UITexture>().depth = glowTop.GetComponent<UITexture>().depth = (int)Depth.skin;

		inTransition = true;
		Opened = false;
		label.gameObject.SetActive(false);

		// Runs the glow spread from 1 to 0, so the top and bottom glows converge back onto the
		// banner.
		glowOffsetFactor.setTarget(1f);
		glowOffsetFactor.setTarget(0f,duration,AnimatedInterpolationMode.Linear);

		position.setTarget(mainPosition);
		scale.setTarget(mainScale);

		scale.setTarget(initialScale,duration,AnimatedInterpolationMode.Linear);
        scale.interpolationEndedCallback = delegate { 
            glowTop.gameObject.SetActive(false);
            position.setTarget(finalPosition,duration,0f,AnimatedInterpolationMode.Linear);
            position.interpolationEndedCallback = delegate { 
                inTransition = false;

                if ( !QualityManager.IsLowQuality() ) {
                	top.gameObject.SetActive(false);
                	bottom.gameObject.SetActive(false);
                	top.Stop();
                	bottom.Stop();
                }

                panelCollider.enabled = false;
                    
                if (LevelUpEndedCallback != null)
                    LevelUpEndedCallback();
            };
        };
	}



    public UITexture background;
    public UILabel label;
    private string _labelText;
    /// <summary>
    /// Looked up once through the localizer and cached, with defaultLabelText as the fallback.
    /// </summary>
    private string labelText{
    	get{
			if ( _labelText == null )
				_labelText = Plugin.Instance.GetGameActor<ILocalizer>().GetLocalizedText("ANIM_LEVEL_UP",defaultLabelText);
			return _labelText;
    	}
    }
	const string defaultLabelText = "LEVEL UP!";

    private UIPanel panel;
    private UIWidget widgetChild;
    public ParticleSystem top;
    public ParticleSystem bottom;
    public Transform glowTop;
    public Transform glowBottom;
    public Transform glowFront;
    public Collider panelCollider;
    /// <summary>
    /// Scaled by glowOffsetFactor. At 1, glowTop sits 128 above the banner and glowBottom 128 below
    /// it.
    /// </summary>
    private Vector3 glowOffset = new Vector3(0f,128f,0f); 
    /// <summary>
    /// The last interpolated banner position. The glows follow it every frame, even when position
    /// is not animating.
    /// </summary>
    private Vector3 lastSmoothPosition;

    private SOLDERA.Map.Sprite.Vector3_Interpolator position;
    private SOLDERA.Map.Sprite.Vector3_Interpolator scale;
    private SOLDERA.Map.Sprite.Vector3_Interpolator labelScale;

    private const float shakeValue = 15f;
    private const float shakeDuration = 0.5f;
	private SOLDERA.Map.Sprite.FloatInterpolator shakeFactor;
	private SOLDERA.Map.Sprite.FloatInterpolator glowOffsetFactor;


	/// <summary>
	/// At the start position of -2000 this puts glowFront at x = -1000, 10 units toward the camera.
	/// </summary>
	static readonly Vector3 glowFrontOffset = new Vector3(1000f,0f,-10f);

    /// <summary>
    /// With dev true, vsync is off, interpolators are stepped in DEV_UPDATE and X toggles the
    /// widget.
    /// </summary>
    bool dev = false;

    void Awake() {
        if ( dev ) {
            QualitySettings.vSyncCount = 0;
        }

        panel = GetComponent<UIPanel>();
        widgetChild = transform.FindChild("LevelUpWidget").GetComponent<UIWidget>();

		// Starts at Depth.skin, the same depths Close restores.
		panel.depth = widgetChild.depth = background.depth = label.depth = (int)Depth.skin;
		glowBottom.GetComponent<UITexture>().depth = glowFront.GetComponent<UITexture>().depth = glowTop.GetComponent<UITexture>().depth = (int)Depth.skin;
		label.gameObject.SetActive(false);

        lastSmoothPosition = initialPosition;
        position = new SOLDERA.Map.Sprite.Vector3_Interpolator(initialPosition);
        scale = new SOLDERA.Map.Sprite.Vector3_Interpolator(initialScale);
        labelScale = new SOLDERA.Map.Sprite.Vector3_Interpolator(labelMainScale);
        background.transform.localPosition = position.value;
        background.transform.localScale = scale.value;

        top.gameObject.SetActive(false);
        bottom.gameObject.SetActive(false);

        glowFront.localPosition = initialPosition;

        shakeFactor = new SOLDERA.Map.Sprite.FloatInterpolator(0f);
        glowOffsetFactor = new SOLDERA.Map.Sprite.FloatInterpolator(0f);

        panelCollider.enabled = false;
    }

    void Update() {
        if ( dev )
            DEV_UPDATE();

        if ( position.isAnimated ) {
            lastSmoothPosition = position.value;
            background.transform.localPosition = lastSmoothPosition;
        }
        if ( scale.isAnimated ) {
            background.transform.localScale = scale.value;
        }

        Vector3 offset = glowOffset * glowOffsetFactor.value;
        // Sine at 47.478 rad/s, about 7.6 Hz, scaled by shakeFactor: up to ±15 units right after
        // the label appears.
        Vector3 shake = Vector3.up * Mathf.Sin(Time.time*47.478f) * shakeFactor.value;
        glowTop.localPosition = lastSmoothPosition + offset + shake;
        glowBottom.localPosition = lastSmoothPosition - offset + shake;
        glowFront.localPosition = lastSmoothPosition + glowFrontOffset;

        if ( labelScale.isAnimated ) {
            label.transform.localScale = labelScale.value;
        }
        // The banner is shaken only while shakeFactor animates, and keeps its last written
        // position afterwards.
        if ( shakeFactor.isAnimated ) {
            background.transform.localPosition = lastSmoothPosition + shake;
        }
    }

    void DEV_UPDATE() {
        AnimatedInterpolatorManager.update(Time.time);

        if ( Input.GetKeyUp(KeyCode.X) ) {
            if ( Opened )
                Close();
            else
                Open();
        }
    }
}
