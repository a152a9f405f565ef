/*
 * Builds a tree of textured quads. Each node keeps four corner vertices, atlas UVs, corner
 * colours, a local transform, children keyed by a unique id and its own animation queue. Every
 * frame the root's Update runs the node's animations and rebuilds its world-space corners when
 * dirty. It then recurses into the children with its world matrix. Finally the root flattens the
 * whole tree, self before children, into matching vertex, UV and colour lists. Construction and
 * AddChild register sprites with FA_SpriteManager.Instance, and the constructor throws if no
 * manager exists yet.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLDERA.Map.Utils;
using System;

namespace FightAnimationSystem
{
    public abstract class FA_Sprite : IDisposable
    {
        /// <summary>
        /// Shared counter giving each sprite a distinct id, used as the key in parent child
        /// dictionaries.
        /// </summary>
        private static long nextUID = 0;
        public long uID { get; private set; }
        public string Name { get; private set; }

        private FA_Sprite parent;
        /// <summary>
        /// Reparenting marks both the old and new parent dirty so their subtrees are rebuilt next
        /// frame.
        /// </summary>
        public FA_Sprite Parent
        {
            get { return parent; }
            set
            {
                if (parent != null)
                {
                    parent.MeshIsDirty = true;
                    parent.RemoveChild(this);
                }

                if (value != null)
                {
                    value.AddChild(this);
                    value.MeshIsDirty = true;
                }

                parent = value;
            }
        }
        public bool IsRoot { get { return parent == null; } }

        private Matrix4x4 localTRS = Matrix4x4.identity;
        /// <summary>
        /// Parent's world matrix times localTRS; handed to children as their parent matrix.
        /// </summary>
        private Matrix4x4 globalTRS = Matrix4x4.identity;
        private Vector3 position = Vector3.zero;
        public Vector3 Position
        {
            get { return position; }
            set
            {
                position = value;
                MeshIsDirty = true;
            }
        }

        private Vector3 rotation = Vector3.zero;
        public Vector3 Rotation
        {
            get { return rotation; }
            set
            {
                rotation = value;
                MeshIsDirty = true;
            }
        }

        private Vector3 scale = Vector3.one;
        public Vector3 Scale
        {
            get { return scale; }
            set
            {
                scale = value;
                MeshIsDirty = true;
            }
        }

        public bool AllowColorPropagation = true;
        public bool AllowAlphaPropagation = true;
        /// <summary>
        /// Set by transform setters and by animations; a dirty sprite rebuilds its corners and
        /// forces each descendant to rebuild too.
        /// </summary>
        public bool MeshIsDirty = true;

        private Dictionary<long, FA_Sprite> children = new Dictionary<long, FA_Sprite>();
        public bool CanUpdate = true;

        public List<Vector3> Vertices { get; private set; }
        public List<Vector2> Uvs { get; private set; }
        public List<Color> Colors { get; private set; }

        /// <summary>
        /// Untransformed corners from the size; vertices holds them after the world transform.
        /// </summary>
        private Vector3[] identityVertices;
        private Vector3[] vertices;
        private Vector2[] uvs;
        private Color[] colors;
        private string spritename;

        private FA_SpriteAnimationManager animationManager;

        #region Constructor

		private FA_Sprite ()
		{
		}

        public FA_Sprite(string name, string spritename, Vector2 size, FA_Sprite parent = null)
        {
            uID = nextUID++;
            this.Name = name;

            Init(spritename, size);

            this.animationManager = new FA_SpriteAnimationManager(this);

            if (FA_SpriteManager.Instance != null)
            {
                FA_SpriteManager.Instance.AddSprite(this);
            }
            else
            {
                throw new Exception("No instance of FA_SpriteManager was found");
            }
        }

        private void Init(string spritename, Vector2 size)
        {
            // Halved so the quad is centred on its origin, e.g. size (2, 1) gives corners (-1,
            // -0.5), (-1, 0.5), (1, -0.5), (1, 0.5) in bottom-left, top-left, bottom-right,
            // top-right order.
            size *= .5f;

            identityVertices = new Vector3[4];
            identityVertices[0] = new Vector3(-size.x, -size.y);
            identityVertices[1] = new Vector3(-size.x,  size.y);
            identityVertices[2] = new Vector3( size.x, -size.y);
            identityVertices[3] = new Vector3( size.x,  size.y);

            Vertices = new List<Vector3>();
            Uvs = new List<Vector2>();
            Colors = new List<Color>();

            vertices = new Vector3[4];

            changeUv(spritename);

            colors = new Color[4] { Color.white, Color.white, Color.white, Color.white };
        }

        #endregion

        #region Methods

        private void changeUv(string spritename)
        {
            // UVs come from the manager's atlas, so the manager must exist before any sprite is
            // built.
            uvs = Tools.GetSpriteUv(FA_SpriteManager.Instance.atlas, spritename);
            this.spritename = spritename;
        }

        /// <summary>
        /// All four corners get the same colour; with propagation, a child whose
        /// AllowColorPropagation is false is skipped along with its whole branch.
        /// </summary>
        public void ChangeColor(Color color, bool propagateToChildren = false)
        {
            colors[0] =
            colors[1] =
            colors[2] =
            colors[3] = color;

            if (propagateToChildren)
            {
                ApplyChildren(delegate(FA_Sprite sprite)
                {
                    if (sprite.AllowColorPropagation)
                    {
                        sprite.ChangeColor(color, true);
                    }
                });
            }
        }

        /// <summary>
        /// Only the alpha channel changes, so the corners keep their RGB tint.
        /// </summary>
        public void ChangeAlpha(float alpha, bool propagateToChildren = false)
        {
            colors[0].a =
            colors[1].a =
            colors[2].a =
            colors[3].a = alpha;

            if (propagateToChildren)
            {
                ApplyChildren(delegate(FA_Sprite sprite)
                {
                    if (sprite.AllowAlphaPropagation)
                    {
                        sprite.ChangeAlpha(alpha, true);
                    }
                });
            }
        }

        public string Spritename
        {
            get { return spritename; }
            set
            {
                changeUv(value);
            }
        }

        public bool HasAnimations { get { return animationManager.HasAnimations; } }

        public int ChildrenCount { get { return children.Count; } }

        //will remove it from game but not completely from memory
        public virtual void Dispose()
        {
            if (FA_SpriteManager.Instance != null)
            {
                FA_SpriteManager.Instance.RemoveSprite(this);
            }
            else
            {
                throw new Exception("No instance of FA_SpriteManager was found");
            }

            ApplyChildren(delegate(FA_Sprite sprite)
            {
                sprite.Dispose();
            });
        }

        //manage children tree structure
        public void AddChild(FA_Sprite sprite)
        {
            // Null or an id already present is ignored, so repeated AddChild calls are harmless.
            if (sprite == null || children.ContainsKey(sprite.uID))
            {
                return;
            }

            // Sets the field directly rather than through Parent, which itself calls AddChild.
            sprite.parent = this;
            children.Add(sprite.uID, sprite);
            FA_SpriteManager.Instance.AddSprite(sprite);
        }

        //manage children tree structure
        public void RemoveChild(FA_Sprite sprite)
        {
            if (sprite == null || !children.ContainsKey(sprite.uID))
            {
                return;
            }

            sprite.parent = null;
            children.Remove(sprite.uID);
            FA_SpriteManager.Instance.RemoveSprite(sprite);
        }

        /// <summary>
        /// The same animation instance is added to this sprite and, when propagating, to every
        /// descendant's queue.
        /// </summary>
        public void AddAnimation(IFA_SpriteAnimation spriteAnimation, bool propagateToChildren = false)
        {
            if (spriteAnimation == null)
            {
                return;
            }

            animationManager.Add(spriteAnimation);

            if (propagateToChildren)
            {
                ApplyChildren(delegate(FA_Sprite sprite)
                {
                    sprite.AddAnimation(spriteAnimation, true);
                });
            }

            MeshIsDirty = true;
        }

        public void RemoveAnimation(IFA_SpriteAnimation spriteAnimation)
        {
            if (spriteAnimation == null)
            {
                return;
            }

            animationManager.Remove(spriteAnimation);
        }

        public void RemoveAllAnimations(bool propagateToChildren = false)
        {
            animationManager.RemoveAllAnimations();

            if (propagateToChildren)
            {
                ApplyChildren(delegate(FA_Sprite sprite)
                {
                    sprite.RemoveAllAnimations(true);
                });
            }
        }

        #endregion

        #region Behaviour

        /// <summary>
        /// When forceUpdate is set (a dirty parent), this sprite's corners are rebuilt even without
        /// animations of its own.
        /// </summary>
        public void Update(Matrix4x4 parentTRS, bool forceUpdate = false) // at each frame
        {
            //check wether we need to update
            if (forceUpdate || HasAnimations)
            {
                MeshIsDirty = true;
            }

            if (HasAnimations && CanUpdate)
            {
                animationManager.Update();
            }

            if (MeshIsDirty)
            {
                updateMesh(parentTRS);
            }

            ApplyChildren(delegate(FA_Sprite sprite)
            {
                // Children get this frame's world matrix and this sprite's dirty flag, so moving a
                // parent moves the whole subtree.
                sprite.Update(globalTRS, MeshIsDirty);
            });

            // Stays dirty while animations remain, so the next frame rebuilds again.
            MeshIsDirty = HasAnimations;

            // Only the root gathers mesh data, because the getters below already recurse through
            // the whole subtree.
            if (IsRoot)
            {
                setMeshData();
            }
        }

        public void OnGUI(string currentIndent = "")
        {
            GUILayout.Label(currentIndent + separator + Name);

            ApplyChildren(delegate(FA_Sprite sprite)
            {
                sprite.OnGUI(currentIndent + oneIndent);
            });
        }

        #endregion

        #region MeshData

        /// <summary>
        /// The three lists come from the same traversal order, so index i in each describes the
        /// same vertex; a tree of N sprites gives 4N entries.
        /// </summary>
        private void setMeshData()
        {
            getVertices();
            getUvs();
            getColors();
        }

        private List<Vector3> getVertices()
        {
            Vertices.Clear();

            Vertices.AddRange(vertices);

            ApplyChildren(delegate(FA_Sprite sprite)
            {
                // Each child rebuilds its own list for its subtree, which is then appended after
                // this sprite's four corners.
                Vertices.AddRange(sprite.getVertices());
            });

            return Vertices;
        }

        private List<Vector2> getUvs()
        {
            Uvs.Clear();

            Uvs.AddRange(uvs);

            ApplyChildren(delegate(FA_Sprite sprite)
            {
                Uvs.AddRange(sprite.getUvs());
            });

            return Uvs;
        }

        private List<Color> getColors()
        {
            Colors.Clear();

            Colors.AddRange(colors);

            ApplyChildren(delegate(FA_Sprite sprite)
            {
                Colors.AddRange(sprite.getColors());
            });

            return Colors;
        }

        protected delegate void ApplyFunction(FA_Sprite sprite);

        #endregion

        #region Utilities

        private void updateMesh(Matrix4x4 parentTRS)
        {
            // The local z is forced to -0.2 on each rebuild, overriding any z set through
            // Position, so each level sits at -0.2 in its parent's space.
            position.z = -0.2f;
            // Rotation is read as Euler angles in degrees.
            localTRS.SetTRS(position, Quaternion.Euler(rotation), scale);
            globalTRS = parentTRS * localTRS;

            for (int i = 0; i < 4; ++i)
            {
                vertices[i] = globalTRS.MultiplyPoint3x4(identityVertices[i]);
            }
        }

        /// <summary>
        /// Used by every recursive operation: colour, alpha, animations, dispose, update and mesh
        /// gathering.
        /// </summary>
        private void ApplyChildren(ApplyFunction applyFunction)
        {
            Loop.forEach<KeyValuePair<long, FA_Sprite>>(children, delegate(KeyValuePair<long, FA_Sprite> pair)
            {
                applyFunction(pair.Value);
            });
        }

        #endregion
		
		#region spritePreview

        /// <summary>
        /// Indent and bullet used by OnGUI to print the tree as an indented list of names.
        /// </summary>
        private string oneIndent = "    ";
        private string separator = "- ";

        #endregion
    }
}
