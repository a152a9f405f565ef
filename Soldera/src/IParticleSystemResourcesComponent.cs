/*
 * Particle system component contract: source and destination widgets with their offsets, a
 * particle count, a material, its game object, event type names for a particle dying and for the
 * whole system dying, a callback, and DestroySystem.
 */
using UnityEngine;

/// <summary>
/// IParticle system resources component.
/// </summary>
public interface IParticleSystemResourcesComponent
{
    UIWidget source
    {
        get; set;
    }

    Vector3 PositionOffset
    {
        get; set;
    }

    Vector3 DestinationOffset
    {
        get; set;
    }

    UIWidget destination
    {
        get; set;
    }

    string ParticleDiedEventType
    {
        get; set;
    }

    string SystemDiedEventType
    {
        get; set;
    }

    int ParticlesCount
    {
        get; set;
    }

    ParticleSystemCallback DispatchWillDestroy
    {
        get; set;
    }

    Material ParticleSystemMaterial
    {
        get; set;
    }

    GameObject GameObject
    {
        get; set;
    }

    void DestroySystem();
}
