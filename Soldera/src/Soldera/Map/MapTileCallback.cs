/*
 * Callback that takes a Texture2D and its texture id string.
 */
using UnityEngine;

namespace SOLDERA.Map
{
	public delegate void MapTileCallback( Texture2D asyncTexture, string textureID );
}
