/// <summary>
/// Called back with a particle system resources component.
/// </summary>
public delegate void ParticleSystemCallback(IParticleSystemResourcesComponent syst);
