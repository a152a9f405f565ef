using System;
using System.Collections.Generic;

/// <summary>
/// Texture name to texture path, as given to StreamingAssetUtility.LoadTextureAsync. Filled in the
/// inspector; a missing name throws from the indexer.
/// </summary>
[Serializable]
public class InspectorTextureDictionary : Dictionary<string, string>
{
}
