using UnityEngine;
using SOLDERA.Primitive;

namespace SOLDERA.Tile
{
    /// <summary>
    /// One cell of a TileLayer grid, carrying a piece of data (the HQ puts its vehicle UI on it).
    /// Its position is local to the layer root; its index follows from that position.
    /// </summary>
    public class Tile : MonoBehaviour
    {
        public enum State
        {
            Normal,
            Select,
            Move,
            Wrong,
            Place
        }

        public enum Mode
        {
            Normal,
            Buy
        }

        public delegate void StateChangeCallback(Tile tile);

        /// <summary>
        /// Called after every state change.
        /// </summary>
        public StateChangeCallback OnStateChange;

        private State state = State.Normal;
        private Mode mode = Mode.Normal;
        private object data;
        private bool movable = true;
        private Vector3 restorePosition;
        private TileLayer tileLayer;

        public State GetState()
        {
            return state;
        }

        /// <summary>
        /// Entering the Move state remembers where the tile stood, for RestorePosition.
        /// </summary>
        public void SetState(State state)
        {
            if (state == State.Move && this.state != State.Move)
            {
                restorePosition = GetPosition();
            }
            this.state = state;
            if (OnStateChange != null)
            {
                OnStateChange(this);
            }
        }

        public Mode GetMode()
        {
            return mode;
        }

        public void SetMode(Mode mode)
        {
            this.mode = mode;
        }

        public object GetData()
        {
            return data;
        }

        public void SetData(object data)
        {
            this.data = data;
        }

        public Vector3 GetPosition()
        {
            return transform.localPosition;
        }

        public void SetPosition(Vector3 position)
        {
            transform.localPosition = position;
        }

        public Vector3 GetRestorePosition()
        {
            return restorePosition;
        }

        public void RestorePosition()
        {
            SetPosition(restorePosition);
        }

        public Index GetIndex()
        {
            return GetTileLayer().GetTileIndex(GetPosition());
        }

        public TileLayer GetTileLayer()
        {
            return tileLayer;
        }

        public void SetParent(Transform parent)
        {
            transform.parent = parent;
            tileLayer = parent.GetComponentInParent<TileLayer>();
        }

        public void SetScale(float scale)
        {
            transform.localScale = Vector3.one * scale;
        }

        public void RemoveFromParent()
        {
            GetTileLayer().RemoveTile(this);
        }

        public bool IsMovable()
        {
            return movable;
        }

        public void SetMovable(bool movable)
        {
            this.movable = movable;
        }

        /// <summary>
        /// True when the point, local to the layer root, falls in this tile's cell.
        /// </summary>
        public bool IsCollide(Vector3 position)
        {
            Size size = GetTileLayer().GetTileSize();
            Vector3 delta = position - GetPosition();
            return Mathf.Abs(delta.x) <= size.width / 2 && Mathf.Abs(delta.y) <= size.height / 2;
        }

        /// <summary>
        /// A tile can stay where it is when its cell is inside the grid and no other tile holds it.
        /// </summary>
        public bool IsPlaceable()
        {
            return !GetTileLayer().IsIndexOutOfBound(GetIndex()) && GetTileLayer().GetTile(GetPosition(), this) == null;
        }

        /// <summary>
        /// Shifts what the tile carries away from the cell centre while it is dragged.
        /// </summary>
        public void DisplaceVehicle(Vector3 offset)
        {
            foreach (Transform child in transform)
            {
                child.localPosition = offset;
            }
        }
    }
}
