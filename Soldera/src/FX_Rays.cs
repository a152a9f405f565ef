/*
 * Builds a mesh of 75 triangles whose vertices all sit at the origin and puts the per-ray data in
 * two UV channels for the material's shader to place. Rendering uses a private copy of the
 * material at queue 4499. The radius is sent to the shader every frame.
 */
using UnityEngine;
using SOLDERA.Map.Utils;

public class FX_Rays : MonoBehaviour
{
	public Material raysMaterial;
	protected MeshRenderer meshRenderer;
	protected MeshFilter meshFilter;
	protected Mesh mesh;
	
	private int rays = 75;
	public float radius = 3;
	
	void Awake()
	{
		meshRenderer = Tools.getOrAddComponent<MeshRenderer>(gameObject);
		meshRenderer.material = new Material(raysMaterial);
		meshRenderer.material.renderQueue = 4499;

		meshFilter = Tools.getOrAddComponent<MeshFilter>(gameObject);
		mesh = meshFilter.mesh;

		
		Vector3[] localVertices = new Vector3[rays * 3];
		Vector2[] uv = new Vector2[rays * 3];
		Vector2[] uv2 = new Vector2[rays * 3];
		int[] indices = new int[rays * 3];
		
		for (int i = 0; i < rays; i++) {
			int offset0 = i * 3;
			int offset1 = i * 3 + 1;
			int offset2 = i * 3 + 2;
			
			// Positions carry no shape. uv separates the first vertex (0,0) from the other two
			// (0,1), and uv2 gives all three a shared random t, with a random w negated on the
			// second vertex.
			localVertices[offset0] = localVertices[offset1] = localVertices[offset2] = Vector3.zero;
			uv[offset0] = Vector2.zero;
			uv[offset1] = uv[offset2] = Vector2.up;
			
			float t = Random.Range(0.0f, 1.0f);
			float w = Random.Range(0.0f, 1.0f);
			uv2[offset0] = new Vector2(t, 0.0f);
			uv2[offset1] = new Vector2(t, -w);
			uv2[offset2] = new Vector2(t, w);
			
			// Indices run 0 to rays*3-1 in order, so each ray is its own triangle with no shared
			// vertices.
			indices[offset0] = offset0;
			indices[offset1] = offset1;
			indices[offset2] = offset2;
		}

		mesh.Clear();
		mesh.vertices = localVertices;
		mesh.uv = uv;
		mesh.uv2 = uv2;
		mesh.SetIndices(indices, MeshTopology.Triangles, 0);

	}

	public int GetRenderQueue()
	{
		if (meshRenderer != null) {
			return meshRenderer.material.renderQueue;
		}
		
		// Returned when meshRenderer is unset, as before Awake has run.
		return 3500;
	}
	
	public void SetRenderQueue(int queue)
	{
		if (meshRenderer != null) {
			meshRenderer.material.renderQueue = queue;
		}
	}

	void Update()
	{
		meshRenderer.material.SetFloat("_Radius", radius);
	}
}
