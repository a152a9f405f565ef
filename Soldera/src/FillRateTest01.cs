/*
 * Fills a mesh with spriteCount randomly placed quads that span the main camera's orthographic
 * view and renders it once through a separate camera into that camera's texture. The texture is
 * shown on a quad scaled to the view. A one-finger drag slides the display quad. Lifting the
 * finger recentres the quad and rebuilds and re-renders with new random positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class FillRateTest01 : MonoBehaviour
{
	public Material spriteMaterial;
	public FillRateTest01_Camera fillRateCamera;
	public int spriteCount = 1;
	public float spriteSize = 1;
	public GameObject displayQuad;

	private List<Vector3> vertices = new List<Vector3>();
	private List<Vector2> uvs = new List<Vector2>();
	private List<int> indices = new List<int>();


	MeshFilter meshFilter;
	MeshRenderer meshRenderer;

	float half;
	float w;
	float h;

	bool drag;
	Vector3 startDrag;
	Vector3 currentDrag;

	void Awake()
	{
		meshFilter = gameObject.AddComponent<MeshFilter>();
		meshRenderer = gameObject.AddComponent<MeshRenderer>();
		meshRenderer.material = spriteMaterial;
		
		half = spriteSize * 0.5f;
		// These are the half-extents of the view in world units. Size 5 and aspect 1.6 give w=8
		// and h=5, so the quad is scaled to 16x10.
		w = Camera.main.orthographicSize * Camera.main.aspect;
		h = Camera.main.orthographicSize;
		displayQuad.transform.localScale = new Vector3(w, h, 0) * 2;
	}

	void Start()
	{
		// Start runs after the scene's Awake calls, so the camera's rt already exists here.
		displayQuad.GetComponent<Renderer>().material.mainTexture = fillRateCamera.rt;
		refresh();
	}
	void refresh()
	{
		vertices.Clear();
		uvs.Clear();
		indices.Clear();
		
		for (int i = 0; i < spriteCount; i++) {
			Vector3 pos = new Vector3(Random.Range(-w, w), Random.Range(-h, h), 0);
			vertices.Add(pos + new Vector3(-half, -half, 0));
			vertices.Add(pos + new Vector3(-half, half, 0));
			vertices.Add(pos + new Vector3(half, -half, 0));
			vertices.Add(pos + new Vector3(half, half, 0));
			
			uvs.Add((Vector2)new Vector3(0, 0));
			uvs.Add((Vector2)new Vector3(0, 1));
			uvs.Add((Vector2)new Vector3(1, 0));
			uvs.Add((Vector2)new Vector3(1, 1));
			
			// The order 0,1,3,2 visits bottom-left, top-left, top-right, bottom-right, a loop
			// around the square as Quads topology needs.
			indices.Add(i * 4 + 0);
			indices.Add(i * 4 + 1);
			indices.Add(i * 4 + 3);
			indices.Add(i * 4 + 2);
		}
		
		meshFilter.mesh.Clear();
		meshFilter.mesh.vertices = vertices.ToArray();
		meshFilter.mesh.uv = uvs.ToArray();
		meshFilter.mesh.SetIndices(indices.ToArray(), MeshTopology.Quads, 0);
		// Recomputed so the newly scattered quads are not culled against old bounds.
		meshFilter.mesh.RecalculateBounds();
		// The fill-rate camera is kept disabled, so this explicit Render is the only time its
		// texture is redrawn.
		fillRateCamera.GetComponent<Camera>().Render();
		fillRateCamera.GetComponent<Camera>().depthTextureMode = DepthTextureMode.None;
	}

	void Update()
	{
		processInput();
	}



	private void processInput()
	{
		// The first frame of a single touch only records the start point and returns, and later
		// frames move the quad.
		if (Input.touchCount == 1 && !drag) {
			startDrag = SOLDERA.Map.Utils.ScreenBounds.touch2World(Input.touches[0].position);
			// The world z moves into y and z is zeroed. currentDrag gets the same mapping, so the
			// h*2 shift cancels in currentDrag - startDrag.
			startDrag.y = h * 2 + startDrag.z;
			startDrag.z = 0;
			drag = true;
			return;
		}
		
		// When the finger lifts, the quad returns to the origin and a fresh random layout is
		// rendered.
		if (Input.touchCount == 0 && drag) {
			displayQuad.transform.position = Vector3.zero;
			refresh();
			drag = false;
		}
		
		if (drag) {
			currentDrag = SOLDERA.Map.Utils.ScreenBounds.touch2World(Input.touches[0].position);
			currentDrag.y = h * 2 + currentDrag.z;
			currentDrag.z = 0;
			
			displayQuad.transform.position = currentDrag - startDrag;
		}
	}



	void OnDrawGizmos()
	{
		// Gizmos appear only while a drag is active, when both points are current.
		if (!drag) return;
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(startDrag, Vector3.one * 0.5f);
		Gizmos.DrawWireCube(currentDrag, Vector3.one * 0.5f);
		Gizmos.color = Color.white;
		Gizmos.DrawLine(startDrag, currentDrag);
	}
}
