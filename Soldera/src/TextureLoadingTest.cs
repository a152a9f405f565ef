/*
 * Collects .png paths from a tiles folder under persistentDataPath at start and waits one second.
 * A coroutine then loads them one at a time through WWW, keeps the textures and logs the elapsed
 * time, while a loading object spins.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class TextureLoadingTest : MonoBehaviour
{
	List<string> files = new List<string>();
	List<Texture2D> textures = new List<Texture2D>();
	public Transform loadingScreenObject;
	string path;
	float startTime;

	void Start()
	{
		path = Application.persistentDataPath + "/tiles";
		
		// Directory.GetFiles throws if the tiles folder does not exist.
		string[] objs = Directory.GetFiles(path);
		foreach (string s in objs) {
			// The comparison is case-sensitive, so files ending in .PNG are skipped.
			if (Path.GetExtension(s) == ".png") {
				files.Add(s);
			}
		}

		Debug.Log("Ready to load " + files.Count + " textures");
		Invoke("loadTexturesDelayed", 1);
	}

	void loadTexturesDelayed()
	{
		Debug.Log("Start loading...");
		StartCoroutine("loadTextures");
	}

	IEnumerator loadTextures()
	{
		// Waits one frame so the timer starts on a fresh frame.
		yield return null;
		startTime = Time.time;
		for (int i = 0; i < files.Count; i++) {
			WWW loader = new WWW("file:///" + files[i]);
			// Each load finishes before the next starts, so the files load strictly in sequence.
			yield return loader;
			textures.Add(loader.textureNonReadable);
			// One extra frame passes between loads, and these frames count toward the logged time.
			yield return null;
		}		


		Debug.Log("End loading...");
		Debug.Log("Elapsed time: " + (Time.time - startTime));
	}

	void Update()
	{
		// Turns 10 degrees per second about the up axis, independent of frame rate.
		loadingScreenObject.Rotate(Vector3.up, Time.deltaTime * 10);

	}
}
