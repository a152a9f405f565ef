/*
 * Plays a timed map effect. StartAnimation drives three shader parameters from 0 to 1 along
 * inspector curves over AnimationTime. It also fades in a territory label on a separately
 * instantiated NGUI prefab and pulses the scale of a header sprite shared by all instances. Update
 * pushes each interpolator's value into the material, label, sprite and NGUI position while that
 * interpolator is animating. Unless externalUse is on, the root object and the NGUI prefab are
 * destroyed AnimationTime + 2 seconds after the start. Tutorial state, read from the linear
 * tutorial provider, decides whether the header sprite is looked up.
 */
using SOLDERA.Header;
using SOLDERA.Map;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using SOLDERA.Utility;
using UnityEngine;

public class SecureZoneFx : MonoBehaviour
{
    /// <summary>
    /// Also sets the destroy delay (AnimationTime + 2) and, with territoryBounceSpeed, the time
    /// after Awake at which the sprite bounce stops re-arming.
    /// </summary>
    public const float AnimationTime = 4;
    private const float territoryBounceMax = 1.5f;
    private const float territoryBounceSpeed = 0.5f;

    private static readonly Color hiddenTextColor = new Color(1, 1, 1, 0);
    private static readonly Color visibleTextColor = Color.white;
    private static readonly Vector3 nguiStartOffset = new Vector3(0, 0, -0.15f);
    private static readonly Vector3 nguiFinalOffset = new Vector3(0, 0, 0.15f);

    /// <summary>
    /// When on, Update advances the interpolator manager itself, Space restarts the animation, and
    /// the automatic destroy is skipped.
    /// </summary>
    [Tooltip("Toogle on to test this prefab outside the map")]
    public bool externalUse;

    private MeshRenderer meshRenderer;

    public AnimationCurve kamehamehaCurve;
    public AnimationCurve hexaCurve;
    public AnimationCurve hexaGlowCurve;

    public Transform RootTransform;

    private FloatInterpolator kamehameha = new FloatInterpolator(0);
    private FloatInterpolator hexa = new FloatInterpolator(0);
    private FloatInterpolator hexaGlow = new FloatInterpolator(0);
    private ColorInterpolator territoryColor = new ColorInterpolator(hiddenTextColor);
    private Vector3_Interpolator nguiOffset = new Vector3_Interpolator(nguiStartOffset);
    private FloatInterpolator territoryBounce = new FloatInterpolator(1);

    private UILabel territoryLabel;
    private GameObject nguiComponent;
    /// <summary>
    /// Static, so every instance shares one header sprite; it is found the first time an instance
    /// wakes outside the linear tutorial and is not cleared here.
    /// </summary>
    private static UISprite territorySprite;
    /// <summary>
    /// Set in Awake rather than StartAnimation, so the bounce cut-off in Update is measured from
    /// when the component woke.
    /// </summary>
    private float startTime;

    private bool isInTuto = true;
    public GameObject NguiComponent { get { return nguiComponent; } }

    private bool useIpParticles;

    public void Awake()
    {
        startTime = Time.time;
        RootTransform = transform.parent;

        // Must run before the sprite lookup below, because it sets isInTuto.
        _checkLinearTuto();

        if (territorySprite == null && !isInTuto)
        {
            territorySprite = Tools.FindInChildren(HeaderManager.GetInstance().GetRoot().gameObject, "Middle").GetComponent<UISprite>();
        }
    }

    SOLDERA.Tutorial.ITutorialLinearProvider __tutorialLinearProvider;
    /// <summary>
    /// Fetched from the plugin on first use; later reads return the cached provider.
    /// </summary>
    private SOLDERA.Tutorial.ITutorialLinearProvider _tutorialLinearProvider
    {
        get
        {
            if(__tutorialLinearProvider != null)
                return __tutorialLinearProvider;
            return __tutorialLinearProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<SOLDERA.Tutorial.ITutorialLinearProvider>();
        }
    }

    private void _checkLinearTuto()
    {
        // Removing first keeps repeated calls from stacking listeners; the handler re-adds itself
        // after each step change until the linear tutorial is complete, then stays removed.
        _tutorialLinearProvider.RemoveEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", _checkLinearTuto); // Remove listener

        if (_tutorialLinearProvider.LinearIsComplete)
        {
            isInTuto = false;
        }
        else
        {
            _tutorialLinearProvider.AddEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", _checkLinearTuto);
        }
    }

    private bool isDestroyed = false;

    /// <summary>
    /// Destroy this object in the specified time.
    /// </summary>
    public void Destroy(float time)
    {
        // Zero destroys at once; any other value defers the call through Invoke by method name.
        if (time == 0)
        {
            delayedDestroyed();
        }
        else
        {
            Invoke("delayedDestroyed", time);
        }
    }

    private void delayedDestroyed()
    {
        // Set first so Update and StartAnimation become no-ops for the rest of the frame, since
        // Unity removes destroyed objects only at frame end.
        isDestroyed = true;
        // The parent is the root captured in Awake; the NGUI object is instantiated without a
        // parent, so it is destroyed separately.
        Destroy(transform.parent.gameObject);
        if (nguiComponent != null)
        {
            Destroy(nguiComponent);
        }
    }

    public void OnDisable()
    {
        // Drops the re-arming callback and restores the shared sprite's scale, so a disabled
        // effect leaves the header at normal size.
        territoryBounce.interpolationEndedCallback = null;
        if (territorySprite != null)
        {
            territorySprite.transform.localScale = Vector3.one;
        }
    }

    public void StartAnimation(int influencePoints, int territoryPoints)
    {
        if(isDestroyed)
        {
            return;
        }

        if (meshRenderer == null)
        {
            meshRenderer = GetComponent<MeshRenderer>();
        }

        // Each interpolator is targeted at 0 and then at 1 over AnimationTime with its own curve,
        // so a restart begins again from 0.
        kamehameha.setTarget(0);
        kamehameha.setTarget(1, AnimationTime, 0, kamehamehaCurve);

        hexa.setTarget(0);
        hexa.setTarget(1, AnimationTime, 0, hexaCurve);

        hexaGlow.setTarget(0);
        hexaGlow.setTarget(1, AnimationTime, 0, hexaGlowCurve);

        // A new NGUI label object is created on every call; Update positions it while nguiOffset
        // animates.
        nguiComponent = (GameObject)Instantiate(Resources.Load<GameObject>("MapFX/Map/SecureZoneNgui"));
        territoryLabel = nguiComponent.transform.Find("TerritoryLabel").GetComponent<UILabel>();

        territoryColor.setTarget(visibleTextColor, 2, 2, AnimatedInterpolationMode.Bounce);

        territoryBounce.setTarget(territoryBounceMax, territoryBounceSpeed, AnimatedInterpolationMode.Bounce);
        // Re-arms the bounce each time it ends, giving a repeating pulse until Update clears this
        // callback.
        territoryBounce.interpolationEndedCallback = () =>
        {
            territoryBounce.setTarget(territoryBounceMax, territoryBounceSpeed, AnimatedInterpolationMode.Bounce);
        };

        nguiOffset.setTarget(nguiFinalOffset, 3);

        // Applies the starting values in this frame instead of waiting for the next Update.
        Update();

        if (useIpParticles)
        {
            Soldera.Map.Particles.ParticleEvent e = new Soldera.Map.Particles.ParticleEvent();
            e.ParticleType = Soldera.Map.Particles.SolderaParticleType.IP;
            e.ParticlesCount = influencePoints;
            e.SourceEntity = this;

            if (!isInTuto)
            {
                Com.NordeVo.Core.Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTRL_PARTICLE_START_NEW_SYSTEM", e);
            }
        }

        if (!externalUse)
        {
            // Invoke calls the zero-argument delayedDestroyed method, and is removed only outside
            // test mode.
            Invoke("delayedDestroyed", AnimationTime + 2);
        }
    }

    private void Update()
    {
        if(isDestroyed)
        {
            return;
        }

        if (externalUse)
        {
            // Only in external use does this component advance the shared
            // AnimatedInterpolatorManager; otherwise it does not advance it here.
            AnimatedInterpolatorManager.update(Time.time);
        }
        
        if (meshRenderer == null)
        {
            meshRenderer = GetComponent<MeshRenderer>();
        }

        // Values are written only while an interpolator animates, so the material keeps the last
        // written value afterwards.
        if (kamehameha.isAnimated)
        {
            meshRenderer.material.SetFloat ("_Kamehameha", kamehameha.value);
        }

        if (hexa.isAnimated)
        {
            meshRenderer.material.SetFloat ("_Hexa", hexa.value);
        }

        if (hexaGlow.isAnimated)
        {
            meshRenderer.material.SetFloat ("_HexaGlow", hexaGlow.value);
        }

        if (territoryColor.isAnimated)
        {
            territoryLabel.color = territoryColor.value;
        }

        if (territoryBounce.isAnimated && territorySprite != null)
        {
            territorySprite.transform.localScale = Vector3.one * territoryBounce.value;
        }

        // Example: after Awake at 10 s, the callback is cleared once Time.time passes 14.5 s, so
        // the running bounce finishes without being re-armed.
        if (Time.time - startTime > AnimationTime + territoryBounceSpeed)
        {
            territoryBounce.interpolationEndedCallback = null;
        }

        if (externalUse && Input.GetKeyUp(KeyCode.Space))
        {
            StartAnimation(3, 1);
        }

        if (nguiComponent != null && nguiOffset.isAnimated)
        {
            // Dividing by the map's screen scale keeps the label at a constant on-screen size. Its
            // position is the world point plus the animated offset, projected into NGUI space
            // through the map's positioning camera.
            nguiComponent.transform.localScale = Vector3.one / Map.Instance.currentScreenScale;
            nguiComponent.transform.localPosition = NGUIUtility.GetInstance().GetWorldToNGUIPoint(transform.position + nguiOffset.value, Map.Instance.NguiPositioningCamera);
        }
    }
}
