/*
 * Builds one square of side size on this object with its own copy of the material. It is submitted
 * either as a quad or, when alternative is set, as two triangles.
 */
using UnityEngine;
using SOLDERA.Map.Utils;

public class QuadsIssueTest : MonoBehaviour
{
	public float size = 2;
	public bool alternative;
	public Material testMaterial;
	protected MeshRenderer meshRenderer;
	protected MeshFilter meshFilter;
	protected Mesh mesh;


	void Start()
	{
		meshRenderer = Tools.getOrAddComponent<MeshRenderer>(gameObject);
		meshRenderer.material = new Material(testMaterial);

		meshFilter = Tools.getOrAddComponent<MeshFilter>(gameObject);
		mesh = meshFilter.mesh;

		Vector3[] vertices = new Vector3[4];
		Vector2[] uvs = new Vector2[4];

		// Corners are bottom-left, top-left, bottom-right, top-right, so size 2 puts them at ±1.
		vertices[0] = new Vector3(-0.5f, -0.5f, 0) * size;
		vertices[1] = new Vector3(-0.5f, 0.5f, 0) * size;
		vertices[2] = new Vector3(0.5f, -0.5f, 0) * size;
		vertices[3] = new Vector3(0.5f, 0.5f, 0) * size;

		uvs[0] = Vector2.zero;
		// Top-left gets (1,0) and bottom-right gets (0,1), so the texture axes are swapped
		// relative to position.
		uvs[1] = Vector2.right;
		uvs[2] = Vector2.up;
		uvs[3] = Vector2.one;


		// The quad order 0,1,3,2 loops around the square, and the triangles 0,1,2 and 1,3,2 share
		// the 1-2 diagonal.
		int[] indices = alternative ? new int[] { 0, 1, 2, 1, 3, 2 } : new int[] { 0, 1, 3, 2 };
		
		mesh.vertices = vertices;
		mesh.uv = uvs;
		// alternative is read only here in Start, so changing it later does not rebuild the mesh.
		if (!alternative) {
			mesh.SetIndices(indices, MeshTopology.Quads, 0);
		} else {
			mesh.SetTriangles(indices, 0);
		}
	}
}
