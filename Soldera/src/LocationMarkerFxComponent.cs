/*
 * Animates a location marker's glow, expanding wave and rising "rv" object from the inherited
 * timer, and only while Animate is true. Assigning Animate toggles the particles and calls reset.
 * Each update evaluates the curves at the current timer.
 */
using UnityEngine;
using SOLDERA.Map;
using SOLDERA.Map.Utils;

public class LocationMarkerFxComponent : GenericFxComponent {

    public GameObject glow;
    public GameObject wave;
    public GameObject rv;
    public AnimationCurve glowIntensity;
    public AnimationCurve waveScale;
    public Texture2D glowTexture;
    public Texture2D waveTexture;
    public AnimationCurve rvScale;
    public AnimationCurve rvAlpha;
    Renderer glowRenderer;
    Renderer waveRenderer;
    Renderer rvRenderer;
    public SolderaParticlesLocationMarkerComponent particles;
    public float waveRadius = 0.75f;
    Vector3 rvUp = Vector3.up * 0.4f;
    bool animate = false;
    public bool Animate {
        get {
            return animate;
        }
        set {
            animate = value;
            particles.gameObject.SetActive(animate);
            reset();
        }
    }

    protected override void awake() {
        glowRenderer = glow.GetComponent<Renderer>();
        waveRenderer = wave.GetComponent<Renderer>();
        glowRenderer.material.SetTexture("_MainTex",glowTexture);
        waveRenderer.material.SetTexture("_MainTex",waveTexture);
        rvRenderer = rv.GetComponent<Renderer>();
        // The wave starts at zero scale, so it is invisible until an animated update.
        wave.transform.localScale = Vector3.zero;

        // animate starts false, so this returns at once unless Animate was set earlier.
        update();

        particles.gameObject.SetActive(false);
    }

    void testAnimate() {
        Animate = true;
    }

    protected override void update() {
        if ( !animate ) {
            return;
        }
        waveRenderer.enabled = glowRenderer.enabled = animate;

        glowRenderer.material.SetColor("_Color",new Color(1f,1f,1f,glowIntensity.Evaluate(timer)));
        // Wave alpha falls linearly with the timer: 0.25 gives 0.75.
        waveRenderer.material.SetColor("_Color",new Color(1f,1f,1f,1f-timer));
        rvRenderer.material.SetColor("_Color",new Color(1f,1f,1f,rvAlpha.Evaluate(timer)));

        // Scaled by waveRadius: a curve value of 1 gives 0.75.
        wave.transform.localScale = Vector3.one * waveRadius * waveScale.Evaluate(timer); 

        rv.transform.localScale = Vector3.one * rvScale.Evaluate(timer);
        // Rises from the origin toward 0.4 up: a timer of 0.5 gives 0.2.
        rv.transform.localPosition = Vector3.Lerp(Vector3.zero,rvUp,timer);
    }
}
