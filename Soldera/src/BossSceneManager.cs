/*
 * Drives a boss display that its own camera renders into an off-screen RenderTexture: a boss mesh
 * whose position, scale and shader values follow interpolators, plus two circles, a floating
 * window, two secondary meshes and a top mesh that animate in on show and out on hide. Awake
 * builds the interpolators, caches the renderers and creates the texture. Update then copies
 * interpolator values into transforms and material properties every frame. ShowBoss and HideBoss
 * only set targets, chaining later steps through end callbacks and Invoke timers. Changing
 * BossIndex or BossState moves the scene parts and reloads the boss texture by a name built from
 * both values.
 */
using UnityEngine;

using System;
using System.IO;

using SOLDERA.Utils;

using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;

public class BossSceneManager : MonoBehaviour {
    /// <summary>
    /// Per-boss layout: local positions for the circles and floating window, and a position and
    /// scale for each status, looked up by bossIndex.
    /// </summary>
    [Serializable]
    public class ZombieBossFloatingSprites {
        public Vector3 Circle1;
        public Vector3 Circle2;
        public Vector3 FloatingWindow;
        public Vector3 NormalPosition;
        public float NormalScale;
        public Vector3 KilledPosition;
        public float KilledScale;
    }
    
    [HideInInspector] public bool showDefaultInspector;
	public MeshRenderer BossRenderer;
	public Transform BossRootTransform;

    public enum BossStatus {
        Normal,
        Killed
    }
    private Vector3_Interpolator bossPosition;
    private FloatInterpolator bossShadowValue;
    private FloatInterpolator bossNoiseAmount;
    private FloatInterpolator bossMainAlpha;
    
    
    [HideInInspector]
    public ZombieBossFloatingSprites[] zombieBossFloatingSprites = new ZombieBossFloatingSprites[10];
    [HideInInspector]
    public InspectorTextureDictionary bossTextures = new InspectorTextureDictionary();

    // Scene RenderTexture
    public Camera bossSceneCamera;
    public RenderTexture bossSceneRenderTexture;
    
    // Scene Objects
    public MeshRenderer screens;
    public Transform circle1, circle2, floatingWindow, veryHigh, secondary1, secondary2;
    
    // Scene Object Renderers
    private MeshRenderer circle1_Renderer, circle2_Renderer, floatingWindowRenderer, veryHighRenderer, secondaryRenderer1, secondaryRenderer2;
    
    // Scene Animation Interpolators
    
    private ColorInterpolator circle1_Color, circle2_Color;
    private Vector3_Interpolator floatingWindow_Transitions;
    private FloatInterpolator veryHighAnimation;
    private ColorInterpolator secondaryColor;
    private FloatInterpolator jaugeAnimation1, jaugeAnimation2;
    
    /// <summary>
    /// Hidden spot, as an offset from transform.position; SetBoss overwrites only its y with the
    /// current entry's position y, so x and z keep their inspector values.
    /// </summary>
    [HideInInspector]
    public Vector3 BossShadowPosition;
    
    /// <summary>
    /// Not clamped here, so it relies on bossIndex having passed through SetBoss.
    /// </summary>
    [HideInInspector]
    public Vector3 BossVisiblePosition {
        get { return BossState == BossStatus.Normal ? zombieBossFloatingSprites[bossIndex].NormalPosition : zombieBossFloatingSprites[bossIndex].KilledPosition; }
    }
    
    public float BossScale {
        get { return BossState == BossStatus.Normal ? zombieBossFloatingSprites[bossIndex].NormalScale : zombieBossFloatingSprites[bossIndex].KilledScale; }
    }
    
    /// <summary>
    /// Constructed with Vector3.zero; Update copies it into the boss localScale, so the scale
    /// starts from that value until ShowBoss or delayedSetBoss sets a target.
    /// </summary>
    private Vector3_Interpolator bossBounce = new Vector3_Interpolator(Vector3.zero);
    
    private int bossIndex;
    public int BossIndex {
        get { return bossIndex; }
        // Only a real change calls setBoss, which clamps: with ten entries, BossIndex = 12 ends up
        // stored as 9.
        set {
            var changed = bossIndex != value;
            bossIndex = value;
            if (changed) {
                setBoss();
            }
        }
    }
    
    private BossStatus bossState;
    public BossStatus BossState {
        get { return bossState; }
        set {
            var changed = bossState != value;
            bossState = value;
            if (changed) {
                setBoss();
            }
        }
    }
    
    public RenderTexture BossScenetexture {
        get { return bossSceneCamera.targetTexture; }
    }
    
    /// <summary>
    /// First manager to run Awake; any other copy returns early from Awake and Update and never
    /// sets up its fields.
    /// </summary>
    private static BossSceneManager instance;
    
    void Awake() {
        if (instance != null) {
            return;
        }
        instance = this;
        
        // Starts at the hidden spot, so the first ShowBoss moves the boss from there to its
        // visible position.
        bossPosition = new Vector3_Interpolator(BossShadowPosition + transform.position);
        bossShadowValue = new FloatInterpolator(0);
        bossNoiseAmount = new FloatInterpolator(0);
        bossMainAlpha = new FloatInterpolator(1);
        
        circle1_Renderer = circle1.GetComponent<MeshRenderer>();
        circle2_Renderer = circle2.GetComponent<MeshRenderer>();
        floatingWindowRenderer = floatingWindow.GetChild(0).GetComponent<MeshRenderer>();
        veryHighRenderer = veryHigh.GetComponent<MeshRenderer>();
        secondaryRenderer1 = secondary1.GetComponent<MeshRenderer>();
        secondaryRenderer2 = secondary2.GetComponent<MeshRenderer>();
        
        // Distinct seeds make the two secondary meshes differ; material gives each renderer its
        // own instance, so the values don't collide.
        secondaryRenderer1.material.SetFloat("_Seed", 3.3427f);
        secondaryRenderer2.material.SetFloat("_Seed", 7.7857f);
        
        // Keep each material's own _FxColor RGB with alpha 0; ShowBoss later raises only the alpha
        // back to 1.
        var circle1_HideColor = circle1_Renderer.material.GetColor("_FxColor");
        var circle2_HideColor = circle2_Renderer.material.GetColor("_FxColor");
        circle1_HideColor.a = circle2_HideColor.a = 0;
        
        circle1_Color = new ColorInterpolator(circle1_HideColor);
        circle2_Color = new ColorInterpolator(circle2_HideColor);
        secondaryColor = new ColorInterpolator(new Color(0, 0, 0, 0));
        
        jaugeAnimation1 = new FloatInterpolator(0);
        jaugeAnimation2 = new FloatInterpolator(0);
        
        floatingWindow_Transitions = new Vector3_Interpolator(Vector3.zero);
        veryHighAnimation = new FloatInterpolator(0);
        
        // Width comes from the screen height at a fixed aspect: a height of 1080 gives (int)(1080
        // * 1.77) = 1911 pixels.
        bossSceneCamera.aspect = 1.77f;
        bossSceneRenderTexture = new RenderTexture((int)(Screen.height * bossSceneCamera.aspect), Screen.height, 24, RenderTextureFormat.ARGBHalf);
        bossSceneRenderTexture.Create();
        bossSceneRenderTexture.name = "RenderTexture - Boss Scene";
        bossSceneCamera.targetTexture = bossSceneRenderTexture;
        
        // HideBoss sets the starting targets, then Update pushes the current values at once, so no
        // frame shows the materials' raw values.
        HideBoss();
        Update();
    }
    
    bool mode;
    
    void Update() {
        if (instance != this) {
            return;
        }
        
        // The B key toggles between ShowBoss and HideBoss.
        if (Input.GetKeyDown(KeyCode.B)) {
            mode = !mode;
            if (mode) {
                ShowBoss();
            } else {
                HideBoss();
            }
        }
        
        BossRootTransform.position = bossPosition.value;
        BossRootTransform.localScale = bossBounce.value;
        BossRenderer.material.SetFloat("_Visibility", bossShadowValue.value);
        BossRenderer.material.SetFloat("_NoiseAmount", bossNoiseAmount.value);
        BossRenderer.material.SetFloat("_MainAlpha", bossMainAlpha.value);
        
        // The decorative renderers show only in the Normal state; in Killed, the early return
        // below leaves just the boss mesh values updated.
        circle1_Renderer.enabled = circle2_Renderer.enabled = secondaryRenderer1.enabled = secondaryRenderer2.enabled = floatingWindowRenderer.enabled = veryHighRenderer.enabled = BossState == BossSceneManager.BossStatus.Normal;
        
        if (BossState == BossSceneManager.BossStatus.Killed) {
            return;
        }
        
        circle1_Renderer.material.SetColor("_FxColor", circle1_Color.value);
        circle2_Renderer.material.SetColor("_FxColor", circle2_Color.value);
        
        secondaryRenderer1.material.SetColor("_Color", secondaryColor.value);
        secondaryRenderer2.material.SetColor("_Color", secondaryColor.value);
        
        secondaryRenderer1.material.SetFloat("_Jauge", jaugeAnimation1.value);
        secondaryRenderer2.material.SetFloat("_Jauge", jaugeAnimation2.value);
        
        floatingWindowRenderer.material.SetFloat("_Transition1", floatingWindow_Transitions.value.x);
        floatingWindowRenderer.material.SetFloat("_Transition2", floatingWindow_Transitions.value.y);
        floatingWindowRenderer.material.SetFloat("_Transition3", floatingWindow_Transitions.value.z);
        veryHighRenderer.material.SetFloat("_Alpha", veryHighAnimation.value);
    }
    
    /// <summary>
    /// Sets targets only; Update applies the values over the following frames.
    /// </summary>
    public void ShowBoss() {
        Debug.Log("Show Boss: " + bossIndex + " / " + bossState);
        bossNoiseAmount.setTarget(0f);
        // Starts a self-rescheduling noise loop that only HideBoss's CancelInvoke stops; calling
        // ShowBoss twice starts a second loop.
        randomNoiseFx();
        bossPosition.setTarget(BossVisiblePosition + transform.position, 0.5f);
        bossShadowValue.setTarget(1f, 1f, 1f, AnimatedInterpolationMode.Linear);
        bossBounce.setTarget(Vector3.one * BossScale);
        
        StreamingAssetUtility.LoadTextureAsync(bossTextures[GetBossSpriteName()], true, _onBossTextureLoaded);

        var _color1 = new Color(circle1_Color.value.r, circle1_Color.value.g, circle1_Color.value.b, 1);
        var _color2 = new Color(circle2_Color.value.r, circle2_Color.value.g, circle2_Color.value.b, 1);
        
        // The two circles differ only in the third argument (1.25 against 1.5), which staggers
        // them.
        circle1_Color.setTarget(_color1, 0.25f, 1.25f, AnimatedInterpolationMode.Linear);
        circle2_Color.setTarget(_color2, 0.25f, 1.5f, AnimatedInterpolationMode.Linear);
        
        // A four-step colour chain in which each end callback sets the next target and replaces
        // itself: red, red plus green, white, then alpha 1. The last step clears the callback and
        // starts the two _Jauge animations.
        secondaryColor.setTarget(new Color(1, 0, 0, 0), UnityEngine.Random.Range(0.1f, 0.5f), 2f, AnimatedInterpolationMode.Linear);
        secondaryColor.interpolationEndedCallback = () => {
            secondaryColor.setTarget(new Color(1, 1, 0, 0), UnityEngine.Random.Range(0.1f, 0.5f), AnimatedInterpolationMode.Linear);
            secondaryColor.interpolationEndedCallback = () => {
                secondaryColor.setTarget(new Color(1, 1, 1, 0), UnityEngine.Random.Range(0.1f, 0.5f), AnimatedInterpolationMode.Linear);
                secondaryColor.interpolationEndedCallback = () => {
                    secondaryColor.setTarget(new Color(1, 1, 1, 1), UnityEngine.Random.Range(0.1f, 0.5f), AnimatedInterpolationMode.Linear);
                    secondaryColor.interpolationEndedCallback = null;

                    // Each _Jauge value rises to 1 over a random 0.5–2 s; one second after it
                    // ends, its flicker loop starts.
                    jaugeAnimation1.setTarget(1, UnityEngine.Random.Range(0.5f, 2f), AnimatedInterpolationMode.Linear);
                    jaugeAnimation1.interpolationEndedCallback = () => {
                        Invoke("flickerJauge1", 1);
                        jaugeAnimation1.interpolationEndedCallback = null;
                    };
                    
                    jaugeAnimation2.setTarget(1, UnityEngine.Random.Range(0.5f, 2f), AnimatedInterpolationMode.Linear);
                    jaugeAnimation2.interpolationEndedCallback = () => {
                        Invoke("flickerJauge2", 1);
                        jaugeAnimation2.interpolationEndedCallback = null;
                    };

                };
            };
        };
        
        // Raises x, then y, then z to 1, and Update maps them to _Transition1, _Transition2 and
        // _Transition3.
        floatingWindow_Transitions.setTarget(Vector3.right, 0.25f, 1.5f, AnimatedInterpolationMode.Linear);
        floatingWindow_Transitions.interpolationEndedCallback = () => {
            floatingWindow_Transitions.setTarget(new Vector3(1, 1, 0), 0.25f, 0, AnimatedInterpolationMode.Linear);
            floatingWindow_Transitions.interpolationEndedCallback = () => {
                floatingWindow_Transitions.setTarget(Vector3.one, 0.25f, 0, AnimatedInterpolationMode.Linear);
                floatingWindow_Transitions.interpolationEndedCallback = null;
            };
        };
        
        veryHighAnimation.setTarget(1, 0.25f, 3f, AnimatedInterpolationMode.Linear);
    }
    
    /// <summary>
    /// Both ShowBoss and delayedSetBoss load through this callback, so whichever load finishes last
    /// sets _MainTex.
    /// </summary>
    private void _onBossTextureLoaded(Texture2D texture) {
        BossRenderer.sharedMaterial.SetTexture("_MainTex", texture);
    }
    
    /// <summary>
    /// The end callbacks are cleared before new targets are set, so a pending step of a ShowBoss
    /// chain can't raise the values again.
    /// </summary>
    public void HideBoss() {
        bossPosition.setTarget(BossShadowPosition + transform.position, 0.5f, 1, AnimatedInterpolationMode.EaseInOut);
        bossShadowValue.setTarget(0f, 1f);
        
        circle1_Color.setTarget(new Color(circle1_Color.value.r, circle1_Color.value.g, circle1_Color.value.b, 0), 0.25f, 0, AnimatedInterpolationMode.Linear);
        circle2_Color.setTarget(new Color(circle2_Color.value.r, circle2_Color.value.g, circle2_Color.value.b, 0), 0.25f, 0.125f, AnimatedInterpolationMode.Linear);
        secondaryColor.setTarget(new Color(0, 0, 0, 0), 0.25f, AnimatedInterpolationMode.Linear);
        floatingWindow_Transitions.interpolationEndedCallback = secondaryColor.interpolationEndedCallback = jaugeAnimation1.interpolationEndedCallback = jaugeAnimation2.interpolationEndedCallback = null;
        floatingWindow_Transitions.setTarget(Vector3.zero, 0.5f);
        veryHighAnimation.setTarget(0, 0.25f, AnimatedInterpolationMode.Linear);
        
        // Stops the noise and flicker loops and any pending delayedSetBoss. The _Jauge targets
        // come after this, so a flicker call can't override them.
        CancelInvoke();

        jaugeAnimation1.setTarget(0, 0.5f, AnimatedInterpolationMode.Linear);
        jaugeAnimation2.setTarget(0, 0.5f, AnimatedInterpolationMode.Linear);
        bossNoiseAmount.setTarget(5, 0.25f);
    }
    
    /// <summary>
    /// The parameter hides the field; both fields are written directly because the property setters
    /// would call back into setBoss.
    /// </summary>
    public void SetBoss(int bossIndex, BossStatus bossState) {
        bossIndex = Mathf.Clamp(bossIndex, 0, (zombieBossFloatingSprites.Length - 1));
        
        this.bossIndex = bossIndex;
        this.bossState = bossState;
        SetBoss(GetBossSpriteName());
        circle1.localPosition = zombieBossFloatingSprites[BossIndex].Circle1;
        circle2.localPosition = zombieBossFloatingSprites[BossIndex].Circle2;
        floatingWindow.localPosition = zombieBossFloatingSprites[BossIndex].FloatingWindow;
        // Only y is copied, so hiding drops the boss vertically from its current position.
        BossShadowPosition.y = BossState == BossStatus.Normal ? zombieBossFloatingSprites[bossIndex].NormalPosition.y : zombieBossFloatingSprites[bossIndex].KilledPosition.y;
    }
    
    private void setBoss() {
        SetBoss(bossIndex, bossState);
    }
    
    private string delayedBossId;
    /// <summary>
    /// In play mode the texture reload is deferred by 0.125 s through Invoke; in the editor it runs
    /// at once. Several calls inside the delay all load the last id stored.
    /// </summary>
    public void SetBoss(string bossId) {
        delayedBossId = bossId;
        if (Application.isPlaying) {
            Invoke("delayedSetBoss", 0.125f);
        } else {
            delayedSetBoss();
        }
    }
    
    private void delayedSetBoss() {
        // bossPosition is null until Awake has run, such as in the editor. The position is snapped
        // only when no animation is running, so a show or hide move is not cut short.
        if (bossPosition != null && !bossPosition.isAnimated) {
            bossPosition.setTarget(BossVisiblePosition + transform.position);
        }
        if (bossBounce != null) {
            // The scale is set first to the plain BossScale, then targeted at 1.1 times that with
            // Bounce mode.
            bossBounce.setTarget(Vector3.one * BossScale);
            bossBounce.setTarget(Vector3.one * BossScale * 1.1f, 0.25f, AnimatedInterpolationMode.Bounce);
        }
        StreamingAssetUtility.LoadTextureAsync(bossTextures[delayedBossId], true, _onBossTextureLoaded);
    }
    
    /// <summary>
    /// For example, Killed with index 3 gives "boss_fullbody_killed_3", which must be a key in
    /// bossTextures.
    /// </summary>
    public string GetBossSpriteName() {
        return "boss_fullbody_" + bossState.ToString().ToLower() + "_" + bossIndex;
    }
    
    /// <summary>
    /// Without a live instance, the callback, if given, receives null at once and nothing loads.
    /// </summary>
    public static void GetBossTexture(string spriteName, StreamingAssetUtility.LoadTextureCallback loadCallback = null) {
        if (instance == null) {
            if (loadCallback != null) {
                loadCallback(null);
            }
            return;
        }
        Debug.Log(spriteName + " " + instance.bossTextures[spriteName]);
        StreamingAssetUtility.LoadTextureAsync(instance.bossTextures[spriteName], true, loadCallback);
    }
    
    private void randomNoiseFx() {
        // Each call targets a random noise value in [0, 1], then schedules itself again after
        // 0.25–5 s.
        bossNoiseAmount.setTarget(UnityEngine.Random.value, 0.25f, SOLDERA.Map.Sprite.AnimatedInterpolationMode.Bounce);
        Invoke("randomNoiseFx", UnityEngine.Random.Range(0.25f, 5));
    }
    
    private void flickerJauge1() {
        // Repeats until CancelInvoke: a random target reached over 0.125–1 s, then the next call
        // after 0.25–1 s.
        jaugeAnimation1.setTarget(UnityEngine.Random.value, UnityEngine.Random.Range(0.125f, 1f), AnimatedInterpolationMode.Bounce);
        Invoke("flickerJauge1", UnityEngine.Random.Range(0.25f, 1f));
    }
    
    private void flickerJauge2() {
        jaugeAnimation2.setTarget(UnityEngine.Random.value, UnityEngine.Random.Range(0.125f, 1f), AnimatedInterpolationMode.Bounce);
        Invoke("flickerJauge2", UnityEngine.Random.Range(0.25f, 1f));
    }
}
