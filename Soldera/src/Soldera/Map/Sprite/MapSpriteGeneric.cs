/*
 * Builds a tree of map sprites: each node keeps named children, an interpolated local position,
 * rotation and scale, and a world matrix composed from its parent's. The constructor gives each
 * sprite the next value of a static counter and binds it to the map's sprite layer, which then
 * receives layer-tag changes, refreshes and animation-batch registrations. Adding or removing a
 * child reparents it, propagates the layer tag and marks the root dirty; when the root is a
 * MapSprite its index offsets are recomputed. Subclasses supply the geometry arrays, reset and
 * nguiUpdate.
 */
using System.Collections.Generic;
using Com.NordeVo.Core.Event;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using UnityEngine;


namespace SOLDERA.Map.Sprite {
    public abstract class MapSpriteGeneric : EventDispatcher, IMapSprite {
        #region Constructors

        protected MapSpriteGeneric () : this ( null ) {
        }

        /// <summary>
        /// Keyed by the id passed to addChild, which need not match the child's name; addChild also
        /// rejects a sprite instance already stored under another id.
        /// </summary>
        protected Dictionary< string, MapSpriteGeneric > children = new Dictionary< string, MapSpriteGeneric > ();
        protected Rect _bounds = new Rect ();
        public Rect _scaledBounds = new Rect ();

        protected MapSpriteGeneric ( IEventDispatcher target ) : base ( target ) {
            uID = getNextUID ();
            // Map.Instance must already exist, because the next line reads its sprite layer
            // through it.
            map = Map.Instance;
            manager = map.getLayer<MapLayerSprites> ();
        }

        #endregion

        #region Private Attributes

        private static int currentUID = 0;

        private static int getNextUID () {
            // Pre-increment, so the first sprite gets 1 and 0 is never handed out.
            return ++currentUID;
        }

        protected Vector3_Interpolator animatablePosition = new Vector3_Interpolator ( Vector3.zero );
        protected Vector3_Interpolator animatableRotation = new Vector3_Interpolator ( Vector3.zero );
        /// <summary>
        /// Scale starts at one while position and rotation start at zero, so a fresh sprite has an
        /// identity local transform.
        /// </summary>
        protected Vector3_Interpolator animatableScale = new Vector3_Interpolator ( Vector3.one );
        protected Color4_Interpolator animatableColors;
        protected Vector2_4_Interpolator animatableParameters;
        /// <summary>
        /// World matrix written by update; addChild passes the parent's current value to the new
        /// child's reset.
        /// </summary>
        protected UnityEngine.Matrix4x4 TRS;
        public bool EditorOpened;
        /// <summary>
        /// Recomputed from the manager every time the layer property is assigned.
        /// </summary>
        public float heightOffset;
        private SpriteLayerTag _layer;

        #endregion

        #region Getters / Setters

        public string name { get; protected set; }
        public int uID { get; private set; }
        public Map map { get; private set; }
        public MapLayerSpriteBase manager { get; private set; }
        public bool registeredInManager { get; set; }
        public virtual Vector3 position { get; set; }
        protected MapSpriteGeneric parent { get; private set; }

        protected MapSpriteGeneric GetRoot () {
            MapSpriteGeneric currentParent = this;
            // Follows parent links upward; a sprite with no parent is its own root.
            while ( currentParent.parent != null ) {
                currentParent = currentParent.parent;
            }
            return currentParent;
        }
        public List<MapSpriteGeneric> GetChildren () {
            // A copy, so callers can change the returned list without touching the dictionary.
            List<MapSpriteGeneric> childrenCopy = new List<MapSpriteGeneric> ();
            childrenCopy.AddRange ( children.Values );
            return childrenCopy;
        }

        public Rect bounds { get { return _bounds; } }
        public Rect scaledBounds { get { return _scaledBounds; } }
        public int childCount { get { return children.Count; } }

        public SpriteLayerTag layer {
            get { return _layer; }
            set {
                // The manager is told before _layer changes, so during that call this sprite's
                // layer still reports the previous tag.
                manager.ChangeSpriteLayerTag ( this, value );
                heightOffset = manager.getLayerHeight ( value );
                _layer = value;
            }
        }
        public void addChild ( string id, MapSpriteGeneric sprite ) {
            // Duplicate ids or instances are ignored silently; the check covers only this node's
            // own children.
            if ( !children.ContainsKey ( id ) && !children.ContainsValue ( sprite ) ) {
                children.Add ( id, sprite );
                sprite.parent = this;
                // The child takes this node's tag through the setter, which also moves it in the
                // manager and updates its heightOffset.
                sprite.layer = layer;
                // The child is reset against the parent's matrix from its latest update.
                sprite.reset ( sprite.parent.TRS );
                manager.RefreshLayer ( sprite.layer );

                var rootSprite = GetRoot ();
                if ( rootSprite is MapSprite ) {
                    ( rootSprite as MapSprite ).RecomputeIndexOffsets ();
                }

                sprite.isDirty = true;
                // Both the new child and the tree root are flagged, so the root-level rebuild sees
                // the change.
                GetRoot ().isDirty = true;
            }
        }

        public void removeChild ( string id ) {
            removeChild ( id, true );
        }
        /// <summary>
        /// The false form is used during bulk removal so the layer is refreshed once by the caller
        /// instead of once per child.
        /// </summary>
        private void removeChild ( string id, bool refreshLayer ) {
            if ( children.ContainsKey ( id ) ) {
                MapSpriteGeneric sprite = getChild ( id );
                children.Remove ( id );
                // Grandchildren are removed first, without refreshes, before the child itself is
                // destroyed.
                sprite.removeAllChildren ( false );
                sprite.destroy ();

                var rootSprite = GetRoot ();
                if ( rootSprite is MapSprite ) {
                    ( rootSprite as MapSprite ).RecomputeIndexOffsets ();
                }
                GetRoot ().isDirty = true;
                if ( refreshLayer ) {
                    manager.RefreshLayer ( sprite.layer );
                }
            }
        }
        public void removeAllChildren () {
            removeAllChildren ( true );
        }
        private void removeAllChildren ( bool refreshLayer ) {
            // Children are removed by the dictionary key, so a child added under an id that
            // differs from its name is still destroyed and detached.
            Loop.forEach ( new List< string > ( children.Keys ), key => {
                // The loop runs over a copied key list because removeChild deletes from the
                // dictionary.
                removeChild ( key, false );
            } );
            // Clear also drops any entries that remain after the removal above.
            children.Clear ();
            if ( refreshLayer ) {
                // This single refresh of this node's layer stands in for the per-child refreshes
                // skipped above.
                manager.RefreshLayer ( layer );
            }
        }
        public MapSpriteGeneric getChild ( string id ) {
            // An unknown id returns null instead of throwing.
            return children.ContainsKey ( id ) ? children[id] : null;
        }

        public void PauseAnimation ()  {
            // One chained assignment sets the same pause flag on all five interpolators.
            animatablePosition.IsPaused = animatableRotation.IsPaused = animatableScale.IsPaused = animatableColors.IsPaused = animatableParameters.IsPaused = true;
        }
        public void ResumeAnimation () {
            animatablePosition.IsPaused = animatableRotation.IsPaused = animatableScale.IsPaused = animatableColors.IsPaused = animatableParameters.IsPaused = false;
        }
        public virtual bool isAnimated {
            get {
                // True while any one of the five interpolators is animating.
                return animatablePosition.isAnimated || animatableRotation.isAnimated || animatableScale.isAnimated || animatableColors.isAnimated || animatableParameters.isAnimated;
            }
        }
        public virtual bool isDirty { get; set; }
        public virtual bool isOver ( Vector3 position ) { return false; }
        public virtual void drawGizmos () { }
        public int vertexOffset { get; set; }
        /// <summary>
        /// Set only by subclasses, such as when MapSprite recomputes offsets from the root.
        /// </summary>
        public int indexOffset { get; protected set; }

        protected void changeManager ( MapLayerSpriteBase manager ) {
            this.manager = manager;
        }

        #endregion
        #region Public Methods

        public abstract Vector3[] getVertices ();

        public abstract Vector2[] getUVs ();

        public abstract Color[] getColors ();

        public abstract Vector2[] getParameters ();

        public abstract int[] getIndices ();

        public virtual void OnPress () { }
        public virtual void OnRelease () { }
        public virtual void OnTouch () { }

        public virtual void destroy () { }

        public abstract void reset ( UnityEngine.Matrix4x4 parentTRS );
        public abstract void nguiUpdate ();

        public delegate void ChildAction ( MapSpriteGeneric sprite );

        public virtual void update ( UnityEngine.Matrix4x4 parentTRS ) {
            // Parent times local means the local transform applies first: with parent translation
            // (10,0,0), local position (2,0,0), zero rotation and unit scale, the world position
            // is (12,0,0).
            TRS = parentTRS * UnityEngine.Matrix4x4.TRS ( animatablePosition.value, Quaternion.Euler ( animatableRotation.value ), animatableScale.value );
            // Children are updated after TRS is assigned, so each one composes with this frame's
            // matrix.
            applyToChildren ( (child)=> {
                child.update ( TRS );
            });
        }
        public virtual void postProcessAnimation () { }

        public void registerAsPostProcessed () {
            manager.registerPostProcessedSprite ( this );
        }
        public void unregisterAsPostProcessed () {
            manager.unregisterPostProcessedSprite ( this );
        }

        #endregion
        #region Animations
        protected void applyToChildren ( ChildAction action ) {
            // Unlike removeAllChildren, this passes the live dictionary rather than a copy of its
            // keys.
            Loop.forEach ( children, pair => {
                action ( pair.Value );
            });
        }

        public virtual void moveTo ( TileCoordQr qr, float time, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut ) {
            // The tile is converted with MapCoordConvert.oddrToWorld, then shifted by
            // map.worldOffset into map world space.
            moveTo ( MapCoordConvert.oddrToWorld ( qr ) + map.worldOffset, time, mode );
        }

        public virtual void moveTo ( Vector3 targetPosition, float time, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut ) {
            animatablePosition.setTarget ( targetPosition, time, mode );
            // Registering the root lets the manager handle the whole tree as one animation unit.
            registerToAnimationBatch ();
        }

        public virtual void rotateBy ( float degrees, float time, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut ) {
            // Relative to the current value, not to any pending target: with value.y 30 and
            // degrees 45 the target is 75, even mid-rotation.
            rotateTo ( animatableRotation.value.y + degrees, time, mode );
        }

        public virtual void rotateTo ( float degrees, float time, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut ) {
            // Only the y angle is animated; x and z keep their current values.
            Vector3 rotation = new Vector3 ( animatableRotation.value.x, degrees, animatableRotation.value.z );
            animatableRotation.setTarget ( rotation, time, mode );
            registerToAnimationBatch ();
        }

        public virtual void scaleX ( float scaleX, float time = 0, float delay = 0, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut ) {
            // Ground-plane scale lives in x and z; with current scale (1,1,2), scaleX(3) targets
            // (3,1,2).
            scaleTo ( new Vector2 ( scaleX, animatableScale.value.z ), time, delay, mode );
        }

        public virtual void scaleY ( float scaleY, float time = 0, float delay = 0, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut ) {
            scaleTo ( new Vector2 ( animatableScale.value.x, scaleY ), time, delay, mode );
        }

        public virtual void scaleTo ( Vector2 scale, float time = 0, float delay = 0, AnimatedInterpolationMode mode = AnimatedInterpolationMode.EaseInOut ) {
            // The Vector2's y drives the z axis, and vertical scale is forced back to 1.
            Vector3 vector3Scale = new Vector3 ( scale.x, 1, scale.y );
            animatableScale.setTarget ( vector3Scale, time, delay, mode );
            registerToAnimationBatch ();
        }

        protected void registerToAnimationBatch () {
            // The root is queued, not this sprite, so a moving child animates with its whole tree.
            manager.AddToAnimationBatch ( GetRoot () );
        }

        #endregion

    }
}
