/*
 * Measures how long StreamingAssetUtility takes to load one texture and shows the texture on a
 * renderer. From then on, once a second, it rebuilds a list of all loaded textures and of those at
 * least 512 pixels on a side. OnGUI shows the timing with a Reload button, lists both sets of
 * textures, and unloads a candidate when its button is pressed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Streaming asset utility test.
/// </summary>
public class StreamingAssetUtilityTest : MonoBehaviour
{
    #region Editor Exposed Vars
    /// <summary>
    /// The asset path.
    /// </summary>
    public string assetPath = "CommRoom/char_host_03.png";
    /// <summary>
    /// The test renderer.
    /// </summary>
    public MeshRenderer testRenderer;
    #endregion
    #region Private
    private double elapsedTime;
    private Rect groupRect = new Rect(10,10,200,400);
    private Rect groupRect2 = new Rect(220,10,400,400);
    private Rect groupRect3 = new Rect(430,10,400,400);
    /// <summary>
    /// The textures.
    /// </summary>
    private Texture[] textures;
    private Vector2 scroll;
    private List<Texture> unloadCandidates = new List<Texture> ();
    #endregion

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start(){
        Stopwatch timer =  Stopwatch.StartNew();
        long initTime = timer.ElapsedTicks;

        Texture2D texture = StreamingAssetUtility.LoadTexture(assetPath, true, "DefaultTag");

        long finishTime = timer.ElapsedTicks;
        // Converts ticks to milliseconds: e.g. 30,000 ticks at a Frequency of 10,000,000 gives 3
        // ms.
        elapsedTime = 1000.0 * (finishTime - initTime) / Stopwatch.Frequency;
        Debug.Log ("elapsedTime: " + elapsedTime);

        testRenderer.material.mainTexture = texture;
        // First refresh runs one second after start, then every second.
        InvokeRepeating ("refresh",1,1);
    }

    /// <summary>
    /// Refresh this instance.
    /// </summary>
    void refresh(){
        // destroy cached unused assets
        GC.Collect();
        // Runs after GC.Collect so assets no longer referenced after the collection can be
        // unloaded too.
        Resources.UnloadUnusedAssets();
        // find resources textures
        textures = Resources.FindObjectsOfTypeAll<Texture>();
        // find candidates of at least 512
        unloadCandidates.Clear();
        for (int i = 0; i < textures.Length; i++) {
            // Greater than 511 means at least 512 on either side, so 512x256 qualifies.
            if(textures[i].width > 511 || textures[i].height > 511){
                unloadCandidates.Add (textures[i]);
            }
        }
    }

    /// <summary>
    /// Raises the GUI event.
    /// </summary>
    void OnGUI(){
        // GUI for load testing
        GUILayout.BeginArea(groupRect);
        GUILayout.Label ("Asset: " + assetPath);
        GUILayout.Label ("Time to load: " + elapsedTime);
        GUILayout.Space (10);
        if(GUILayout.Button ("Reload")){
            // Reload reruns Start, which retimes the load and calls InvokeRepeating again.
            Start ();
        }
        GUILayout.EndArea();

        // The lists stay hidden until the first refresh has run.
        if(textures == null)
            return;

        // GUI for resource textures list
        GUI.Box(groupRect2, string.Empty);
        GUI.Box(groupRect2, string.Empty);
        GUILayout.BeginArea(groupRect2);
        // Both scroll views read and write the same scroll vector.
        scroll = GUILayout.BeginScrollView(scroll);
        GUILayout.Label ("Resources textures ("+textures.Length+")");
        for (int i = 0; i < textures.Length; i++) {
            GUILayout.Label(textures[i].name + " ("+textures[i].width+"x"+textures[i].height+")");
        }
        GUILayout.EndScrollView();
        GUILayout.EndArea();

        if(unloadCandidates == null)
            return;

        // GUI for candidate textures list
        GUI.Box(groupRect3, string.Empty);
        GUI.Box(groupRect3, string.Empty);
        GUILayout.BeginArea(groupRect3);
        scroll = GUILayout.BeginScrollView(scroll);
        GUILayout.Label ("Candidate textures ("+unloadCandidates.Count+")");
        for (int i = 0; i < unloadCandidates.Count; i++) {
            if(GUILayout.Button(unloadCandidates[i].name + " ("+unloadCandidates[i].width+"x"+unloadCandidates[i].height+")")){
                // Unloads the asset at once; the candidate list is rebuilt only by the next
                // refresh.
                Resources.UnloadAsset(unloadCandidates[i]);
            }
        }
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }
}
