using System.Collections.Generic;

namespace Soldera.Map.Particles
{
    /// <summary>
    /// Every live particle system registers here and is updated once a frame by whoever drives
    /// the manager (the particle controller component, the comm room).
    /// </summary>
    public static class SolderaParticleSystemManager
    {
        private static List<SolderaParticleSystemBase> systems = new List<SolderaParticleSystemBase>();

        public static void init()
        {
            systems.Clear();
        }

        public static void register(SolderaParticleSystemBase system)
        {
            if (!systems.Contains(system))
            {
                systems.Add(system);
            }
        }

        public static void unregister(SolderaParticleSystemBase system)
        {
            systems.Remove(system);
        }

        /// <summary>
        /// Runs on a copy, since a system that dies during its update unregisters itself.
        /// </summary>
        public static void update()
        {
            foreach (SolderaParticleSystemBase system in systems.ToArray())
            {
                system.update();
            }
        }

        public static void destroy()
        {
            foreach (SolderaParticleSystemBase system in systems.ToArray())
            {
                system.destroy();
            }
            systems.Clear();
        }
    }
}
