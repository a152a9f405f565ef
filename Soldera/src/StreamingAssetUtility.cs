/*
 * Loads PNG and JPG textures from the platform's streaming-assets folder through Unity's WWW,
 * either inside a coroutine or by blocking, and can keep them in a static cache keyed by path.
 * Each cached texture carries a tag, and a tag-to-paths map lets groups be unloaded together.
 * While an asynchronous load is in flight, its path maps to a list of waiting callbacks, so later
 * requests for the same path join that load instead of starting another. Unloading destroys the
 * texture and keeps the three maps consistent. Paths and tags have backslashes turned into slashes
 * before use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLDERA.Map.Utils;

public class StreamingAssetUtility : UnityEngine.MonoBehaviour {

	public delegate void LoadTextureCallback(Texture2D texture);

	private struct TextureInfo
	{
		public string path;
		public string tag;
		public Texture2D texture;
		
		public TextureInfo(string path, string tag, Texture2D texture)
		{
			this.path = path;
			this.tag = tag;
			this.texture = texture;
		}
	}
	
	private static Dictionary<string, TextureInfo> textureCache = new Dictionary<string, TextureInfo>();
	private static Dictionary<string, List<string>> tags = new Dictionary<string, List<string>>();
	private static Dictionary<string, List<LoadTextureCallback>> requested = new Dictionary<string, List<LoadTextureCallback>>();
	
	public const string DefaultTag = "DefaultTag";

	const string pathSuffix = "Preload/";

	private static string dataPath;
	
	public static string DataPath
	{
		get
		{
			if(dataPath != null)
				return dataPath;
			
			// Setup datapath based on current Platform
			if(Application.platform == RuntimePlatform.IPhonePlayer) 
			{
				dataPath = Application.dataPath + "/Raw/";
			}
			else if(Application.platform == RuntimePlatform.Android) 
			{
				dataPath = "jar:file://" + Application.dataPath + "!/assets/";
			}
			else 
			{
				dataPath = Application.dataPath + "/StreamingAssets/";
			}
			
			if(!dataPath.Contains("file://"))
				dataPath = "file://"+dataPath;
			return dataPath;
		}
	}
	
	public string[] PreloadedTextures;
	
	/// <summary>
	/// Builds a new list on each read; Tags below likewise lists one entry per cached texture, so a
	/// tag shared by several textures appears several times.
	/// </summary>
	public List<Texture2D> Textures
	{
		get
		{
			List<Texture2D> textures = new List<Texture2D>();
			
			Loop.forEach(textureCache, (KeyValuePair<string, TextureInfo> pair) =>
			{
				textures.Add(pair.Value.texture);
			});
			
			return textures;
		}
	}
	
	public List<string> Tags
	{
		get
		{
			List<string> tags = new List<string>();
			
			Loop.forEach(textureCache, (KeyValuePair<string, TextureInfo> pair) =>
			{
				tags.Add(pair.Value.tag);
			});
			
			return tags;
		}
	}
	
	public static bool isTexture(string texturePath)
	{
		return texturePath.ToLower().EndsWith(".png") || texturePath.ToLower().EndsWith(".jpg");
	}
	
	private static StreamingAssetUtility _instance = null;
	
	/// <summary>
	/// The first instance wins; later ones destroy only this component, not its GameObject.
	/// Clearing requested drops any callbacks still waiting from earlier loads.
	/// </summary>
	private void Awake()
	{
		if(_instance != null)
		{
			GameObject.Destroy(this);
			return;
		}
		
		_instance = this;
		requested.Clear();
	}
	
	// load the texture asynchronously
	public static void LoadTextureAsync(string path, bool addToTextureCache, LoadTextureCallback callback, string tag = DefaultTag)
	{
		if(callback == null) 
		{
			Debug.LogError("LoadTextureAsync requires a callback");
			return;
		}

        // if its in the cache, return the cached version
        if (textureCache.ContainsKey(path))
        {
            callback(textureCache[path].texture);
        }
        else
        {
		    // The coroutine runs on the plugin instance's MonoBehaviour, not on this component.
		    Com.NordeVo.Core.Plugin.Instance.StartCoroutine(LoadTextureCoroutine(path, addToTextureCache, callback, tag));
        }
	}
	
	// Coroutine version of the above function.
	public static IEnumerator LoadTextureCoroutine(string path, bool addToTextureCache, LoadTextureCallback callback, string tag = DefaultTag)
	{
        // abort if our string is null
        if (string.IsNullOrEmpty(path))
            yield break;

        path = path.Replace("\\", "/");
		tag = tag.Replace("\\", "/");
		
		Texture2D wwwTexture;
		
		// if its in the cache, return the cached version
		if(textureCache.ContainsKey(path))
		{
			wwwTexture = textureCache[path].texture;

			if(callback != null)
				callback(wwwTexture);
		}
		// if its not being requested, set the requested that this file is being requested
		// then create new WWW and add it to the requests
		else if(!requested.ContainsKey(path))
		{
			// The first request for a path creates the waiting list and does the download; its own
			// callback is stored there like the others.
			requested.Add(path, new List<LoadTextureCallback>());
			
			if(callback != null)
				requested[path].Add(callback);
			
			WWW www = new WWW(DataPath + path);
			
			while(!www.isDone)
				yield return null;
			
			// On a WWW error a null texture is delivered to every waiting callback and nothing is
			// cached.
			wwwTexture = string.IsNullOrEmpty(www.error) ? prepareTexture(path, www) : null;
			
			if(addToTextureCache && wwwTexture != null)
			{
				addTextureToCache(path, tag, wwwTexture);
			}
		}
		// this texture is being requested by someone else
		// so just store the callback and wait for the request to complete
		// this prevents us from hitting the same location more than once
		else 
		{
			// A later request for the same path only queues its callback and ends; the first
			// request's coroutine calls it.
			if(callback != null) {
				requested[path].Add(callback);
			}
			
			yield break;
		}
		
		// Every queued callback gets the same texture, then the entry is removed. The entry is
		// missing after a cache hit above or if an unload cleared it meanwhile; then only a
		// warning is logged and queued callbacks are not called.
		if(requested.ContainsKey(path))
		{
			Loop.forEach(requested[path], (x) =>
			{
				if(x != null)
					x(wwwTexture);
			});
			
			requested.Remove(path);
		}
		else
		{
			Debug.LogWarning("Warning: callback request was empty for: "+path);
		}
	}

    /// <summary>
    /// Looks up the cache only: no path normalisation and no loading, null on a miss.
    /// </summary>
    public static Texture2D LoadCachedTexture(string path)
    {
        if (textureCache.ContainsKey(path))
        {
            return textureCache[path].texture;
        }

        return null;
    }

	/// <summary>
	/// Blocks the caller until the WWW request reports done, then returns the texture, or null on
	/// error with nothing cached.
	/// </summary>
	public static Texture2D LoadTexture(string path, bool addToTextureCache, string tag = DefaultTag)
	{
        // abort if our string is null
        if (string.IsNullOrEmpty(path))
            return null;

        path = path.Replace("\\", "/");
		tag = tag.Replace("\\", "/");
		
		// if its in the cache, return the cached version
		if(textureCache.ContainsKey(path))
		{
			return textureCache[path].texture;
		}
		
		WWW www = new WWW(DataPath + path);
		
		while(!www.isDone);
		
		// if success, return the texture
		if(string.IsNullOrEmpty(www.error))
		{
			Texture2D wwwTexture = prepareTexture(path, www);
			
			if(addToTextureCache)
			{
				addTextureToCache(path, tag, wwwTexture);
			}
			
			return wwwTexture;
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// The first entry for a path is kept, so its tag stays the one given at first caching.
	/// </summary>
	private static void addTextureToCache(string path, string tag, Texture2D cachedTexture)
	{
		if (textureCache.ContainsKey(path))
			return;
		
		textureCache.Add(path, new TextureInfo(path, tag, cachedTexture));
		
		if(!tags.ContainsKey(tag))
			tags.Add(tag, new List<string>());
		
		tags[tag].Add(path);
	}
	
	/// <summary>
	/// Removes the path from its tag list, drops the tag once empty, destroys the texture and
	/// forgets any pending request; an uncached path does nothing.
	/// </summary>
	public static void UnloadTexture(string path)
	{
        if (string.IsNullOrEmpty(path))
            return;

        path = path.Replace("\\", "/");
		
		if(textureCache.ContainsKey(path))
		{
			string tag = textureCache[path].tag;
			tags[tag].Remove(path);
			
			if(tags[tag].Count == 0)
				tags.Remove(tag);
			
			GameObject.Destroy(textureCache[path].texture);
			textureCache.Remove(path);
			requested.Remove(path);
		}
	}
	
	public static void UnloadTagsContaining(string tagSubstring)
	{
        if (string.IsNullOrEmpty(tagSubstring))
            return;

        tagSubstring = tagSubstring.Replace("\\", "/");
		
		Debug.Log("Unloading textures with tag containing: "+tagSubstring);
		
		List<string> texturesToRemove = new List<string>();
		
		Loop.forEach(tags, (KeyValuePair<string, List<string>> pair) =>
		{
			// Matches on a slash-delimited segment: "europe" matches tag "maps/europe/hd" but not
			// "europe" or "maps/europe2/hd".
			if(pair.Key.Contains("/" + tagSubstring + "/")) {
				for(int i = 0; i < pair.Value.Count; ++i)
				{
					texturesToRemove.Add(pair.Value[i]);
				}
			}
		});
		
		// Paths are collected first and unloaded afterwards because UnloadTexture edits the tags
		// map being walked.
		for(int i = 0; i < texturesToRemove.Count; ++i)
		{
			UnloadTexture(texturesToRemove[i]);
		}
	}
	
	public static void UnloadTaggedTextures(string tag)
	{
        if (string.IsNullOrEmpty(tag))
            return;

        tag = tag.Replace("\\", "/");
		
		// Copied out because UnloadTexture removes entries from this same list.
		List<string> textures = new List<string>();
		
		if(tags.ContainsKey(tag))
		{
			for(int i = 0; i < tags[tag].Count; ++i)
			{
				textures.Add(tags[tag][i]);
			}
		}
		
		for(int i = 0; i < textures.Count; ++i)
		{
			UnloadTexture(textures[i]);
		}
		
		tags.Remove(tag);
	}
	
	/// <summary>
	/// Queued callbacks of loads still in flight are dropped with requested, so those coroutines
	/// end in the warning branch.
	/// </summary>
	public static void UnloadAllTextures()
	{
		Loop.forEach(textureCache, (KeyValuePair<string, TextureInfo> pair) =>
		{
			if(pair.Value.texture != null) GameObject.Destroy(pair.Value.texture);
		});
		
		textureCache.Clear();
		tags.Clear();
		requested.Clear();
	}
	
	/// <summary>
	/// Converts a WWW texture into a Texture2D
	/// </summary>
	/// <param name='textureName'>
	/// Texture name.
	/// </param>
	/// <param name='textureSource'>
	/// WWW Source.
	/// </param>
    private static Texture2D prepareTexture(string textureName, WWW textureSource)
    {
        // With a master texture limit of 0 the non-readable WWW texture is used as is; otherwise
        // its pixels are copied into a new RGBA32 texture with mipmaps and the WWW texture is
        // destroyed. Both branches name the texture after its path.
        if (Com.NordeVo.Core.Plugin.MasterTextureLimit == 0)
        {
            Texture2D internalTexture = textureSource.textureNonReadable;
            textureSource.Dispose();
            textureSource = null;
            internalTexture.name = textureName;

            return internalTexture;
        }
        else
        {
            Texture2D internalTexture = textureSource.texture;
            Texture2D cachedTexture = new Texture2D(internalTexture.width, internalTexture.height, TextureFormat.RGBA32, true);
            cachedTexture.SetPixels(internalTexture.GetPixels(0, 0, internalTexture.width, internalTexture.height));
            cachedTexture.Apply();
            cachedTexture.name = textureName;

            GameObject.Destroy(internalTexture);
            textureSource.Dispose();
            return cachedTexture;
        }
	}
	
	#region Preloading

	public static string PreloadPath
	{
		get
		{
			return CleanDataPath + pathSuffix;
		}
	}
	
	private static string _cleanDataPath = null;
	public static string CleanDataPath
	{
		get
		{
			if(_cleanDataPath == null)
				_cleanDataPath = DataPath;
			
			return _cleanDataPath;
		}
	}
	
	public static List<string> GetPreloadTextures()
	{
		return GetAllTexturesIn(PreloadPath);
	}

	/// <summary>
	/// Ignores dirPath and returns a fixed list of six paths relative to DataPath, each under
	/// "Preload/".
	/// </summary>
	public static List<string> GetAllTexturesIn(string dirPath)
	{
		return new List<string> ()
		{
			"Preload/Atlas/AtlasBlazon.png",
	       	"Preload/Atlas/AtlasCharacter.png",
	        "Preload/Atlas/AtlasTerritory.png",
	        "Preload/Atlas/AtlasUI.png",
	        "Preload/Atlas/AtlasVehicle.png",
			"Preload/CommRoom/char_host_03.png"	
		};
		
	}

	private static string getPreloadRelativeFilePath(string filePath)
	{
		// Drops PreloadPath minus "Preload/", that is the data path, so DataPath +
		// "Preload/Atlas/AtlasUI.png" becomes "Preload/Atlas/AtlasUI.png".
		filePath = filePath.Substring(PreloadPath.Length - pathSuffix.Length);
		return filePath;
	}
	
	#endregion
}
