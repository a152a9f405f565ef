/*
 * Particle kinds named by short codes, with NONE as the zero value.
 */
namespace Soldera.Map.Particles
{
    public enum SolderaParticleType
    {
        NONE,
        CC1,
        CC2,
        CC3,
        TC,
        SC,
        XP,
        IP
    }
}
