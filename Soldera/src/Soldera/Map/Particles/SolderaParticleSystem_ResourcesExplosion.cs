using UnityEngine;

namespace Soldera.Map.Particles
{
    /// <summary>
    /// Resource particles that burst out around the source, then fly to the destination, where
    /// each one dies. All of them are out within a quarter of their life.
    /// </summary>
    public class SolderaParticleSystem_ResourcesExplosion : SolderaParticleSystem<SolderaParticleSystem_ResourcesExplosion.ResourceParticle>
    {
        public class ResourceParticle : SolderaParticle
        {
            private Vector3 burst;

            public override void init()
            {
                SolderaParticleSystem_ResourcesExplosion system = (SolderaParticleSystem_ResourcesExplosion)parent;
                color = Color.white;
                rotation = Vector3.zero;
                scale = Vector3.one * system.size;
                float angle = Random.Range(0f, 2f * Mathf.PI);
                burst = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * system.burstRadius * Random.value;
                position = system.source;
            }

            /// <summary>
            /// Out to the burst point for the first third of the life, then on to the destination.
            /// </summary>
            protected override void animate()
            {
                SolderaParticleSystem_ResourcesExplosion system = (SolderaParticleSystem_ResourcesExplosion)parent;
                float life = Mathf.Clamp01(GetNormalisedLife());
                Vector3 burstPoint = system.source + burst;
                position = life < 1f / 3f
                    ? Vector3.Lerp(system.source, burstPoint, life * 3f)
                    : Vector3.Lerp(burstPoint, system.destination, (life - 1f / 3f) * 1.5f);
            }
        }

        public Vector3 source;
        public Vector3 destination;
        public float size;
        public float burstRadius;

        public SolderaParticleSystem_ResourcesExplosion(int particlesCount, Mesh mesh, string particleDiedEventType, string systemDiedEventType)
            : base(particlesCount, mesh, particleDiedEventType, systemDiedEventType)
        {
            loop = false;
            autoDestruct = true;
            particleLife = 1.2f;
            particleRate = particlesCount / (particleLife * 0.25f);
        }

        /// <summary>
        /// Sprites shown for a resource amount: one per unit up to 10, then ten more for each
        /// tenfold (100 gives 20, 1000 gives 30).
        /// </summary>
        public static int GetSpriteCount(int amount)
        {
            if (amount <= 10)
            {
                return amount;
            }
            return 10 + Mathf.CeilToInt(Mathf.Log(amount / 10f, 10f) * 10f);
        }
    }
}
