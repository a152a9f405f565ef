/*
 * Component with an empty Awake; it holds no state or behaviour.
 */
using UnityEngine;

namespace SOLDERA.Tile
{
    public class TileMarker : MonoBehaviour
    {
        void Awake()
        {
        }
    }
}
