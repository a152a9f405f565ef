/*
 * Rebuilds this object's mesh whenever text differs from the last string built. It clears the
 * vertex, uv and index lists, passes each character's font info to addCharacter, then uploads the
 * lists as quads.
 */
using UnityEngine;
using System.Collections.Generic;


public class TextMeshTest : MonoBehaviour
{
	public string text;
	string _text = string.Empty;
	MeshFilter meshFilter;
	public Font font;


	List<Vector3> vertices = new List<Vector3>();
	List<Vector2> uv = new List<Vector2>();
	List<int> indices = new List<int>();

	void Start()
	{
		meshFilter = GetComponent<MeshFilter>();
	}

	void Update()
	{
		// _text starts empty, so an empty text never triggers a rebuild, and any other value
		// rebuilds on the first frame.
		if (_text == text)return;
		
		if (font.dynamic) {
			// A dynamic font must add the characters to its texture before GetCharacterInfo can
			// report them.
			font.RequestCharactersInTexture(text);
		} 

		

		meshFilter.mesh.Clear();
		vertices.Clear();
		uv.Clear();
		indices.Clear();

		for (int i = 0; i < text.Length; i++) {
			addCharacter(text[i]);
		}

		meshFilter.mesh.vertices = vertices.ToArray();
		meshFilter.mesh.uv = uv.ToArray();
		meshFilter.mesh.SetIndices(indices.ToArray(), MeshTopology.Quads, 0);


		// Stored only after the upload, so the next frame skips the rebuild until text changes.
		_text = text;

	}

	void addCharacter(CharacterInfo cInfo)
	{

	}
	void addCharacter(char c)
	{
		CharacterInfo info;
		font.GetCharacterInfo(c, out info);
		addCharacter(info);
	}

}
