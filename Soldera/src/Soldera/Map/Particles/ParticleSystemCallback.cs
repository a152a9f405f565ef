/*
 * Callback that receives one SolderaParticle and returns nothing.
 */
namespace Soldera.Map.Particles
{
    public delegate void ParticleSystemCallback(SolderaParticle particle);
}
