/*
 * Builds one mesh for the map's current tile range, with one textured quad per tile, under a child
 * GameObject of the map. init creates that holder and its own material instance and subscribes
 * rebuildSprites to the map's territoryBoundsChanged event, which destroy unsubscribes. Each
 * rebuild clears every buffer and the mesh, creates a TerritorySprite for each tile in the range,
 * appends its four vertices and UVs, and uploads them as quads. update does nothing, so the mesh
 * changes only on that event.
 */
using System.Collections.Generic;
using SOLDERA.Map.Utils;

namespace SOLDERA.Map
{
    public class MapLayerTerritory : MapLayer
    {
        public UnityEngine.GameObject geometryHolder;
        private UnityEngine.MeshFilter meshFilter;
        private UnityEngine.MeshRenderer meshRenderer;
        private UnityEngine.Material hexMaterial;

        public const int maxCount = 1000;
        private List<TerritorySprite> sprites = new List<TerritorySprite>();

        private List<UnityEngine.Vector3> vertices = new List<UnityEngine.Vector3>();
        private List<UnityEngine.Vector2> uv = new List<UnityEngine.Vector2>();
        private List<int> indices = new List<int>();

        public MapLayerTerritory()
        {
        }

        public override void init()
        {
            geometryHolder = new UnityEngine.GameObject("Map Layer Territories", new System.Type[] { typeof(UnityEngine.MeshFilter), typeof(UnityEngine.MeshRenderer) });
            geometryHolder.transform.parent = ZZMap.transform;
            this.transform = geometryHolder.transform;
            meshFilter = geometryHolder.GetComponent<UnityEngine.MeshFilter>();
            meshRenderer = geometryHolder.GetComponent<UnityEngine.MeshRenderer>();

            meshRenderer.material = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.Material>("MapFX/MapLayerHexagons")) as UnityEngine.Material;

            Map.Instance.AddEventListener("territoryBoundsChanged", rebuildSprites);
        }

        public override void destroy()
        {
            Map.Instance.RemoveEventListener("territoryBoundsChanged", rebuildSprites);
        }

        public override void update()
        {
        }

        private void addSprite(TerritorySprite sprite)
        {
            vertices.AddRange(sprite.getVertices());
            uv.AddRange(sprite.getUV());

            // The index base must equal the vertex count before this sprite's vertices; each
            // sprite adds four of each, so indices.Count tracks it. The order 0,1,3,2 walks the
            // rectangle's corners in turn, as Quads topology needs; for example, the second sprite
            // uses 4,5,7,6.
            int index = indices.Count;
            indices.Add(index);
            indices.Add(index + 1);
            indices.Add(index + 3);
            indices.Add(index + 2);
        }

        private void rebuildSprites()
        {
            vertices.Clear();
            uv.Clear();
            indices.Clear();
            sprites.Clear();
            // Clearing the mesh first drops the old index data, so assigning a possibly smaller
            // vertex array below does not leave indices past its end.
            meshFilter.mesh.Clear();

            // Upper bounds are exclusive; for example, xMin=0, xMax=3, yMin=0, yMax=2 yields 6
            // sprites, 24 vertices and 24 indices.
            for (int i = ZZMap.xMin; i < ZZMap.xMax; ++i)
            {
                for (int j = ZZMap.yMin; j < ZZMap.yMax; ++j)
                {
                    sprites.Add(new TerritorySprite(new TileCoordQr(i, j), MapCoordConvert.width, MapCoordConvert.height));
                }
            }

            for (int i = 0; i < sprites.Count; ++i)
            {
                addSprite(sprites[i]);
            }

            meshFilter.mesh.vertices = vertices.ToArray();
            meshFilter.mesh.uv = uv.ToArray();
            meshFilter.mesh.SetIndices(indices.ToArray(), UnityEngine.MeshTopology.Quads, 0);
            meshFilter.mesh.RecalculateBounds();
        }

        class TerritorySprite
        {
            /// <summary>
            /// Quads are enlarged 2.5% beyond the tile size so neighbours overlap slightly; for
            /// example, w=2 becomes 2.05.
            /// </summary>
            const float internalScale = 1.025f;
            private UnityEngine.Vector3[] vertices = new UnityEngine.Vector3[4];
            private UnityEngine.Vector2[] uv = new UnityEngine.Vector2[4];

            public TerritorySprite(TileCoordQr qr, float w, float h)
            {
                // The rect is centred on the tile's world position plus the map's worldOffset,
                // with world x as rect x and world z as rect y, because the quad lies flat at y=0.
                UnityEngine.Vector3 centre = MapCoordConvert.oddrToWorld(qr) + Map.Instance.worldOffset;
                w *= internalScale;
                h *= internalScale;
                this.rect = new UnityEngine.Rect(centre.x - (w * 0.5f), centre.z - (h * 0.5f), w, h);
                setVertices();
                setUV();
            }

            public UnityEngine.Rect rect { get; private set; }

            private void setVertices()
            {
                this.vertices[0] = new UnityEngine.Vector3(this.rect.xMin, 0, this.rect.yMin);
                this.vertices[1] = new UnityEngine.Vector3(this.rect.xMin, 0, this.rect.yMax);
                this.vertices[2] = new UnityEngine.Vector3(this.rect.xMax, 0, this.rect.yMin);
                this.vertices[3] = new UnityEngine.Vector3(this.rect.xMax, 0, this.rect.yMax);
            }

            private void setUV()
            {
                // UV corners follow the setVertices order, so each quad shows the whole texture
                // from 0 to 1 on both axes.
                this.uv[0] = new UnityEngine.Vector3(0, 0);
                this.uv[1] = new UnityEngine.Vector3(0, 1);
                this.uv[2] = new UnityEngine.Vector3(1, 0);
                this.uv[3] = new UnityEngine.Vector3(1, 1);
            }

            public UnityEngine.Vector3[] getVertices()
            {
                // Returns the internal array itself; addSprite's AddRange copies the elements out.
                return vertices;
            }

            public UnityEngine.Vector2[] getUV()
            {
                return uv;
            }
        }
    }
}
