/*
 * A single particle in a pooled SolderaParticleSystem. It keeps its life timer and transform, and
 * each frame returns the matrix used to place its quad. The owning system wires it once with
 * _init, calls spawn to start a life, and calls update every frame. When the life runs out, update
 * calls the died callback and returns the hidden matrix. Subclasses override init and animate to
 * set starting values and motion.
 */
using System;
using UnityEngine;

namespace Soldera.Map.Particles
{
    public class SolderaParticle
    {
        /// <summary>
        /// An all-zero matrix maps every vertex to the origin, which collapses an unspawned or dead
        /// particle's quad so it is not drawn.
        /// </summary>
        private Matrix4x4 hiddenMatrix = Matrix4x4.zero;
        private Matrix4x4 currentMatrix = Matrix4x4.zero;

        private bool isSpawned;

        private ParticleSystemCallback particleDiedCallback;

        public bool isAlive { get; private set; }
        protected SolderaParticleSystemBase parent { get; private set; }

        public int ID { get; private set; }

        public float maxLife { get; protected set; }
        public float currentLife { get; protected set; }
        /// <summary>
        /// Returns 0 at spawn and reaches 1 at maxLife. A particle life of zero divides by zero.
        /// </summary>
        public float GetNormalisedLife()
        {
            return (currentLife / maxLife);
        }

        public Vector3 position { get; protected set; }
        public Color color { get; protected set; }
        public Vector3 rotation { get; protected set; }
        public Vector3 scale { get; protected set; }

        /// <summary>
        /// Unit quad centred on the origin. Its corners are transformed by the particle matrix, and
        /// spriteUvs gives the matching corner in the same order.
        /// </summary>
        public static readonly Vector3[] spriteVertices =
            {
                new Vector3(-0.5f, -0.5f, 0.0f), new Vector3(-0.5f, 0.5f, 0.0f),
                new Vector3(0.5f, -0.5f, 0.0f), new Vector3(0.5f, 0.5f, 0.0f)
            };

        public static readonly Vector2[] spriteUvs =
            {
                new Vector2(0.0f, 0.0f), new Vector2(0.0f, 1.0f),
                new Vector2(1.0f, 0.0f), new Vector2(1.0f, 1.0f)
            };

        public static readonly Int32[] spriteIndices =
            {
                0, 1, 3, 2
            };

        /// <summary>
        /// One-time wiring by the owning system. It sets the parent, slot index and died callback,
        /// which spawn and update depend on.
        /// </summary>
        public void _init(SolderaParticleSystemBase parent, int particleID, ParticleSystemCallback particleDiedCallback)
        {
            this.parent = parent;
            ID = particleID;
            this.particleDiedCallback = particleDiedCallback;
        }

        public virtual void init()
        {
            position = Vector3.zero;
            color = Color.white;
            rotation = Vector3.zero;
            scale = Vector3.zero;
        }

        /// <summary>
        /// maxLife is read from the parent at each spawn, so changing particleLife affects only
        /// particles spawned later.
        /// </summary>
        public void spawn()
        {
            isSpawned = isAlive = true;
            currentLife = 0;
            maxLife = parent.particleLife;

            init();
        }

        /// <summary>
        /// Ends the life by filling the timer. The particle dies on its next update, once deltaTime
        /// pushes currentLife past maxLife.
        /// </summary>
        protected void die()
        {
            currentLife = maxLife;
        }

        public Matrix4x4 update()
        {
            if (!isSpawned)
            {
                return hiddenMatrix;
            }

            currentLife += Time.deltaTime;
            // A particle stays alive while currentLife equals maxLife and dies only when it
            // exceeds it.
            isAlive = (currentLife <= maxLife);

            if (!isAlive)
            {
                isSpawned = false;
                // isSpawned is cleared before the callback, so later updates return the hidden
                // matrix until the slot is spawned again.
                particleDiedCallback(this);
                return hiddenMatrix;
            }
            
            animate();

            currentMatrix.SetTRS(position, Quaternion.Euler(rotation), scale);

            return currentMatrix;
        }

        protected virtual void animate()
        {
            position += Vector3.up * Time.deltaTime;
        }

        public virtual void destroy()
        {

        }
    }
}
