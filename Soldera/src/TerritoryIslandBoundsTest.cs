/*
 * Builds two stacked hexagon meshes from HexagonMeshHelper. One is at radius with mainMaterial;
 * the other is a child "Larger" at radius + border with borderMaterial, placed 0.1 below. The
 * larger one's rim shows as a border: the defaults give 2 and 2.25, a 0.25 rim.
 */
using UnityEngine;
using SOLDERA.Map.Utils;
using SOLDERA.Map.Sprite;

public class TerritoryIslandBoundsTest : MonoBehaviour {
    public float radius = 2f;
    public float border = 0.25f;
    MeshRenderer meshRenderer;
    MeshFilter meshFilter;
    GameObject larger;
    MeshRenderer largerMeshRenderer;
    MeshFilter largerMeshFilter;

    public Material mainMaterial;
    public Material borderMaterial;

    void Awake() {
        meshFilter = gameObject.getOrAddComponent<MeshFilter>();
        meshRenderer = gameObject.getOrAddComponent<MeshRenderer>();

        meshFilter.mesh.vertices = HexagonMeshHelper.getVertices(radius);
        meshFilter.mesh.uv = HexagonMeshHelper.referenceUvs;
        meshFilter.mesh.SetIndices(HexagonMeshHelper.indices,MeshTopology.Triangles,0);

        meshRenderer.material = mainMaterial;
        // Queue 4000 here and 5000 on the border, so the border mesh draws after the main one.
        meshRenderer.material.renderQueue = 4000;

        larger = new GameObject("Larger");
        larger.transform.parent = transform;
        // Lowered 0.1 along y, below the main hexagon.
        larger.transform.localPosition = -Vector3.up * 0.1f;

        largerMeshFilter = larger.gameObject.getOrAddComponent<MeshFilter>();
        largerMeshRenderer = larger.gameObject.getOrAddComponent<MeshRenderer>();    

        largerMeshFilter.mesh.vertices = HexagonMeshHelper.getVertices(radius + border);
        largerMeshFilter.mesh.uv = HexagonMeshHelper.referenceUvs;
        largerMeshFilter.mesh.SetIndices(HexagonMeshHelper.indices,MeshTopology.Triangles,0);
        largerMeshRenderer.material = borderMaterial;
        largerMeshRenderer.material.renderQueue = 5000;
    } 
}
