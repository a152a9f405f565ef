using UnityEngine;
using UI;

public class DynamicAtlas : MonoBehaviour {
	
	private RenderTexture atlas;
	private Camera camera;
	public GameObject sprite;
	private Material spriteMaterial;
	public GameObject checker;
	
	// Use this for initialization
	void Awake () 
	{
		// 2048x2048 render target with a 32-bit depth buffer.
		atlas = new RenderTexture(2048, 2048, 32);
		atlas.name = "Atlas";
		
		camera = GetComponent<Camera>();
		camera.targetTexture = atlas;
		camera.name = "Atlas camera";
		// A first render with default clear flags clears the atlas once before clearing is turned
		// off.
		camera.Render();
		
		// From now on every render paints over the earlier content, so sprites accumulate in the
		// atlas.
		camera.clearFlags = CameraClearFlags.Nothing;
		
		// Material of displayed sprite
		spriteMaterial = sprite.GetComponent<MeshRenderer>().material;
		
		// Just to check: shows the generated atlas on the checker
		checker.GetComponent<MeshRenderer>().material.mainTexture = atlas;
	}
	
	int x;
	int y;
	
	// Update is called once per frame
	void Update () 
	{
		// Tempo: move around and change color
		sprite.transform.position = new Vector3 (x - 3.5f, y - 3.5f, 0);
		// Steps through an 8x8 grid, one cell per frame, row after row, wrapping to the start.
		x = (x + 1) % 8;
		if (x == 0)
			y = (y + 1) % 8;
		// The sine is mapped from -1..1 to 0..1, cycling the color between red and green.
		spriteMaterial.color = Color.Lerp (Color.red, Color.green, Mathf.Sin (Time.time * 2) * 0.5f + 0.5f);
		camera.Render();
		
	}
}
