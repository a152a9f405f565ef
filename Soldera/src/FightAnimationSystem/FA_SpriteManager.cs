/*
 * Batches sprites into one Unity mesh on the handler object and rebuilds that mesh every frame.
 * One instance is reachable through Instance, and the constructor refuses a second one until
 * Dispose clears it. Sprites register through AddSprite and RemoveSprite. While a pass over the
 * list is running, the locked flag sends those calls to toAdd and toRemove instead. Update applies
 * those queued changes after updating the root sprites and before it gathers their vertices, UVs
 * and colors into the mesh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace FightAnimationSystem
{
    class FA_SpriteManager
    {
        public static FA_SpriteManager Instance { get; private set; }

        public UIAtlas atlas { get; private set; }

        /// <summary>
        /// Capacity of the prebuilt index buffer. Update copies six indices per registered sprite
        /// from it, so Array.Copy throws once more than this many sprites are registered.
        /// </summary>
        private const int maxSprites = 256;

        private List<FA_Sprite> sprites = new List<FA_Sprite>();

        private List<Vector3> vertices = new List<Vector3>();
        private List<Vector2> uvs = new List<Vector2>();
        private List<Color> colors = new List<Color>();

        private MeshRenderer meshRenderer;
        private MeshFilter meshFilter;

        public static readonly Matrix4x4 identity = Matrix4x4.identity;

        private int[] indicesBuffer;

        /// <summary>
        /// True only inside ApplySprites and ApplyRootSprites, so a callback that adds or removes
        /// sprites does not change the list being iterated.
        /// </summary>
        private bool locked = false;

        private List<FA_Sprite> toAdd = new List<FA_Sprite>();
        private List<FA_Sprite> toRemove = new List<FA_Sprite>();

        public FA_SpriteManager(GameObject handler, UIAtlas atlas, Material spriteMaterial)
        {
            if (FA_SpriteManager.Instance != null)
                throw new Exception("An instance of FA_SpriteManager already exists");

            FA_SpriteManager.Instance = this;

            this.atlas = atlas;

            // Existing components on the handler are reused; they are added only when absent.
            this.meshRenderer = handler.GetComponent<MeshRenderer>();
            if (this.meshRenderer == null)
                this.meshRenderer = handler.AddComponent<MeshRenderer>();

            this.meshRenderer.sharedMaterial = spriteMaterial;

            this.meshFilter = handler.GetComponent<MeshFilter>();
            if (this.meshFilter == null)
                this.meshFilter = handler.AddComponent<MeshFilter>();

            this.indicesBuffer = SOLDERA.Map.Utils.Tools.createMultipleQuadsIndices(maxSprites);
        }

        public void AddSprite(FA_Sprite sprite)
        {
            // A sprite already queued in toAdd passes this check again and is queued twice. When
            // Update replays the queue through AddSprite, this check drops the duplicate.
            if (this.sprites.Contains(sprite))
                return;

            if (this.locked)
                this.toAdd.Add(sprite);
            else
                this.sprites.Add(sprite);
        }

        public void RemoveSprite(FA_Sprite sprite)
        {
            // Only sprites already in the list can be queued for removal, so a sprite still
            // waiting in toAdd cannot be removed during the same pass.
            if (!this.sprites.Contains(sprite))
                return;

            if (this.locked)
                this.toRemove.Add(sprite);
            else
                this.sprites.Remove(sprite);
        }

        protected delegate void ApplyFunction(FA_Sprite sprite);
        private void ApplySprites(ApplyFunction applyFunction)
        {
            this.locked = true;

            for (int i = 0; i < this.sprites.Count; i++)
            {
                applyFunction(this.sprites[i]);
            }

            this.locked = false;
        }

        /// <summary>
        /// Same as ApplySprites, but sprites whose IsRoot is false are skipped.
        /// </summary>
        private void ApplyRootSprites(ApplyFunction applyFunction)
        {
            this.locked = true;

            for (int i = 0; i < this.sprites.Count; i++)
            {
                if (this.sprites[i].IsRoot)
                {
                    applyFunction(this.sprites[i]);
                }
            }

            this.locked = false;
        }

        public void RemoveAllAnimations()
        {
            this.ApplySprites((FA_Sprite sprite) =>
            {
                sprite.RemoveAllAnimations(false);
            });
        }

        public void Update()
        {
            // Root sprites receive the identity matrix as their parent transform.
            this.ApplyRootSprites((FA_Sprite sprite) =>
            {
                sprite.Update(FA_SpriteManager.identity, false);
            });

            // Runs with locked false, so these calls change the list directly. Removals go first,
            // then additions.
            for (int i = 0; i < this.toRemove.Count; i++)
            {
                this.RemoveSprite(this.toRemove[i]);
            }

            for (int i = 0; i < this.toAdd.Count; i++)
            {
                this.AddSprite(this.toAdd[i]);
            }

            this.toRemove.Clear();
            this.toAdd.Clear();

            this.vertices.Clear();
            this.uvs.Clear();
            this.colors.Clear();			

            // Only root sprites contribute geometry to the mesh.
            this.ApplyRootSprites((FA_Sprite sprite) =>
            {
                this.vertices.AddRange(sprite.Vertices);
                this.uvs.AddRange(sprite.Uvs);
                this.colors.AddRange(sprite.Colors);
            });

            // Six indices per registered sprite; for example, 3 sprites take the first 18 entries
            // of the prebuilt buffer.
            int[] indicesBuffer = new int[this.sprites.Count * 6];
            System.Array.Copy(this.indicesBuffer, indicesBuffer, indicesBuffer.Length);

            // Clearing first lets vertex arrays of a different length be assigned without
            // conflicting with the previous triangles.
            this.meshFilter.mesh.Clear();
            this.meshFilter.mesh.vertices = this.vertices.ToArray();
            this.meshFilter.mesh.uv = this.uvs.ToArray();
            this.meshFilter.mesh.colors = this.colors.ToArray();
            this.meshFilter.mesh.SetTriangles(indicesBuffer, 0);
            this.meshFilter.mesh.RecalculateBounds();
        }

        public void OnGUI()
        {
            this.ApplyRootSprites((FA_Sprite sprite) =>
            {
                sprite.OnGUI(string.Empty);
            });
        }

        /// <summary>
        /// Clearing Instance lets a new manager be constructed; the sprite lists are left as they
        /// are.
        /// </summary>
        public void Dispose()
        {
            this.atlas = null;
            this.meshFilter = null;
            this.meshRenderer = null;
            FA_SpriteManager.Instance = null;
        }
    }
}
