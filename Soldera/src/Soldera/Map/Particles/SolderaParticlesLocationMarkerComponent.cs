/*
 * Builds the marker system in Start from the serialized count, material and loop flag, so changing
 * them later has no effect. The sparks move in the object's local space. Update watches the
 * system's destroyed flag, which autoDestruct lets only a burst reach on its own, and it reports
 * that once.
 */
using SOLDERA.Map.Utils;
using Soldera.Map.Particles;
using UnityEngine;

/// <summary>
/// Sparks rising from a point of the map: a steady fountain when looping, otherwise one burst,
/// after which destroyedCallback is told.
/// </summary>
public class SolderaParticlesLocationMarkerComponent : MonoBehaviour
{
    private class MarkerParticleSystem : SolderaParticleSystem<MarkerParticle>
    {
        public MarkerParticleSystem(int particlesCount, Mesh mesh, bool loop) : base(particlesCount, mesh)
        {
            this.loop = loop;
            // A fountain never destroys itself and lasts until OnDestroy.
            autoDestruct = !loop;
            updateColors = true;
            particleLife = 1.5f;
            // A burst is all out within a quarter of the life; a fountain keeps every slot busy.
            particleRate = loop ? particlesCount / particleLife : particlesCount / (particleLife * 0.25f);
        }
    }

    private class MarkerParticle : SolderaParticle
    {
        private Vector3 start;

        public override void init()
        {
            float angle = Random.Range(0f, 2f * Mathf.PI);
            // A random angle, and a radius of 0.5 times a uniform value, gather the start points
            // toward the centre of the disc.
            start = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * 0.5f * Random.value;
            position = start;
            rotation = Vector3.zero;
            scale = Vector3.one * 0.1f;
            color = Color.white;
        }

        protected override void animate()
        {
            float life = Mathf.Clamp01(GetNormalisedLife());
            // Vector3.back is -z, so each spark travels one unit over its life as its alpha falls
            // from 1 to 0. At half life it is 0.5 units out with alpha 0.5.
            position = start + Vector3.back * life;
            color = new Color(1f, 1f, 1f, 1f - life);
        }
    }

    public delegate void DestroyedCallback(SolderaParticlesLocationMarkerComponent system);

    public DestroyedCallback destroyedCallback;
    public Material particleSystemMaterial;
    public bool loop = true;
    public int particlesCount = 30;

    private MarkerParticleSystem system;

    void Start()
    {
        MeshFilter meshFilter = Tools.getOrAddComponent<MeshFilter>(gameObject);
        Tools.getOrAddComponent<MeshRenderer>(gameObject).material = particleSystemMaterial;
        system = new MarkerParticleSystem(particlesCount, meshFilter.mesh, loop);
    }

    void Update()
    {
        if (system != null && system.destroyed)
        {
            // The reference is cleared first, so the callback fires only once and a later
            // OnDestroy skips destroy.
            system = null;
            if (destroyedCallback != null)
            {
                destroyedCallback(this);
            }
        }
    }

    void OnDestroy()
    {
        if (system != null)
        {
            system.destroy();
        }
    }
}
