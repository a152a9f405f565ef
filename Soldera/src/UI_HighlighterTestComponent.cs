/*
 * Builds a flat 3x3-cell highlight mesh at Awake: a width by height center surrounded by a
 * padding-wide border, on a 4x4 vertex grid. One array of four UV values serves both axes, so each
 * border band maps to a fixed slice of the texture while the center stretches.
 */
using SOLDERA.Map.Utils;
using UnityEngine;

public class UI_HighlighterTestComponent : MonoBehaviour
{
	public Mesh generatedMesh;
	public Material testMaterial;

	void Awake()
	{
		MeshFilter linkedMeshFilter = gameObject.getOrAddComponent<MeshFilter>();
		MeshRenderer linkedMeshRenderer = gameObject.getOrAddComponent<MeshRenderer>();
		linkedMeshRenderer.material = testMaterial;

		// The mesh is built only when none is assigned; the result goes into the filter's mesh,
		// not into generatedMesh.
		if (generatedMesh == null)
		{
			// Testing :
			createMesh(linkedMeshFilter.mesh, 4f, 1f, 0.25f, new float[] { 0, .425f, .572f, 1f });
		}
	}

	/// <summary>
	/// Grid index of column x, row y; for example, (2, 1) gives 6.
	/// </summary>
	int xy(int x, int y)
	{
		return x + y * 4;
	}

	void createMesh(Mesh mesh, float width, float height, float padding, float[] uvsArray)
	{
		mesh.Clear();
		float halfWidth = width * .5f;
		float halfHeight = height * .5f;

		// The 16 vertices form the 4x4 grid; the 54 indices cover 9 cells of two triangles each.
		Vector3[] meshVertices = new Vector3[16];
		Vector2[] uvs = new Vector2[16];
		int[] meshTriangles = new int[54];

		// Column x values are -halfWidth-padding, -halfWidth, halfWidth and halfWidth+padding;
		// with the test width 4 and padding 0.25 they are -2.25, -2, 2 and 2.25.
		meshVertices[xy(0, 0)] = new Vector3(-halfWidth - padding, -halfHeight - padding, 0f);
		meshVertices[xy(0, 1)] = new Vector3(-halfWidth - padding, -halfHeight, 0f);
		meshVertices[xy(0, 2)] = new Vector3(-halfWidth - padding, halfHeight, 0f);
		meshVertices[xy(0, 3)] = new Vector3(-halfWidth - padding, halfHeight + padding, 0f);

		meshVertices[xy(1, 0)] = new Vector3(-halfWidth, -halfHeight - padding, 0f);
		meshVertices[xy(1, 1)] = new Vector3(-halfWidth, -halfHeight, 0f);
		meshVertices[xy(1, 2)] = new Vector3(-halfWidth, halfHeight, 0f);
		meshVertices[xy(1, 3)] = new Vector3(-halfWidth, halfHeight + padding, 0f);

		meshVertices[xy(2, 0)] = new Vector3(halfWidth, -halfHeight - padding, 0f);
		meshVertices[xy(2, 1)] = new Vector3(halfWidth, -halfHeight, 0f);
		meshVertices[xy(2, 2)] = new Vector3(halfWidth, halfHeight, 0f);
		meshVertices[xy(2, 3)] = new Vector3(halfWidth, halfHeight + padding, 0f);

		meshVertices[xy(3, 0)] = new Vector3(halfWidth + padding, -halfHeight - padding, 0f);
		meshVertices[xy(3, 1)] = new Vector3(halfWidth + padding, -halfHeight, 0f);
		meshVertices[xy(3, 2)] = new Vector3(halfWidth + padding, halfHeight, 0f);
		meshVertices[xy(3, 3)] = new Vector3(halfWidth + padding, halfHeight + padding, 0f);

		// Create uvs
		for (int u = 0; u < 4; u++)
		{
			for (int v = 0; v < 4; v++)
			{
				// With the test array, vertex (1, 2) gets UV (0.425, 0.572).
				uvs[xy(u, v)] = new Vector2(uvsArray[u], uvsArray[v]);
			}
		}

		// Triangle stuff
		int index = 0;
		for (int tv = 0; tv < 3; tv++)
		{
			int rowIndex = tv * 4;
			for (int tu = 0; tu < 3; tu++)
			{
				// For cell index i, +1 is the next column and +4 the next row, so the cell splits
				// into triangles (i, i+4, i+1) and (i+1, i+4, i+5).
				int innerIndex = rowIndex + tu;

				meshTriangles[index] = innerIndex + 0;
				meshTriangles[index + 1] = innerIndex + 4;
				meshTriangles[index + 2] = innerIndex + 1;

				meshTriangles[index + 3] = innerIndex + 1;
				meshTriangles[index + 4] = innerIndex + 4;
				meshTriangles[index + 5] = innerIndex + 5;

				index += 6;
			}
		}

		// Update the mesh
		mesh.vertices = meshVertices;
		mesh.uv = uvs;
		// Vertices are assigned before triangles so that the indices refer to existing vertices.
		mesh.SetTriangles(meshTriangles, 0);
	}
}
