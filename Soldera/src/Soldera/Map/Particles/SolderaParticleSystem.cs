/*
 * Pooled particle systems that draw every particle as a quad in one shared mesh. The generic
 * system preallocates a fixed number of particles of type T, four vertices per particle, and a
 * queue of free slot indices. Each update spawns particles at the configured rate from that queue,
 * updates every slot and writes its transformed corners into the mesh. Dying particles report back
 * through _particleDied, which raises the particle-died event and either requeues the slot or ends
 * the system. Every system registers with SolderaParticleSystemManager when built and unregisters
 * on destroy.
 */
namespace Soldera.Map.Particles
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Soldera.Map.Particles;
    using SOLDERA.Map.Utils;

    /// <summary>
    /// Shared state for all systems: rate, life, loop and destruct flags, event names and the mesh
    /// buffers.
    /// </summary>
    public abstract class SolderaParticleSystemBase
    {
        public int maxParticlesCount { get; protected set; }

        /// <summary>
        /// The rate is clamped to at least one particle per second and sets the spawn interval.
        /// Setting 0.5 gives rate 1 and interval 1 s. Setting 5 gives an interval of 0.2 s.
        /// </summary>
        public float particleRate
        {
            get { return _particleRate; }
            set
            {
                _particleRate = Mathf.Max(value, 1.0f);
                spawnTime = 1.0f / _particleRate;
            }
        }
        private float _particleRate = 0;
        protected float spawnTime = 0;

        public float particleLife = 1.0f;
        public bool loop = true;
        public bool autoDestruct = false;

        public bool destroyed { get; private set; }
        /// <summary>
        /// The number of slots taken from the free-slot queue and not yet returned to it.
        /// </summary>
        public int usedParticlesCount { get { return maxParticlesCount - availableParticles.Count; } }

        public Com.NordeVo.Core.Event.IEventDispatcher eventDispatcher;
        protected string particleDiedEventType = "EVT_PARTICLE_UNDEFINED_PARTICLE_DIED";
        protected string systemDiedEventType = "EVT_PARTICLE_UNDEFINED_SYSTEM_DIED";

        /// <summary>
        /// Four entries per particle, with particle p at offsets 4p to 4p+3.
        /// </summary>
        protected Vector3[] vertices;
        protected Color[] colors;
        protected Vector2[] uvs;
        protected int[] indices;
        protected Mesh mesh;

        protected Queue<int> availableParticles = new Queue<int>();

        protected float timer;

        public virtual void update()
        {

        }
        
        public virtual void destroy()
        {
            destroyed = true;
        }
    }

    public class SolderaParticleSystem<T> : SolderaParticleSystemBase where T : SolderaParticle, new()
    {
        /// <summary>
        /// Spawned minus died over the life of the system; this can be non-zero while particles are
        /// alive.
        /// </summary>
        public int currentlyVisibleParticles { get { return spawnedParticles - deadParticles; } }
        public bool hasVisibleParticles { get { return (currentlyVisibleParticles != 0); } }

        private T[] particles;

        private int spawnedParticles;
        private int deadParticles;

        public bool updateColors = false;

        private float currentTime;
        private float nextSpawnTime;

        private Matrix4x4 particleTRS;
        private Color particleColor;

        public SolderaParticleSystem(int particlesCount, Mesh mesh)
            : this(particlesCount, mesh, null, null)
        {

        }

        /// <summary>
        /// Builds all particles up front with uvs and indices, pushes the initial mesh, then sets
        /// the default rate of 5 per second and registers with the manager. Null event names
        /// suppress the matching dispatch.
        /// </summary>
        public SolderaParticleSystem(int particlesCount, Mesh mesh, string particleDiedEventType, string systemDiedEventType)
        {
            maxParticlesCount = particlesCount;
            this.mesh = mesh;
            this.particleDiedEventType = particleDiedEventType;
            this.systemDiedEventType = systemDiedEventType;

            particles = new T[maxParticlesCount];

            vertices = new Vector3[4 * maxParticlesCount];
            colors = new Color[4 * maxParticlesCount];
            uvs = new Vector2[4 * maxParticlesCount];
            List<int> indicesList = new List<int>();

            for (var i = 0; i < maxParticlesCount; ++i)
            {
                particles[i] = new T();
                particles[i]._init(this, i, this._particleDied);

                var offsetX = i * 4;
    
                for (var v = 0; v < 4; ++v)
                {
                    vertices[offsetX + v] = Vector3.zero;
                    colors[offsetX + v] = Color.white;
                    uvs[offsetX + v] = SolderaParticle.spriteUvs[v];
                }
                
                indicesList.AddRange(Tools.getQuadIndices(offsetX));

                availableParticles.Enqueue(i);
            }

            this.indices = indicesList.ToArray();

            mesh.vertices = vertices;
            mesh.colors = colors;
            mesh.uv = uvs;
            mesh.SetTriangles(indices, 0);

            this.particleRate = 5.0f;

            SolderaParticleSystemManager.register(this);
        }

        /// <summary>
        /// Spawns one particle plus any whole intervals that were overshot. For example, with a 0.2
        /// s interval, nextSpawnTime 0 and currentTime 0.45: the error is 0.45, so 1 + floor(2.25)
        /// = 3 spawn and nextSpawnTime becomes 0.6. Spawning stops early when no slot is free.
        /// </summary>
        private void spawnParticles()
        {
            var numOfParticlesToSpawn = 0;

            if (currentTime >= nextSpawnTime)
            {
                numOfParticlesToSpawn = 1;

                var error = currentTime - nextSpawnTime;
                numOfParticlesToSpawn += Mathf.FloorToInt(error / spawnTime);
                
                nextSpawnTime += spawnTime * numOfParticlesToSpawn;
            }

            // The clock advances after the check, so the first call at time 0 spawns at once.
            currentTime += Time.deltaTime;

            if (numOfParticlesToSpawn > 0)
            {
                for (var i = 0; i < numOfParticlesToSpawn; i++)
                {
                    if (availableParticles.Count == 0)
                    {
                        break;
                    }

                    var particleID = availableParticles.Dequeue();

                    particles[particleID].spawn();
                    ++spawnedParticles;
                }
            }
        }

        public override void update()
        {
            if (destroyed)
            {
                return;
            }

            timer += Time.deltaTime;

            spawnParticles();

            // Once particles have spawned and all of them have died, the mesh is left as it is
            // until something spawns again.
            if ((spawnedParticles != 0) && (!hasVisibleParticles))
            {
                return;
            }

            updateSystem();

            // Every slot is processed, and unspawned ones return the hidden matrix, so their quads
            // collapse to the origin.
            for (var p = 0; p < maxParticlesCount; p++)
            {
                particleTRS = particles[p].update();

                if (updateColors)
                {
                    particleColor = particles[p].color;
                }

                var offset_4 = p * 4;

                if (!updateColors)
                {
                    for (var v = 0; v < 4; ++v)
                    {
                        vertices[offset_4 + v] = particleTRS.MultiplyPoint3x4(SolderaParticle.spriteVertices[v]);
                    }
                } else {
                    for (var v = 0; v < 4; ++v)
                    {
                        vertices[offset_4 + v] = particleTRS.MultiplyPoint3x4(SolderaParticle.spriteVertices[v]);
                        colors[offset_4 + v] = particleColor;
                    }
                }
            }

            mesh.vertices = vertices;

            // Colours are uploaded only when updateColors is set; otherwise the white colours from
            // construction stay.
            if (updateColors)
            {
                mesh.colors = colors;
            }

            mesh.RecalculateBounds();
        }

        public virtual void updateSystem()
        {
        }

        /// <summary>
        /// Called by a particle from inside its update when its life runs out. The subclass hook
        /// runs before the dead count is raised.
        /// </summary>
        private void _particleDied(SolderaParticle particle)
        {
            if ((eventDispatcher != null) && (particleDiedEventType != null))
            {
                eventDispatcher.DispatchEvent(particleDiedEventType);
            }

            particleDied(particle);

            ++deadParticles;

            // Looping systems reuse the slot at once; non-looping ones never requeue it, and can
            // self-destruct only when autoDestruct is set and no particle is still visible or
            // waiting to spawn.
            if (loop)
            {
                availableParticles.Enqueue(particle.ID);
            }
            else if (autoDestruct && !hasVisibleParticles && (availableParticles.Count == 0))
            {
                destroy();
            }
        }

        protected virtual void particleDied(SolderaParticle particle)
        {
        }

        /// <summary>
        /// Only for non-looping, live systems. It rebuilds the free-slot queue from every slot that
        /// is not alive, so spawning can start again.
        /// </summary>
        public void restart()
        {
            if (loop || destroyed)
            {
                return;
            }

            availableParticles.Clear();

            for (var i = 0; i < maxParticlesCount; i++)
            {
                if (!particles[i].isAlive)
                {
                    availableParticles.Enqueue(i);
                }
            }
        }

        /// <summary>
        /// Runs at most once. It destroys the particles, unregisters from the manager, raises the
        /// system-died event with this system, clears the mesh and then marks the system destroyed.
        /// </summary>
        public override void destroy()
        {
            if (destroyed)
            {
                return;
            }

            for (var i = 0; i < particles.Length; ++i)
            {
                particles[i].destroy();
            }

            SolderaParticleSystemManager.unregister(this);

            if ( (eventDispatcher != null) && (systemDiedEventType != null) )
            {
                eventDispatcher.DispatchEvent(systemDiedEventType, new ParticleSystemDiedEventData(this));
            }

            mesh.Clear();

            base.destroy();
        }
    }

    /// <summary>
    /// Payload of the system-died event, carrying the system that ended.
    /// </summary>
    public class ParticleSystemDiedEventData : Com.NordeVo.Core.Event.IEventData
    {
        public SolderaParticleSystemBase ParticleSystem = null;
        public ParticleSystemDiedEventData(SolderaParticleSystemBase particleSystem)
        {
            ParticleSystem = particleSystem;
        }
    }
}
