/*
 * Draws one textured quad on the map with a tree of child sprites, and keeps screen-space NGUI
 * widgets pinned to it. Position, rotation, scale, corner colours and shader parameters are held
 * in interpolators. The colour, parameter and texture setters also register the sprite with the
 * manager's animation batch. reset rebuilds the local quad and bounds from width and height,
 * combines the parent matrix with this sprite's TRS, and recurses into dirty children, while
 * update and transformVertices refresh the world corners. The get methods flatten the tree
 * self-first so their arrays line up, and setIndexOffset numbers indices in the same depth-first
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLDERA.Map;
using SOLDERA.Map.Utils;
using SOLDERA.Map.Sprite;

namespace SOLDERA.Map.Sprite
{
    public class MapSprite: MapSpriteGeneric
    {
        /// <summary>
        /// Resources path prefix that instantiateNguiComponent puts before a prefab name, so
        /// "Label" loads "Prefabs/Map/Label".
        /// </summary>
        public const string nguiComponentsDirectory = "Prefabs/Map/";

        public static readonly Color defaultColor = new Color(0.4588f, 0.949f, 0.9569f, 1f);

        public string tag;
        /// <summary>
        /// When true, reset logs the sprite's name and bounds through Debug.LogError after every
        /// rebuild.
        /// </summary>
        public bool testLog;
        /// <summary>
        /// Tile coordinate the sprite was built from; null when the sprite was placed from a world
        /// position.
        /// </summary>
        public TileCoordQr qr { get; protected set; }
      //---------------------------------------------------------------------------------------------
      //                                  Attributes
      //---------------------------------------------------------------------------------------------
        public override Vector3 position
        {
            // The getter returns the interpolator's value. The setter wraps x, stores the result
            // as the target, moves the bounds centre in the x/z plane and marks the sprite dirty
            // so the next reset rebuilds it.
            get
            {
                return animatablePosition.value;
            }
            set
            {
                // Tricky to recalculate position after the shortest path through X
                if (value.x < -65536f)
                {
                    // Example: x = -70000 is below -65536, so it becomes -70000 + 131072 = 61072.
                    // Values inside ±65536 are left alone.
                    value.x += 131072f;
                }
                else if (value.x > 65536f)
                {
                    value.x -= 131072f;
                }
                animatablePosition.setTarget(value);
                
                // Bounds live in the ground plane, so world z becomes the rectangle's y.
                _bounds.center = new Vector2(value.x, value.z);
                isDirty = true;
            }
        }
        /// <summary>
        /// Local corners of the quad, centred on the origin and rebuilt by reset; corner i pairs
        /// with uvs[i].
        /// </summary>
        private UnityEngine.Vector3[] vertices = new UnityEngine.Vector3[4];
        /// <summary>
        /// World-space corners after TRS, refreshed by transformVertices and returned by
        /// getVertices.
        /// </summary>
        protected UnityEngine.Vector3[] transformedVertices = new UnityEngine.Vector3[4];
        /// <summary>
        /// Cached half of width (and below, of height), kept in step by the setters and used by
        /// reset to centre the quad.
        /// </summary>
        float halfW;
        float halfH;
        UnityEngine.Vector2[] uvs = new UnityEngine.Vector2[4];

        public float width
        {
            get { return _bounds.width; }
            // Setting the size only stores it; the corners move on the next reset, which isDirty
            // requests.
            set { _bounds.width = value; halfW = value *0.5f; isDirty = true; }
        }
        public float height
        {
            get { return _bounds.height; }
            set { _bounds.height = value; halfH = value * 0.5f; isDirty = true; }
        }

        /// <summary>
        /// Four quad indices, shifted by setIndexOffset so they point into the flattened vertex
        /// array of the whole tree.
        /// </summary>
        int[] indices;
        Color[] colors { get { return animatableColors.value; } }
        Vector2[] parameters { get { return animatableParameters.value; } }

        /// <summary>
        /// Bounds for getRawClampedScale; both are 1 by default, which pins the clamp at 1.
        /// </summary>
        protected float minScreenScale = 1.00f;
        protected float maxScreenScale = 1.00f;

        protected Vector4 spriteUV
        {
            get;
            private set;
        }
        public float rotation
        {
            get { return animatableRotation.value.y; }
        }
        public Vector3 scale
        {
            get { return animatableScale.value; }
        }


        public UIAtlas textureAtlas
        {
            get
            {
                return manager.TextureAtlas;
            }
        }

        /// <summary>
        /// Reused buffers for the flatten methods; each call clears one and copies it into a new
        /// array.
        /// </summary>
        List<Vector3> allVertices = new List<Vector3>();
        List<Vector2> allUV = new List<Vector2>();
        List<Vector2> allParameters = new List<Vector2>();
        List<Color> allColors = new List<Color>();
        List<int> allIndices = new List<int>();

        /// <summary>
        /// Places the sprite at a world position with no tile coordinate.
        /// </summary>
        public MapSprite(string name, string textureName, Vector3 position, float width = 1, float height = 1) : this(name, textureName, null, position, width, height)
        {
        }

        /// <summary>
        /// Places the sprite at the world point of a tile coordinate instead of a given position.
        /// </summary>
        public MapSprite(string name, string textureName, TileCoordQr qr, float width = 1, float height = 1) : this(name, textureName, qr, Vector3.zero, width, height)
        {
        }
        /// <summary>
        /// Order matters here. Assigning position runs the wrapping setter and updates the bounds.
        /// Width and height fill halfW and halfH for reset. The colour and parameter interpolators
        /// get defaults before any setFx or SetParameters call. Indices start at offset 0 until
        /// RecomputeIndexOffsets runs.
        /// </summary>
        private MapSprite(string name, string textureName, TileCoordQr qr, Vector3 position, float width = 1, float height = 1)
        {
            isDirty = false;

            this.name = name;
            this.qr = qr;
            if (qr == null)
            {
                this.position = position;
            }
            else
            {
                // The tile coordinate is converted to world space, then shifted by the map's
                // current world offset.
                this.position = MapCoordConvert.oddrToWorld(qr) + map.worldOffset;
            }
            this.width = width;
            this.height = height;

            _setTexture(textureName);
            animatableColors = new Color4_Interpolator(defaultColor);
            animatableParameters = new Vector2_4_Interpolator(Vector2.zero);

            indices = Tools.quadIndices;
        }


        /// <summary>
        /// After the base teardown, destroys the GameObject of every attached NGUI widget through
        /// clear.
        /// </summary>
        public override void destroy()
        {
            base.destroy();
            if (nguiComponents != null)
            {
                nguiComponents.clear();
            }
        }

        /// <summary>
        /// Looks up the atlas rect for the texture and gives each corner one UV. In the order reset
        /// uses, x and z go to the left and right corners, and w and y go to the low-z and high-z
        /// corners.
        /// </summary>
        private void _setTexture(string textureName)
        {
            spriteUV = manager.getSpriteUV(textureName);
            uvs[0].Set(spriteUV.x, spriteUV.w);
            uvs[1].Set(spriteUV.x, spriteUV.y);
            uvs[2].Set(spriteUV.z, spriteUV.w);
            uvs[3].Set(spriteUV.z, spriteUV.y);
        }
        /// <summary>
        /// Unlike the private form used by the constructor, this also registers with the animation
        /// batch so the new UVs reach the mesh.
        /// </summary>
        public void setTexture(string textureName)
        {
            _setTexture(textureName);

            registerToAnimationBatch();
        }
        
        public void SetIndexOffset(int offset)
        {
        }

        /// <summary>
        /// Numbers this sprite and its subtree starting from index 0; does nothing until the sprite
        /// is registered with the manager.
        /// </summary>
        public void RecomputeIndexOffsets()
        {
            if (!registeredInManager)
            {
                return;
            }

            int firstOffset = 0;

            setIndexOffset(ref firstOffset);   
        }
        
        

        /// <summary>
        /// Depth-first: this quad takes offset..offset+3, then each child continues from there.
        /// Example: a root with two leaf children gets 0, 4 and 8. Children must be MapSprite
        /// instances, since the cast result is used directly.
        /// </summary>
        private void setIndexOffset(ref int offset)
        {
            indexOffset = offset;
            indices = Tools.getQuadIndices(offset);
            offset += vertices.Length;
            
            foreach(KeyValuePair<string, MapSpriteGeneric> entry in children)
            {
                (entry.Value as MapSprite).setIndexOffset(ref offset);
            }
        }
      
      //---------------------------------------------------------------------------------------------
      //                              Different Animations
      //---------------------------------------------------------------------------------------------

        public void setBorder(bool mode)
        {
            // The x channel of the shader parameters is a 0/1 flag; y is kept and the change is
            // immediate.
            SetParameters(new Vector2(mode ? 1 : 0, animatableParameters.singleValue.y), 0);
        }
        public void setTransition(float transitionValue, float time = 0)
        {
            // Keeps x and writes the clamped value into y, so 1.4 becomes 1 and -0.2 becomes 0.
            SetParameters(new Vector2(animatableParameters.singleValue.x, Mathf.Clamp01(transitionValue)), time);
        }
        public void SetParameters(Vector2 vector, float time = 0)
        {
            animatableParameters.setTarget(vector, time);
            registerToAnimationBatch();
        }
        public void setFxColor(Color color, float time = 0)
        {
            setFxColors(color, color, color, color, time);
        }
        public void setFxHorizontalGradient(Color leftColor, Color rightColor, float time = 0)
        {
            setFxColors(leftColor, leftColor, rightColor, rightColor, time);
        }
        public void setFxVerticalGradient(Color topColor, Color bottomColor, float time = 0)
        {
            setFxColors(bottomColor, topColor, bottomColor, topColor, time);
        }
         public void setFxColors(Color[] colors, float time = 0)
        {
            // Ignored unless exactly four colours are given, in the order of the four-argument
            // overload.
            if (colors == null || colors.Length != 4)
            {
                return;
            }
            setFxColors(colors[0], colors[1], colors[2], colors[3], time);
        }
       public void setFxColors(Color topLeftColor, Color bottomLeftColor, Color topRightColor, Color bottomRightColor, float time = 0)
        {
            // All four corner targets share one interpolator and duration, and registering lets
            // the batch pick up the change.
            animatableColors.setTarget(topLeftColor, bottomLeftColor, topRightColor, bottomRightColor, time);
            registerToAnimationBatch();
        }
      //---------------------------------------------------------------------------------------------
      //                              TRS operations
      //---------------------------------------------------------------------------------------------

        public override void reset(Matrix4x4 parentTRS)
        {
            // We will use the image center as transformation center

            _bounds.x = -halfW;
            _bounds.y = -halfH;
            // Example: width 2 and height 1 give corners (-1,-0.5), (-1,0.5), (1,-0.5) and (1,0.5)
            // in x/z, so the quad's centre is the transform centre; all four share y =
            // heightOffset.
            vertices[0].x = _bounds.x;
            vertices[0].z = _bounds.y;
            vertices[1].x = _bounds.x;
            vertices[1].z = _bounds.y + _bounds.height;
            vertices[2].x = _bounds.x + _bounds.width;
            vertices[2].z = _bounds.y;
            vertices[3].x = _bounds.x + _bounds.width;
            vertices[3].z = _bounds.y + _bounds.height;
            vertices[0].y = vertices[1].y = vertices[2].y = vertices[3].y = heightOffset;

            // The parent matrix is on the left, so the parent's transform applies after this
            // sprite's own. Children receive this TRS in turn.
            TRS = parentTRS * Matrix4x4.TRS(animatablePosition.value, Quaternion.Euler(animatableRotation.value), animatableScale.value);
            transformVertices();

            // Until here _bounds is local. These lines move it to the sprite's position and then
            // by the parent's centre, so nested sprites add up their offsets.
            _bounds.x += position.x;
            _bounds.y += position.z;

            if (parent != null)
            {
                _bounds.center += parent.bounds.center;
            }

            // Scaled bounds keep the same centre but are sized by scale x and z, and isOver tests
            // against them. Example: width 2 with scale.x 1.5 gives a hit area 3 wide.
            _scaledBounds.width = _bounds.width * scale.x;
            _scaledBounds.height = _bounds.height * scale.z;
            _scaledBounds.center = _bounds.center;

            // Only dirty children rebuild; clean children keep the TRS they were last given.
            applyToChildren((child) =>
            {
                if (child.isDirty)
                {
                    child.reset(TRS);
                }
            });
            isDirty = false;

            if (testLog)
            {
                Debug.LogError("----------------> " + name + ": " + _bounds);
            }
            
        }
        

        protected float getRawClampedScale()
        {
            // Example with the default bounds: screen scale 2 gives 1/2 = 0.5, clamped to 1. With
            // min 0.5 and max 1 it would stay 0.5.
            return Mathf.Clamp(1 / map.currentScreenScale, minScreenScale, maxScreenScale);
        }
        
        public float getClampedScale()
        {
            // Multiplies back by the screen scale. With the default bounds the result equals
            // currentScreenScale. With min 0.5 and max 1 at screen scale 2 it is 0.5 × 2 = 1,
            // which cancels the zoom.
            return getRawClampedScale() * map.currentScreenScale;
        }

        public override void update(Matrix4x4 parentTRS)
        {
            base.update(parentTRS);
            // Recomputes the bounds centre the same way reset does (position plus parent centre),
            // without touching the size or the scaled bounds.
            _bounds.center = new Vector2(position.x, position.z);
            if (parent != null)
            {
                _bounds.center += parent.bounds.center;
            }
            
            // Uses the TRS stored on the sprite, so corners follow whatever matrix was last set.
            transformVertices();
        }

        public void transformVertices()
        {
            transformedVertices[0] = TRS.MultiplyPoint3x4(vertices[0]);
            transformedVertices[1] = TRS.MultiplyPoint3x4(vertices[1]);
            transformedVertices[2] = TRS.MultiplyPoint3x4(vertices[2]);
            transformedVertices[3] = TRS.MultiplyPoint3x4(vertices[3]);
        }

        public override Vector3[] getVertices()
        {
            // This sprite's four corners come first, then each child's full subtree, matching
            // setIndexOffset's numbering.
            allVertices.Clear();
            allVertices.AddRange(transformedVertices);
            Loop.forEach(children, (pair) => {
                allVertices.AddRange(pair.Value.getVertices());
            });
            return allVertices.ToArray();
        }

        public override Vector2[] getUVs()
        {
            allUV.Clear();
            allUV.AddRange(uvs);
            Loop.forEach(children, (pair) => {
                allUV.AddRange(pair.Value.getUVs());
            });
            return allUV.ToArray();
        }

        public override Vector2[] getParameters()
        {
            allParameters.Clear();
            allParameters.AddRange(parameters);
            Loop.forEach(children, (pair) => {
                allParameters.AddRange(pair.Value.getParameters());
            });
            return allParameters.ToArray();
        }

        public override Color[] getColors()
        {
            allColors.Clear();
            allColors.AddRange(colors);
            Loop.forEach(children, (pair) => {
                allColors.AddRange(pair.Value.getColors());
            });
            return allColors.ToArray();
        }

        public override int[] getIndices()
        {
            allIndices.Clear();
            allIndices.AddRange(indices);
            Loop.forEach(children, (pair) => {
                allIndices.AddRange(pair.Value.getIndices());
            });
            return allIndices.ToArray();
        }

        /// <summary>
        /// Hit test in the ground plane: the argument's y is ignored, and x/z are checked against
        /// the scaled bounds.
        /// </summary>
        public override bool isOver(Vector3 position)
        {
            return _scaledBounds.Contains(new Vector2(position.x, position.z));
        }

        public IMapSprite hoveredSprite
        {
            get
            {
                return manager.hoveredSprite;
            }
        }
      
      //---------------------------------------------------------------------------------------------
      //                                  NGUI
      //---------------------------------------------------------------------------------------------
        public delegate void NguiComponentCallback(UIWidget nguiComponent);

        /// <summary>
        /// Created on the first connect and kept afterwards; null means no widget was ever
        /// attached.
        /// </summary>
        private NGUI_ComponentManager nguiComponents;

        public void connectNguiComponent(string name, UIWidget nguiComponent, NguiComponentCallback callback,
            Vector3 offset = default(Vector3))
        {
            // A null widget is skipped before the manager is created or the sprite registered.
            if (nguiComponent == null)
            {
                return;
            }

            if (nguiComponents == null)
            {
                nguiComponents = new NGUI_ComponentManager(this);
            }

            // Widgets are moved under the sprite panel when one exists, otherwise left where they
            // are.
            if (manager.NGUIspritePanel != null)
            {
                SOLDERA.Utility.NGUIUtility.GetInstance().RelateParentChild(manager.NGUIspritePanel,
                    nguiComponent.transform);
            }

            // If the name is already taken, the existing entry is kept and this widget is not
            // tracked, though registration still happens.
            nguiComponents.add(name, nguiComponent, callback, offset);
            manager.registerNguiAbleSprite(this);
        }

        public UIWidget instantiateNguiComponent(string name, string nguiComponentName, NguiComponentCallback callback,
            Vector3 offset = default(Vector3))
        {
            // Returns null when the prefab is missing or its root has no UIWidget.
            GameObject resource = Resources.Load<GameObject>(nguiComponentsDirectory + nguiComponentName);
            if (resource == null)
            {
                return null;
            }

            GameObject component = GameObject.Instantiate(resource) as GameObject;
            UIWidget uiWidget = component.GetComponent<UIWidget>();

            if (uiWidget == null)
            {
                return null;
            }

            connectNguiComponent(name, uiWidget, callback, offset);

            return uiWidget;
        }

        public void removeNguiComponent(string name)
        {
            if (nguiComponents == null)
            {
                return;
            }

            // Removing destroys the widget's GameObject; the sprite stays registered while any
            // widget remains.
            nguiComponents.remove(name);
            if (nguiComponents.count == 0)
            {
                manager.unregisterNguiAbleSprite(this);
            }
        }

        public UIWidget detachNguiComponent(string name)
        {
            if (nguiComponents == null)
            {
                return null;
            }

            // Unlike removeNguiComponent, the widget is not destroyed and is handed to the caller.
            UIWidget nguiComponent = nguiComponents.detach(name);
            if (nguiComponents.count == 0)
            {
                manager.unregisterNguiAbleSprite(this);
            }

            return nguiComponent;
        }

        public void disconnectAllNguiComponents()
        {
            if (nguiComponents != null)
            {
                nguiComponents.clear();
            }

            // Unregisters even when no widget was ever attached.
            manager.unregisterNguiAbleSprite(this);
        }

        public override void nguiUpdate()
        {
            // Moves every attached widget to the sprite's current screen position and runs their
            // callbacks; does nothing if no widget was ever attached.
            if (nguiComponents != null)
            {
                nguiComponents.update();
            }
        }

        public virtual void scaleNguiComponent(string name, Vector2 scale)
        {
            if (nguiComponents != null)
            {
                nguiComponents.scaleComponent(name, scale);
            }
        }

        public virtual void scaleAllNguiComponents(Vector2 scale)
        {
            if (nguiComponents != null)
            {
                nguiComponents.scaleAllComponents(scale);
            }
        }

        public void setNguiComponentFixedOffset(string name, bool fixedOffset)
        {
            if (nguiComponents != null)
            {
                nguiComponents.setNguiComponentFixedOffset(name, fixedOffset);
            }
        }

        public void setNguiComponentOffsetValue(string name, Vector3 offset)
        {
            if (nguiComponents != null)
            {
                nguiComponents.setNguiComponentOffsetValue(name, offset);
            }
        }

        protected GameObject LoadSpriteResource(string resourceUrl, string name, Vector3 positionOffset = default(Vector3))
        {
            // Spawns a prefab at the sprite's position plus the offset plus the map's offset from
            // its initial location, tilts it 90° about x and parents it to the sprite layer.
            GameObject spriteObject = GameObject.Instantiate(Resources.Load<GameObject>(resourceUrl)) as GameObject;
            spriteObject.name = name;
            spriteObject.transform.position = position + positionOffset + map.offsetFromInitialLocation;
            spriteObject.transform.Rotate(Vector3.right, 90f);
            spriteObject.transform.parent = Map.Instance.getLayer<MapLayerSprites>().transform;
            return spriteObject;
        }

        /// <summary>
        /// Per-sprite registry of named NGUI widgets, each with an offset, scale and callback,
        /// placed on screen during update.
        /// </summary>
        private class NGUI_ComponentManager
        {
            private class NGUI_Data
            {
                /// <summary>
                /// When true, update places the widget with the raw offset, otherwise with
                /// scaledOffset.
                /// </summary>
                public bool useFixedOffset;
                public Vector3 offset;

                private Vector3 scale;

                public NguiComponentCallback callback;
                public UIWidget nguiComponent;

                public NGUI_Data(UIWidget nguiComponent, NguiComponentCallback callback, Vector3 offset)
                {
                    this.offset = offset;
                    this.scale = Vector3.one;
                    this.callback = callback;
                    this.nguiComponent = nguiComponent;
                }

                public Vector3 scaledOffset
                {
                    get
                    {
                        return Vector3.Scale(offset, scale);
                    }
                }

                /// <summary>
                /// Maps a 2D scale onto x and z, sets y to 1, and multiplies the result by the
                /// map's screen scale. Example: (2,3) at map scale 0.5 gives (1,0.5,1.5), so an
                /// offset of (0,0,1) scales to (0,0,1.5).
                /// </summary>
                public void setScale(Vector2 scale, float mapCurrentScale)
                {
                    this.scale.x = scale.x;
                    this.scale.y = 1;
                    this.scale.z = scale.y;
                    this.scale *= mapCurrentScale;
                    nguiComponent.transform.localScale = scale;
                }
            }

            private MapSprite parent;
            private Dictionary<string, NGUI_Data> list = new Dictionary<string, NGUI_Data>();
            
            public NGUI_ComponentManager(MapSprite parent)
            {
                this.parent = parent;
            }

            public int count
            {
                get
                {
                    return list.Count;
                }
            }

            public void setNguiComponentFixedOffset(string name, bool fixedOffset)
            {
                if (list.ContainsKey(name))
                {
                    list[name].useFixedOffset = fixedOffset;
                }
            }

            public void setNguiComponentOffsetValue(string name, Vector3 offset)
            {
                if (list.ContainsKey(name))
                {
                    list[name].offset = offset;
                }
            }

            public void add(string name, UIWidget nguiComponent, NguiComponentCallback callback, Vector3 offset = default(Vector3))
            {
                // Duplicate names are ignored, so the first registration wins.
                if (!list.ContainsKey(name))
                {
                    list.Add(name, new NGUI_Data(nguiComponent, callback, offset));
                }
            }

            public void remove(string name)
            {
                if (list.ContainsKey(name))
                {
                    // Destroys the widget's GameObject before dropping the entry; unknown names
                    // are ignored.
                    GameObject.Destroy(list[name].nguiComponent.gameObject);
                    list.Remove(name);
                }
            }

            public UIWidget detach(string name)
            {
                UIWidget nguiComponent = null;

                if (list.ContainsKey(name))
                {
                    nguiComponent = list[name].nguiComponent;
                    list.Remove(name);
                }

                return nguiComponent;
            }

            public void scaleComponent(string name, Vector2 scale)
            {
                if (list.ContainsKey(name))
                {
                    list[name].setScale(scale, parent.map.currentScreenScale);
                }
            }

            public void scaleAllComponents(Vector2 scale)
            {
                // Every entry gets the same scale and the map's current screen scale.
                Loop.forEach(list, (pair) =>
                {
                    scaleComponent(pair.Key, scale);
                });
            }

            public void clear()
            {
                Loop.forEach(list, (pair) =>
                {
                    if (null != pair.Value.nguiComponent) // Destroy natural deletion (not by request)
                    {
                        GameObject.Destroy(pair.Value.nguiComponent.gameObject);
                    }
                });
                list.Clear();
            }

            public void update()
            {
                Loop.forEach(list, (pair) =>
                {
                    // Projects the sprite's world point through the NGUI positioning camera into
                    // panel space. z is zeroed so the widget sits on the panel plane.
                    var nguiPosition = parent.manager.nguiUtility.GetWorldToNGUIPoint(nguiScreenPosition(pair.Value), Map.Instance.NguiPositioningCamera);
                    nguiPosition.z = 0;
                    pair.Value.nguiComponent.transform.localPosition = nguiPosition;

                    if (pair.Value.callback != null)
                    {
                        // The callback runs after positioning, so it can adjust the widget once it
                        // is in place.
                        pair.Value.callback(pair.Value.nguiComponent);
                    }
                });
            }

            private Vector3 nguiScreenPosition(NGUI_Data nguiData)
            {
                // The world point is the map offset from its initial location, plus the sprite
                // position, plus either the fixed or the scaled offset.
                return parent.map.offsetFromInitialLocation + parent.position + (nguiData.useFixedOffset ? nguiData.offset : nguiData.scaledOffset);
            }
        }
    }
}
