using Soldera.Map.Particles;
using UnityEngine;

/// <summary>
/// The same flight to the header, with the particles first bursting out around the source.
/// </summary>
public class ParticleSystemResourcesExplosionComponent : ParticleSystemResourcesComponent
{
    /// <summary>
    /// Burst radius, as a multiple of the particle size.
    /// </summary>
    public float burstRadius = 3f;

    protected override SolderaParticleSystemBase createSystem(Mesh mesh, Vector3 start, Vector3 end, float size)
    {
        SolderaParticleSystem_ResourcesExplosion explosion = new SolderaParticleSystem_ResourcesExplosion(ParticlesCount, mesh, ParticleDiedEventType, SystemDiedEventType);
        explosion.source = start;
        explosion.destination = end;
        explosion.size = size;
        explosion.burstRadius = size * burstRadius;
        return explosion;
    }
}
