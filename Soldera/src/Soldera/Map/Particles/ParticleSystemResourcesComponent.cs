/*
 * Builds one flight of particles in Start, after its owner has set the public properties, so the
 * source, destination and counts must be in place before the first frame. The start point comes
 * from the source widget when there is one, or else from projecting a map sprite into NGUI space.
 * Update polls the finished system and tears the component down, while OnDestroy and DestroySystem
 * stop a flight that is still running. Subclasses change only the motion by overriding
 * createSystem, which receives positions and a size already converted from NGUI pixels to world
 * units.
 */
using Com.NordeVo.Core;
using SOLDERA.Map;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using SOLDERA.Utility;
using Soldera.Map.Particles;
using UnityEngine;

/// <summary>
/// Resource particles flying from a source (a widget, or a map sprite) to a header widget. Each
/// arrival raises ParticleDiedEventType on the front dispatcher; once the last one has arrived the
/// component tells DispatchWillDestroy and destroys its game object.
/// </summary>
public class ParticleSystemResourcesComponent : MonoBehaviour, IParticleSystemResourcesComponent
{
    private class FlyingParticleSystem : SolderaParticleSystem<FlyingParticle>
    {
        public Vector3 source;
        public Vector3 destination;
        public float size;

        public FlyingParticleSystem(int particlesCount, Mesh mesh, string particleDiedEventType, string systemDiedEventType)
            : base(particlesCount, mesh, particleDiedEventType, systemDiedEventType)
        {
            loop = false;
            autoDestruct = true;
            particleLife = 0.8f;
            // Every particle is emitted within the first half of one particle life: 20 particles
            // with a life of 0.8 give a rate of 20 / 0.4 = 50.
            particleRate = particlesCount / (particleLife * 0.5f);
        }
    }

    private class FlyingParticle : SolderaParticle
    {
        public override void init()
        {
            color = Color.white;
            rotation = Vector3.zero;
            // Size and source are read from the parent when each particle starts, so createSystem
            // has to set them right after construction and before any particle is emitted.
            scale = Vector3.one * ((FlyingParticleSystem)parent).size;
            position = ((FlyingParticleSystem)parent).source;
        }

        /// <summary>
        /// Slow at first, fast on arrival.
        /// </summary>
        protected override void animate()
        {
            FlyingParticleSystem system = (FlyingParticleSystem)parent;
            float life = Mathf.Clamp01(GetNormalisedLife());
            // Squaring the life eases in: at half life a particle has covered a quarter of the
            // way. The clamp pins it to the destination if the normalised life goes past 1.
            position = Vector3.Lerp(system.source, system.destination, life * life);
        }
    }

    public Material particleSystemMaterial;
    /// <summary>
    /// Particle size, in NGUI pixels.
    /// </summary>
    public float particleSize = 40f;
    public IMapSprite sprite;

    protected SolderaParticleSystemBase system;

    public UIWidget source { get; set; }
    public Vector3 PositionOffset { get; set; }
    public Vector3 DestinationOffset { get; set; }
    public UIWidget destination { get; set; }
    public string ParticleDiedEventType { get; set; }
    public string SystemDiedEventType { get; set; }
    public int ParticlesCount { get; set; }
    public ParticleSystemCallback DispatchWillDestroy { get; set; }
    public GameObject GameObject { get; set; }

    public Material ParticleSystemMaterial
    {
        get { return particleSystemMaterial; }
        set { particleSystemMaterial = value; }
    }

    void Awake()
    {
        GameObject = gameObject;
    }

    /// <summary>
    /// The fields are set right after the component is made, so the system is built here. It
    /// works in world space, at the widgets' positions.
    /// </summary>
    void Start()
    {
        MeshFilter meshFilter = Tools.getOrAddComponent<MeshFilter>(gameObject);
        MeshRenderer meshRenderer = Tools.getOrAddComponent<MeshRenderer>(gameObject);
        meshRenderer.material = particleSystemMaterial;
        // The particles take the destination widget's layer, so the camera that draws the header
        // also draws them.
        gameObject.layer = destination.gameObject.layer;
        // The transform is reset because particle positions are already world positions and must
        // be drawn unchanged.
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
        transform.localScale = Vector3.one;

        UIRoot root = NGUIUtility.GetInstance().GetRoot();
        // The root's scale turns NGUI pixels into world units, and with no root a pixel counts as
        // one unit. Example: a root scale of 0.0025 makes the default size of 40 pixels 0.1 units.
        float pixelToWorld = root == null ? 1f : root.transform.localScale.x;
        Vector3 start;
        if (source != null)
        {
            start = source.transform.position;
        }
        else
        {
            // With no source widget, the sprite must be set: its map position is shifted by the
            // map's offset and projected by the NGUI positioning camera.
            Vector3 ngui = NGUIUtility.GetInstance().GetWorldToNGUIPoint(sprite.position + Map.Instance.offsetFromInitialLocation, Map.Instance.NguiPositioningCamera);
            start = (root == null ? Vector3.zero : root.transform.position) + ngui * pixelToWorld;
        }
        // The offsets are in NGUI pixels, so they go through the same scale as the size.
        system = createSystem(meshFilter.mesh, start + PositionOffset * pixelToWorld, destination.transform.position + DestinationOffset * pixelToWorld, particleSize * pixelToWorld);
        // The dispatcher is attached after creation, so the particle and system death events reach
        // the front dispatcher.
        system.eventDispatcher = Plugin.Instance.FrontDispatcher;
    }

    protected virtual SolderaParticleSystemBase createSystem(Mesh mesh, Vector3 start, Vector3 end, float size)
    {
        FlyingParticleSystem flying = new FlyingParticleSystem(ParticlesCount, mesh, ParticleDiedEventType, SystemDiedEventType);
        flying.source = start;
        flying.destination = end;
        flying.size = size;
        return flying;
    }

    void Update()
    {
        if (system != null && system.destroyed)
        {
            // The reference is cleared before the callback and Destroy, so the OnDestroy that
            // follows does not destroy the system a second time.
            system = null;
            if (DispatchWillDestroy != null)
            {
                DispatchWillDestroy(this);
            }
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        DestroySystem();
    }

    /// <summary>
    /// This does nothing before Start has built the system, or after Update has cleared it.
    /// </summary>
    public void DestroySystem()
    {
        if (system != null)
        {
            system.destroy();
        }
    }
}
