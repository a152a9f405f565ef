/*
 * Pannable, pinch-zoomable grid of tiles under root, with a map texture behind it. Update turns
 * single-finger gestures into pans, tile drags, taps, selection and deselection, and two-finger
 * gestures into pinch zoom, and reports each to the registered TileLayerListener objects. Grid
 * indices map to root-local positions through GetTileIndex and GetTilePosition, with index 0,0 at
 * root's origin. ScaleAtPoint clamps zoom to a range derived from row counts, and Move clamps root
 * so the grid plus an offset margin stays on screen. The selection, the last touch positions and
 * the touch flags are shared by Update, Neutralize and Default.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SOLDERA.Map;
using SOLDERA.Primitive;
using SOLDERA.Utility;
using Index = SOLDERA.Primitive.Index;

namespace SOLDERA.Tile
{
    public class TileLayer : MonoBehaviour, UIProportionalScale.Follow
    {
        /// <summary>
        /// Grid extent in cells. Valid indices run from -columns/2 to columns/2 and from -rows/2 to
        /// rows/2 using integer division, so columns = 2 accepts -1, 0 and 1.
        /// </summary>
        public int columns = 2;
        public int rows = 2;
        public int tileWidth = 100;
        public int tileHeight = 100;
        /// <summary>
        /// Row counts that should fill the screen height at the minimum, maximum and default zoom.
        /// Awake turns them into minScale, maxScale and defaultScale with GetScaleToFitRows, so
        /// more rows give a smaller scale.
        /// </summary>
        public int minScaleRows = 6;
        public int maxScaleRows = 3;
        public int defaultScaleRows = 3;
        /// <summary>
        /// Smallest distance in NGUI units between consecutive Moved samples that pans the layer.
        /// </summary>
        public int minPanDistance = 2;
        public Transform root;
        public Transform texture;

        /// <summary>
        /// Margin of a quarter of the screen height, set in Awake. Move lets the grid slide this
        /// far past the screen edges, and OnReadyTexture adds it around the background.
        /// </summary>
        private float offset;
        /// <summary>
        /// Placeholder values until Awake recomputes them from the row counts.
        /// </summary>
        private float minScale = 0.5f;
        private float maxScale = 1.5f;
        private float defaultScale = 1f;
        /// <summary>
        /// Current selection and the one it replaced; SetSelectedTile shifts the first into the
        /// second.
        /// </summary>
        private Tile selectedTile;
        private Tile lastSelectedTile;
        private List<Tile> tiles;
        private List<TileLayerListener> listeners;
        /// <summary>
        /// isPanGesture marks the current touch as a pan or pinch, so its end is not read as a tap.
        /// isAllowTileMove is set when a touch begins on the selected tile, and it routes Moved
        /// events to dragging that tile. isAllowTouchBegan and isAllowTouchEnded make each touch's
        /// Began and Ended be handled once and in that order.
        /// </summary>
        private bool isPanGesture = false;
        private bool isAllowTileMove = false;
        private bool isAllowTouchEnded = false;
        /// <summary>
        /// Last NGUI positions of the first and second finger. All three components at
        /// float.MinValue is the sentinel that IsValidTouchPosition treats as no sample yet.
        /// </summary>
        private Vector3 lastTouchPosition = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        private Vector3 lastTouchPosition2 = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        /// <summary>
        /// When false, Update ignores all gestures.
        /// </summary>
        private bool isAllowInputs = true;
        private bool isAllowTouchBegan = true;
        private Transform marker;
        private Map.Map map;

        /// <summary>
        /// Derives the zoom range, applies the default zoom, creates the hidden marker under root
        /// and, if a GameObject named MapLite exists, hooks up its texture. The scales must be
        /// computed before ScaleAtPoint, which clamps to them.
        /// </summary>
        private void Awake()
        {
            this.tiles = new List<Tile>();
            this.listeners = new List<TileLayerListener>();
            this.offset = NGUIUtility.GetInstance().GetScreenSize().height / 4;
            this.minScale = this.GetScaleToFitRows(this.minScaleRows);
            this.maxScale = this.GetScaleToFitRows(this.maxScaleRows);
            this.defaultScale = this.GetScaleToFitRows(this.defaultScaleRows);

            // Raises maxScale when defaultScaleRows is smaller than maxScaleRows, so the default
            // zoom stays reachable. With the field defaults of 3 and 3, the two scales are equal.
            if (this.defaultScale > this.maxScale)
            {
                this.maxScale = this.defaultScale;
            }

            this.ScaleAtPoint(Vector3.zero, this.defaultScale);

            this.marker = (Instantiate(Resources.Load("Prefabs/Tile/TileMarker")) as GameObject).transform;
            this.marker.parent = this.root;
            this.marker.localPosition = Vector3.zero;
            this.marker.localScale = Vector3.one;
            this.marker.gameObject.SetActive(false);

            GameObject mapObject = GameObject.Find("MapLite");

            if (mapObject != null)
            {
                this.map = mapObject.GetComponent<Map.Map>();
                this.OnReadyTexture();
            }
        }

        /// <summary>
        /// Returns the layer to its initial view. It deselects through Neutralize, reapplies the
        /// default zoom, centres root, clears both selection slots, restores the touch sentinels
        /// and flags, and resets GestureUtility if an instance exists.
        /// </summary>
        public void Default()
        {
            this.Neutralize();
            this.ScaleAtPoint(Vector3.zero, this.GetDefaultScale());
            this.SetPosition(Vector3.zero);

            this.selectedTile = null;
            this.lastSelectedTile = null;

            this.lastTouchPosition.x = float.MinValue;
            this.lastTouchPosition.y = float.MinValue;
            this.lastTouchPosition.z = float.MinValue;

            this.lastTouchPosition2.x = float.MinValue;
            this.lastTouchPosition2.y = float.MinValue;
            this.lastTouchPosition2.z = float.MinValue;

            this.isPanGesture = false;
            this.isAllowTileMove = false;
            this.isAllowTouchBegan = true;
            this.isAllowTouchEnded = false;

            if (null != GestureUtility.GetInstance())
            {
                GestureUtility.GetInstance().Reset();
            }
        }

        /// <summary>
        /// The callback is cleared first so it does not fire again. If the map has no texture yet,
        /// the method registers itself again and returns, so it runs once more when the map reports
        /// the texture.
        /// </summary>
        public void OnReadyTexture()
        {
            this.map.OnTextureReady = null;

            if (this.map.mapTexture == null)
            {
                this.map.OnTextureReady = new Map.Map.TextureReadyCallback(this.OnReadyTexture);
                return;
            }

            this.texture.GetComponent<UITexture>().mainTexture = this.map.mapTexture;
            this.texture.GetComponent<UITexture>().material.SetTexture("_MainTexture", this.map.mapTexture);
            Size size = NGUIUtility.GetInstance().GetScreenSize();
            // Sizes the background to cover the grid plus margins scaled by the zoom range,
            // keeping the screen's aspect. Example: rows 2, tile height 100, offset 180 and
            // maxScale/minScale 2 give 200 + 180 * 2 * 2 = 920 high, and 920 * 16/9 rounds up to
            // 1636 wide on a 16:9 screen.
            float height = this.GetRows() * this.GetTileSize().height + this.offset * 2 * Mathf.Ceil(this.maxScale / this.minScale);
            float width = height * (size.width / size.height);

            UIWidget uiWidget = this.texture.GetComponent<UIWidget>();
            uiWidget.width = (int)Mathf.Ceil(width);
            uiWidget.height = (int)Mathf.Ceil(height);
            this.texture.localPosition = Vector3.zero;
        }
            
        /// <summary>
        /// Shows the marker at the tile's restore position while the tile cannot be placed;
        /// otherwise hides it at root's origin.
        /// </summary>
        public void CheckMarker(Tile tile)
        {
            if (!tile.IsPlaceable())
            {
                this.marker.localPosition = tile.GetRestorePosition();
                this.marker.gameObject.SetActive(true);
            }
            else
            {
                this.marker.localPosition = Vector3.zero;
                this.marker.gameObject.SetActive(false);
            }
        }

        public bool IsAllowInputs()
        {
            return this.isAllowInputs;
        }

        public void SetAllowInputs(bool allow)
        {
            this.isAllowInputs = allow;
        }

        private void Start()
        {
            this.OnAdjustDepth();
        }

        public void OnEnable()
        {
            this.OnAdjustDepth();
        }

        /// <summary>
        /// Runs from Start and OnEnable. Every widget under root gets the tile depth first. The
        /// background depth is applied afterwards, so it wins if the texture is itself under root.
        /// </summary>
        private void OnAdjustDepth()
        {
            UIWidget[] uiWidgets = this.root.GetComponentsInChildren<UIWidget>();

            foreach (UIWidget uiWidget in uiWidgets)
            {
                uiWidget.depth = ZZConstants.DEPTH_TILE_LAYER_TILE;
            }

            if (this.texture != null)
            {
                this.texture.GetComponent<UIWidget>().depth = ZZConstants.DEPTH_TILE_LAYER_BACKGROUND;
            }
        }

        /// <summary>
        /// Per-frame gesture handling. With one finger, or while a tile drag is in progress,
        /// gesture 0 drives the Began, Moved and Ended handling. With two or more fingers and no
        /// drag, the fingers pinch. Because isAllowTileMove keeps the first branch active, a second
        /// finger during a drag does not zoom.
        /// </summary>
        private void Update()
        {
            if (!this.IsAllowInputs())
            {
                return;
            }

            // Any touch hides the contextual hint header.
            if (GestureUtility.GetInstance().GetGestureCount() > 0)
            {
                UIContextualHintHeader.Hide();
            }

            if (GestureUtility.GetInstance().GetGestureCount() == 1 || this.isAllowTileMove)
            {
                Gesture gesture = GestureUtility.GetInstance().GetGesture(0);
                Vector3 screenToNGUI = NGUIUtility.GetInstance().GetScreenToNGUIPoint(gesture.position);
                Vector3 local = NGUIUtility.GetInstance().GetNGUIToLocalPoint(this.root, screenToNGUI);
                
                // isAllowTouchBegan is cleared here and restored on Ended, so each touch's Began
                // is handled once. The touch arms a tile drag only if it starts on the selected
                // tile.
                if (this.isAllowTouchBegan && gesture.phase == GesturePhase.Began)
                {
                    this.lastTouchPosition = NGUIUtility.GetInstance().GetScreenToNGUIPoint(gesture.position);

                    if (this.GetSelectedTile() != null && this.GetSelectedTile().IsCollide(local))
                    {
                        this.isAllowTileMove = true;
                    }

                    this.isPanGesture = false;

                    this.isAllowTouchBegan = false;
                    this.isAllowTouchEnded = true;
                }
                else if (gesture.phase == GesturePhase.Moved)
                {
                    // Tile drag: the tile follows the finger. When the tile is in Select or Move
                    // state and the finger is over an in-bounds cell, the tile snaps to that cell
                    // and switches to Move.
                    if (this.GetSelectedTile() != null && this.GetSelectedTile().IsMovable() && this.isAllowTileMove)
                    {
                        // Passes the finger's offset from the tile's position before any snap.
                        this.GetSelectedTile().DisplaceVehicle(local - this.GetSelectedTile().GetPosition());

                        if (this.GetSelectedTile().GetState() == Tile.State.Select || this.GetSelectedTile().GetState() == Tile.State.Move)
                        {
                            Index index = this.GetTileIndex(local);

                            if (!IsIndexOutOfBound(index))
                            {
                                if (this.GetSelectedTile().GetState() != Tile.State.Move)
                                {
                                    this.GetSelectedTile().SetState(Tile.State.Move);
                                }

                                this.GetSelectedTile().SetPosition(this.GetTilePosition(index));

                                // Computed again because SetPosition changed the tile's position,
                                // so the offset is now measured from the snapped cell.
                                this.GetSelectedTile().DisplaceVehicle(local - this.GetSelectedTile().GetPosition());

                                foreach (TileLayerListener listener in this.listeners)
                                {
                                    listener.OnMoveTile(this.GetSelectedTile());
                                }
                            }
                        }
                    }
                    else 
                    {
                        // Pan: the sentinel is replaced by the current point, so the first Moved
                        // sample after a reset pans by zero.
                        if (!this.IsValidTouchPosition(this.lastTouchPosition))
                        {
                            this.lastTouchPosition = screenToNGUI;
                        }

                        // Example: with minPanDistance 2, a 1.5-unit step does not pan. Since
                        // lastTouchPosition is overwritten below on every Moved sample, such small
                        // steps do not add up.
                        if (Vector3.Distance(screenToNGUI, this.lastTouchPosition) >= this.minPanDistance)
                        {
                            this.Move(screenToNGUI - this.lastTouchPosition);

                            foreach (TileLayerListener listener in this.listeners)
                            {
                                listener.OnPanTileLayer(this, local);
                            }

                            this.isPanGesture = true;
                        }
                    }

                    this.lastTouchPosition = screenToNGUI;
                }
                else if (this.isAllowTouchEnded && gesture.phase == GesturePhase.Ended)
                {
                    // Ended: the drag offset of any selected tile is cleared first.
                    if (this.GetSelectedTile() != null)
                    {
                        this.GetSelectedTile().DisplaceVehicle(Vector3.zero);
                    }

                    // A selected tile in Buy mode keeps the selection. It is put back if it cannot
                    // be placed and returned to Select, and the touch ends here with no tap
                    // handling or listener calls.
                    if (this.GetSelectedTile() != null && this.GetSelectedTile().GetMode() == Tile.Mode.Buy)
                    {
                        if (!this.GetSelectedTile().IsPlaceable())
                        {
                            this.GetSelectedTile().RestorePosition();
                        }

                        this.GetSelectedTile().SetState(Tile.State.Select);

                        this.isPanGesture = false;
                        this.isAllowTileMove = false;
                        this.isAllowTouchBegan = true;
                        this.isAllowTouchEnded = false;

                        return;
                    }

                    Tile tile = this.GetTouchedTile(local);

                    // A tap (no pan) on a tile. Selecting a different tile first retires the
                    // previous one: it is put back if unplaceable, set to Normal, and reported
                    // with OnDeselectTile(old, new).
                    if (!this.isPanGesture && tile != null)
                    {
                        if (this.GetSelectedTile() == null || this.GetSelectedTile() != tile)
                        {
                            this.SetSelectedTile(tile);

                            if (this.GetLastSelectedTile() != null)
                            {
                                if (!this.GetLastSelectedTile().IsPlaceable())
                                {
                                    this.GetLastSelectedTile().RestorePosition();
                                }

                                this.GetLastSelectedTile().SetState(Tile.State.Normal);

                                foreach (TileLayerListener listener in this.listeners)
                                {
                                    listener.OnDeselectTile(this.GetLastSelectedTile(), this.GetSelectedTile());
                                }
                            }
                        }

                        // The tapped tile's state then decides the outcome. Normal becomes Select.
                        // Select goes back to Normal and clears the selection. Move either places
                        // the tile or puts it back, and then returns it to Select.
                        if (this.GetSelectedTile().GetState() == Tile.State.Normal)
                        {
                            this.GetSelectedTile().SetState(Tile.State.Select);

                            foreach (TileLayerListener listener in this.listeners)
                            {
                                listener.OnSelectTile(this.GetSelectedTile());
                            }
                        }
                        else if (this.GetSelectedTile().GetState() == Tile.State.Select)
                        {
                            this.GetSelectedTile().SetState(Tile.State.Normal);

                            foreach (TileLayerListener listener in this.listeners)
                            {
                                listener.OnDeselectTile(this.GetSelectedTile(), null);
                            }

                            this.SetSelectedTile(null);
                        }
                        else if (this.GetSelectedTile().GetState() == Tile.State.Move)
                        {
                            if (this.GetSelectedTile().IsPlaceable())
                            {
                                this.GetSelectedTile().SetState(Tile.State.Select);

                                foreach (TileLayerListener listener in this.listeners)
                                {
                                    listener.OnPlaceTile(this.GetSelectedTile());
                                }
                            }
                            else 
                            {
                                this.GetSelectedTile().RestorePosition();

                                foreach (TileLayerListener listener in this.listeners)
                                {
                                    listener.OnRestoreTile(this.GetSelectedTile());
                                }

                                this.GetSelectedTile().SetState(Tile.State.Select);
                            }
                        }
                    }
                    else 
                    {
                        // Reached by a tap on empty space or by the end of a pan. A tap deselects
                        // the current tile, putting it back first if unplaceable, and is reported
                        // with OnTapTileLayer. After a pan nothing is deselected.
                        if (this.GetSelectedTile() != null && !this.isPanGesture)
                        {
                            if (!this.GetSelectedTile().IsPlaceable())
                            {
                                this.GetSelectedTile().RestorePosition();

                                foreach (TileLayerListener listener in this.listeners)
                                {
                                    listener.OnRestoreTile(this.GetSelectedTile());
                                }
                            }

                            this.GetSelectedTile().SetState(Tile.State.Normal);

                            foreach (TileLayerListener listener in this.listeners)
                            {
                                listener.OnDeselectTile(this.GetSelectedTile(), null);
                            }

                            this.SetSelectedTile(null);

                        }

                        if (!this.isPanGesture)
                        {
                            foreach (TileLayerListener listener in this.listeners)
                            {
                                listener.OnTapTileLayer(this, local);
                            }
                        }
                    }

                    // Re-arms the flags for the next touch.
                    this.isPanGesture = false;
                    this.isAllowTileMove = false;
                    this.isAllowTouchBegan = true;
                    this.isAllowTouchEnded = false;
                }
            }
            else if (GestureUtility.GetInstance().GetGestureCount() >= 2 && !this.isAllowTileMove)
            {
                Gesture gesture_0 = GestureUtility.GetInstance().GetGesture(0);
                Gesture gesture_1 = GestureUtility.GetInstance().GetGesture(1);

                // A newly added finger restarts both reference points, so the pinch does not jump.
                if (gesture_0.phase == GesturePhase.Began || gesture_1.phase == GesturePhase.Began)
                {
                    this.lastTouchPosition = NGUIUtility.GetInstance().GetScreenToNGUIPoint(gesture_0.position);
                    this.lastTouchPosition2 = NGUIUtility.GetInstance().GetScreenToNGUIPoint(gesture_1.position);
                }
                else if (gesture_0.phase == GesturePhase.Ended || gesture_1.phase == GesturePhase.Ended)
                {
                    // If finger 0 lifts, finger 1's last position becomes the single-finger
                    // reference, so a following one-finger pan continues from there instead of
                    // jumping.
                    if (gesture_0.phase == GesturePhase.Ended)
                    {
                        this.lastTouchPosition = this.lastTouchPosition2;
                    }
                }
                else if (gesture_0.phase == GesturePhase.Moved || gesture_1.phase == GesturePhase.Moved) 
                {
                    Vector3 screenToNGUI_0 = NGUIUtility.GetInstance().GetScreenToNGUIPoint(gesture_0.position);
                    Vector3 screenToNGUI_1 = NGUIUtility.GetInstance().GetScreenToNGUIPoint(gesture_1.position);

                    if (!this.IsValidTouchPosition(this.lastTouchPosition))
                    {
                        this.lastTouchPosition = screenToNGUI_0;
                    }

                    if (!this.IsValidTouchPosition(this.lastTouchPosition2))
                    {
                        this.lastTouchPosition2 = screenToNGUI_1;
                    }

                    // Zooms by the change in finger spread, pivoting on the current centre, then
                    // pans by the centre's movement. Example: a spread growing from 100 to 150 at
                    // scale 1 asks for scale 1.5, which ScaleAtPoint then clamps.
                    Vector3 center = (screenToNGUI_0 + screenToNGUI_1) / 2;
                    Vector3 oldCenter = (this.lastTouchPosition + this.lastTouchPosition2) / 2;
                    float oldDistance = Vector3.Distance(this.lastTouchPosition, this.lastTouchPosition2);
                    float distance = Vector3.Distance(screenToNGUI_0, screenToNGUI_1);
                    Vector3 local = NGUIUtility.GetInstance().GetNGUIToLocalPoint(this.root, center);

                    this.ScaleAtPoint(local, this.GetScale() * (distance / oldDistance));
                    this.Move(center - oldCenter);

                    this.lastTouchPosition = screenToNGUI_0;
                    this.lastTouchPosition2 = screenToNGUI_1;

                    foreach (TileLayerListener listener in this.listeners)
                    {
                        listener.OnPinchTileLayer(this, local, this.GetScale());
                    }

                    // Marks the touch as a gesture, so the following Ended is not taken as a tap.
                    this.isPanGesture = true;
                }
            }
        }

        /// <summary>
        /// Orders tiles by row, ascending, through TileComparer. Tiles in the same row compare
        /// equal, and List.Sort does not keep their existing order.
        /// </summary>
        public void Sort()
        {
            this.GetTiles().Sort(new TileComparer());
        }

        /// <summary>
        /// Hit-tests by position. If the hit tile shares its index with the selected tile, the
        /// selected tile is returned instead, so taps on a shared cell reach the selection.
        /// </summary>
        private Tile GetTouchedTile(Vector3 position)
        {
            Tile touchedTile = this.GetTile(position);

            if (this.GetSelectedTile() != null && touchedTile != null && this.GetSelectedTile() != touchedTile)
            {
                if (this.GetSelectedTile().GetIndex().IsEqual(touchedTile.GetIndex()))
                {
                    touchedTile = this.GetSelectedTile();
                }
            }

            return touchedTile;
        }

        public List<Tile> GetTiles()
        {
            return this.tiles;
        }

        /// <summary>
        /// Linear search that derives each tile's index from its position through GetTileIndex.
        /// Returns the first match, or null.
        /// </summary>
        public Tile GetTile(Index index)
        {
            foreach (Tile tile in this.tiles)
            {
                Index tileIdx = this.GetTileIndex(tile.GetPosition());

                if (tileIdx.IsEqual(index))
                {
                    return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// First tile, in list order, whose IsCollide accepts the point, or null.
        /// </summary>
        public Tile GetTile(Vector3 position)
        {
            foreach (Tile tile in this.tiles)
            {
                if (tile.IsCollide(position))
                {
                    return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search, skipping avoid.
        /// </summary>
        public Tile GetTile(Vector3 position, Tile avoid)
        {
            foreach (Tile tile in this.tiles)
            {
                if (tile == avoid)
                {
                    continue;
                }

                if (tile.IsCollide(position))
                {
                    return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Instantiates the tile prefab, parents it under root at the cell's position with scale 1,
        /// and appends it to tiles.
        /// </summary>
        public Tile CreateTileAtIndex(Index index)
        {
            GameObject prefab = Instantiate(Resources.Load("Prefabs/Tile/Tile")) as GameObject;
            Tile tile = prefab.transform.GetComponent<Tile>();
            tile.SetParent(this.root);
            tile.SetPosition(this.GetTilePosition(index));
            tile.SetScale(1);

            this.tiles.Add(tile);

            return tile;
        }

        /// <summary>
        /// Removes the first tile whose position maps to the index. The break is required:
        /// RemoveTile changes the list, and continuing the foreach would throw
        /// InvalidOperationException.
        /// </summary>
        public void RemoveTileAtIndex(Index index)
        {
            foreach (Tile tile in this.tiles)
            {
                if (this.GetTileIndex(tile.GetPosition()).IsEqual(index))
                {
                    this.RemoveTile(tile);
                    break;
                }
            }
        }

        /// <summary>
        /// The tile leaves the list at once; Unity destroys its GameObject at the end of the frame.
        /// </summary>
        public void RemoveTile(Tile tile)
        {
            this.tiles.Remove(tile);
            GameObject.Destroy(tile.gameObject);
        }

        /// <summary>
        /// Each RemoveTile call shrinks the list, so the loop ends once the list is empty.
        /// </summary>
        public void RemoveAllTiles()
        {
            while (this.tiles.Count != 0)
            {
                Tile tile = this.tiles[0];
                this.RemoveTile(tile);
            }

            this.tiles.Clear();
        }

        /// <summary>
        /// Finds a free cell for a new tile. If the cell under the NGUI origin is empty, that cell
        /// is returned. Otherwise the result is the in-grid empty cell nearest to it by Manhattan
        /// distance. If every cell is occupied, row and column stay int.MaxValue.
        /// </summary>
        public Index GetTilePlacementIndex()
        {
            Vector3 idxCenter = NGUIUtility.GetInstance().GetNGUIToLocalPoint(this.root, Vector3.zero);
            Index centerIdx = this.GetTileIndex(idxCenter);

            if (this.GetTile(centerIdx) == null)
            {
                return centerIdx;
            }

            Index newIdx = Index.Zero();
            newIdx.row = int.MaxValue;
            newIdx.column = int.MaxValue;
            int distance = int.MaxValue;

            for (int y = -(this.GetRows() / 2); y <= this.GetRows() / 2; y++)
            {
                for (int x = -(this.GetColumns() / 2); x <= this.GetColumns() / 2; x++)
                {
                    Index iterateIdx = Index.Zero();
                    iterateIdx.row = y;
                    iterateIdx.column = x;

                    if (iterateIdx.IsEqual(centerIdx) || this.GetTile(iterateIdx) != null)
                    {
                        continue;
                    }
                    // Ties keep the cell found first, since only a strictly smaller distance
                    // replaces it. Example: with the centre at row 0, column 0 taken and all
                    // neighbours free, row -1, column 0 is scanned first at distance 1 and kept.
                    int iterateDist = (Math.Abs(iterateIdx.column - centerIdx.column) + Math.Abs(iterateIdx.row - centerIdx.row));

                    if (iterateDist < distance)
                    {
                        newIdx.row = iterateIdx.row;
                        newIdx.column = iterateIdx.column;
                        distance = iterateDist;
                    }
                }
            }
            return newIdx;
        }

        /// <summary>
        /// Inclusive bounds from integer halves of columns and rows. With rows 3 the valid rows are
        /// -1 to 1, and with rows 2 they are also -1 to 1.
        /// </summary>
        public bool IsIndexOutOfBound(Index index)
        {
            int minX = -(this.columns / 2);
            int maxX = (this.columns / 2);
            int maxY = (this.rows / 2);
            int minY = -(this.rows / 2);

            if ((index.column < minX || index.column > maxX || index.row < minY || index.row > maxY))
            {
                return true;
            }

            return false;
        }

        public int GetColumns()
        {
            return this.columns;
        }

        public int GetRows()
        {
            return this.rows;
        }

        /// <summary>
        /// Unscaled grid size in root-local units.
        /// </summary>
        public Size GetSize()
        {
            return new Size() { width = this.columns * this.tileWidth, height = this.rows * this.tileHeight };
        }

        public Size GetTileSize()
        {
            return new Size() { width = this.tileWidth, height = this.tileHeight };
        }

        /// <summary>
        /// Rounds a root-local position to the nearest cell: half a tile is added away from zero,
        /// and the quotient is truncated toward zero. Example with width 100: x 149 gives 199/100,
        /// column 1; x 150 gives column 2; x -149 gives -199/100, column -1.
        /// </summary>
        public Index GetTileIndex(Vector3 position)
        {
            Size size = this.GetTileSize();
            Vector3 offset = new Vector3();
            offset.x = (position.x < 0 ? -1 : 1) * (size.width / 2);
            offset.y = (position.y < 0 ? -1 : 1) * (size.height / 2);
            Index index = new Index();
            index.column = (int)((position.x + offset.x) / size.width);
            index.row = (int)((position.y + offset.y) / size.height);
            return index;
        }

        /// <summary>
        /// Inverse of GetTileIndex: the cell's centre in root-local space, with z at 0.
        /// </summary>
        public Vector3 GetTilePosition(Index index)
        {
            Size size = this.GetTileSize();
            Vector3 position = new Vector3();
            position.x = index.column * size.width;
            position.y = index.row * size.height;
            return position;
        }

        public Vector3 GetPosition()
        {
            return this.root.localPosition;
        }

        public void SetPosition(Vector3 position)
        {
            this.root.localPosition = position;
        }

        /// <summary>
        /// Pans root by distance, then clamps it. The grid's scaled bounds are widened by offset on
        /// every side. On each axis, only the edge on the side opposite the movement is checked; if
        /// it has come inside the screen edge, root snaps so that widened edge meets the screen
        /// edge.
        /// </summary>
        public void Move(Vector3 distance)
        {
            if (NGUIUtility.GetInstance() == null)
            {
                return;
            }
            Vector3 position = this.root.localPosition;
            position += distance;
            // Written before the bounds are measured, because GetScaledBoundary reads root's
            // position.
            this.root.localPosition = position;

            Size scaledSize = this.GetScaledSize();
            Size screenSize = NGUIUtility.GetInstance().GetScreenSize();
            Boundary scaledBoundary = this.GetScaledBoundary();

            scaledBoundary.left -= this.offset;
            scaledBoundary.right += this.offset;
            scaledBoundary.top += this.offset;
            scaledBoundary.bottom -= this.offset;

            // Horizontal.
            if (distance.x < 0)
            {
                if (scaledBoundary.right < screenSize.width / 2)
                {
                    // Solves position.x + scaledWidth/2 + offset = screenWidth/2, so the widened
                    // right edge meets the screen's right edge.
                    position.x = screenSize.width / 2 - (scaledSize.width / 2 + this.offset);
                }
            }
            else if (distance.x > 0)
            {
                if (scaledBoundary.left > -(screenSize.width / 2))
                {
                    position.x = -screenSize.width / 2 + (scaledSize.width / 2 + this.offset);
                }
            }

            // Vertical.
            if (distance.y < 0)
            {
                if (scaledBoundary.top < screenSize.height / 2)
                {
                    position.y = screenSize.height / 2 - (scaledSize.height / 2 + this.offset);
                }
            }
            else if (distance.y > 0)
            {
                if (scaledBoundary.bottom > -screenSize.height / 2)
                {
                    position.y = -screenSize.height / 2 + (scaledSize.height / 2 + this.offset);
                }
            }

            // If the grid plus margins is narrower than the screen on an axis, it is centred on
            // that axis instead. Example: screen width 1280, offset 180 and scaled width 800 give
            // (1280 - 800)/2 = 240 > 180, so x becomes 0.
            float horizontalDiff = (screenSize.width - scaledSize.width) / 2;
            float verticalDiff = (screenSize.height - scaledSize.height) / 2;

            if (horizontalDiff > this.offset)
            {
                position.x = 0f;
            }
                
            if (verticalDiff > this.offset)
            {
                position.y = 0f;
            }
                
            this.root.localPosition = position;
        }

        /// <summary>
        /// Zoom factor, read from the x scale; ScaleAtPoint scales x and y by the same factor.
        /// </summary>
        public float GetScale()
        {
            return this.root.localScale.x;
        }

        public float GetMinimumScale()
        {
            return this.minScale;
        }

        public float GetMaximumScale()
        {
            return this.maxScale;
        }
            
        public float GetDefaultScale()
        {
            return this.defaultScale;
        }
            
        public void ScaleToFit()
        {
            this.ScaleAtPoint(Vector3.zero, this.GetScaleToFit());
        }

        /// <summary>
        /// Zooms to scale, clamped to the min/max range, while keeping the given root-local point
        /// fixed on screen. The point times the current scale is its offset from root in the
        /// parent; after scaling, that offset becomes point * scale * factor, so Move shifts root
        /// by the difference. Example: point (100, 0) going from scale 1 to 2 moves its offset from
        /// 100 to 200, so root moves by -100, unless Move's clamping overrides it.
        /// </summary>
        public void ScaleAtPoint(Vector3 position, float scale)
        {
            position *= this.GetScale();

            if (scale < this.minScale)
            {
                scale = this.minScale;
            }
            else if (scale > this.maxScale)
            {
                scale = this.maxScale;
            }

            float scaleFactor = scale / this.GetScale();
            Vector3 oldPosition = this.root.localPosition + position;
            Vector3 newPosition = new Vector3();
            newPosition.x = position.x * scaleFactor;
            newPosition.y = position.y * scaleFactor;
            Vector3 localScale = this.root.localScale;
            localScale.x *= scaleFactor;
            localScale.y *= scaleFactor;
            this.root.localScale = localScale;
            Vector3 offset = new Vector3();
            offset.x = oldPosition.x - newPosition.x - this.root.localPosition.x;
            offset.y = oldPosition.y - newPosition.y - this.root.localPosition.y;
            this.Move(offset);
        }

        public Tile GetSelectedTile()
        {
            return this.selectedTile;
        }

        /// <summary>
        /// Shifts the previous selection into lastSelectedTile, which Update's tap handling reads
        /// to retire it.
        /// </summary>
        public void SetSelectedTile(Tile tile)
        {
            this.lastSelectedTile = this.selectedTile;
            this.selectedTile = tile;
        }

        public Tile GetLastSelectedTile()
        {
            return this.lastSelectedTile;
        }

        /// <summary>
        /// Selection from code: it clears the current selection through Neutralize, forces the tile
        /// to Normal mode and Select state, and notifies OnSelectTile. lastSelectedTile ends up
        /// null.
        /// </summary>
        public void SelectTile(Tile tile)
        {
            this.Neutralize();
            this.SetSelectedTile(tile);
            this.GetSelectedTile().SetMode(Tile.Mode.Normal);
            this.GetSelectedTile().SetState(Tile.State.Select);

            foreach (TileLayerListener listener in this.listeners)
            {
                listener.OnSelectTile(this.GetSelectedTile());
            }
        }

        /// <summary>
        /// Selects the tile, applies the default zoom, then places root so the tile's scaled
        /// position lands at the parent origin. SetPosition bypasses Move's clamping.
        /// </summary>
        public void FocusOnTile(Tile tile)
        {
            this.SelectTile(tile);
            this.ScaleAtPoint(Vector3.zero, this.GetDefaultScale());
            this.SetPosition(-tile.GetPosition() * this.GetScale());
        }

        /// <summary>
        /// True if any tile is in Buy mode.
        /// </summary>
        public bool IsBuyMode()
        {
            foreach (Tile tile in this.tiles)
            {
                if (tile.GetMode() == Tile.Mode.Buy)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Drops the selection: puts the tile back if it cannot be placed, sets it to Normal,
        /// re-arms the touch flags and clears the selection. No listener is notified.
        /// </summary>
        public void Neutralize()
        {
            if (this.GetSelectedTile() == null)
            {
                return;
            }

            if (!this.GetSelectedTile().IsPlaceable())
            {
                this.GetSelectedTile().RestorePosition();
            }

            this.GetSelectedTile().SetState(Tile.State.Normal);

            this.isPanGesture = false;
            this.isAllowTileMove = false;
            this.isAllowTouchBegan = true;
            this.isAllowTouchEnded = false;

            this.SetSelectedTile(null);
        }

        /// <summary>
        /// Scale at which the whole unscaled grid fits the screen on both axes. Example: a 1280x720
        /// screen and a 400x200 grid give 3.2 and 3.6, so 3.2. ScaleToFit still clamps the result
        /// to the zoom range.
        /// </summary>
        public float GetScaleToFit()
        {
            Size scaledSize = this.GetScaledSize();
            scaledSize.width /= this.root.localScale.x;
            scaledSize.height /= this.root.localScale.y;
            Size screenSize = NGUIUtility.GetInstance().GetScreenSize();
            float scaleFitWidth = screenSize.width / scaledSize.width;
            float scaleFitHeight = screenSize.height / scaledSize.height;
            float scale = scaleFitWidth < scaleFitHeight ? scaleFitWidth : scaleFitHeight;

            return scale;
        }

        /// <summary>
        /// Scale at which the given number of rows fills the screen height. Example: with screen
        /// height 720 and tile height 100, 3 rows give 2.4 and 6 rows give 1.2.
        /// </summary>
        private float GetScaleToFitRows(int rows)
        {
            float screenHeight = NGUIUtility.GetInstance().GetScreenSize().height;
            float rowHeight = this.GetTileSize().height * rows;
            return screenHeight / rowHeight;
        }

        private Size GetScaledSize()
        {
            return new Size()
            {
                width = this.columns * this.tileWidth * this.root.transform.localScale.x,
                height = this.rows * this.tileHeight * this.root.transform.localScale.y
            };
        }

        /// <summary>
        /// Edges of the scaled grid in root's parent space, with the grid centred on root; top is
        /// the larger y.
        /// </summary>
        private Boundary GetScaledBoundary()
        {
            Size size = this.GetScaledSize();
            Vector3 position = this.GetPosition();

            return new Boundary()
            {
                left = (position.x - size.width / 2),
                right = (position.x + size.width / 2),
                top = (position.y + size.height / 2),
                bottom = (position.y - size.height / 2)
            };
        }

        /// <summary>
        /// False only for the all-MinValue sentinel.
        /// </summary>
        private bool IsValidTouchPosition(Vector3 position)
        {
            if (position.x == float.MinValue && position.y == float.MinValue && position.z == float.MinValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<TileLayerListener> GetListeners()
        {
            return this.listeners;
        }

        /// <summary>
        /// A listener already registered is not added twice.
        /// </summary>
        public void AddListener(TileLayerListener listener)
        {
            if (!this.listeners.Contains(listener))
            {
                this.listeners.Add(listener);
            }
        }

        public void RemoveListener(TileLayerListener listener)
        {
            this.listeners.Remove(listener);
        }

        public void RemoveAllListeners()
        {
            this.listeners.Clear();
        }

        /// <summary>
        /// Removes tiles only; listeners and the selection fields are left as they are.
        /// </summary>
        public void Clean()
        {
            this.RemoveAllTiles();
        }

        /// <summary>
        /// Detaches from the map's texture callback so the map no longer holds this layer's method,
        /// then drops all listeners.
        /// </summary>
        public void OnDestroy()
        {
            if (this.map != null && this.map.OnTextureReady != null)
            {
                this.map.OnTextureReady = null;
            }

            this.RemoveAllListeners();
        }

        private class TileComparer : IComparer<Tile>
        {
            public TileComparer() : base()
            {
            }

            /// <summary>
            /// Compares GetIndex rows only.
            /// </summary>
            public int Compare(Tile compare, Tile with)
            {
                if (compare.GetIndex().row < with.GetIndex().row)
                {
                    return -1;
                }
                else if (compare.GetIndex().row > with.GetIndex().row)
                {
                    return 1;
                }

                return 0;
            }
        }
    }
}
