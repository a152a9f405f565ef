/*
 * Drives the main menu loading bar. Awake finds the "ProgressBar" child's slider, its "Progress"
 * label and the slider's "Foreground" sprite, then clears the label and slider. OnGameInitProgress
 * copies the init ratio into the slider and, once the localizer is ready, writes a localized
 * percentage into the label. Each frame Update checks whether the foreground sprite's shader is
 * supported. The first time it is not, the bar is destroyed and the shader failure is reported one
 * frame later. On destroy, textures tagged "MainMenu" are unloaded before the base teardown runs.
 */
using UnityEngine;
using System.Collections;
using SOLDERA.Utils;
using System;
using SOLDERA.Map.Utils;
using SOLDERA.Sound;
using SOLDERA;
using Com.NordeVo.Core;


public class MainMenuManager : CorePluginScript, IGameInitProgressAware
{
	private Com.NordeVo.Localization.ILocalizer __localizer;
	/// <summary>
	/// Looked up lazily and cached. A null result is not cached, so the lookup is retried on every
	/// access until the actor exists.
	/// </summary>
	private Com.NordeVo.Localization.ILocalizer _localizer {
		get {
			if (__localizer != null) {
				return __localizer;
			}
			return __localizer = Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer> ();
		}
	}

	private UILabel progressLabel;
	private UISlider progressBar;
	private UISprite progressBarForeground;

	bool shaderError = false;

    public override void Awake()
    {
		base.Awake ();
		progressLabel = gameObject.transform.FindChild ("ProgressBar").FindChild ("Progress").GetComponent<UILabel>();
		progressLabel.text = string.Empty;
		progressBar = gameObject.transform.FindChild ("ProgressBar").GetComponent<UISlider>();
		progressBar.value = 0;
		progressBarForeground = progressBar.transform.Find ("Foreground").GetComponent<UISprite> ();
    }
	
	public void OnGameInitStart()
    {
	}
	
	public void OnGameInitProgress(double progressionRatio)
	{
		// Example: a ratio of 0.37 shows "37" in the label, while the slider receives 0.37
		// unchanged.
		int progress = Convert.ToInt32(progressionRatio * 100f);
		progressBar.value = (float) progressionRatio;
		// Before the localizer is ready only the slider moves and the label keeps its last text,
		// which Awake set to empty.
		if (_localizer != null && _localizer.IsReady) {
			progressLabel.text = _localizer.GetLocalizedText("LABEL_LOADING", new string[]{progress.ToString()}, "LOADING {0}") + "%";
		}
	}

	void Update()
	{
		// shaderError makes the detection fire once. Without it, every frame would try to destroy
		// the bar and start another coroutine.
		if (!progressBarForeground.material.shader.isSupported && !shaderError)
		{
			Debug.Log("## SHADER LOAD FAIL DETECTED");
			shaderError = true;
			Destroy(progressBar.gameObject);
			StartCoroutine(handleShaderError());
		}
	}

	IEnumerator handleShaderError()
	{
		// Waits one frame so the deferred Destroy of the bar completes before the exception
		// handler runs.
		yield return null;
		Debug.Log("## HANDLING SHADER ERROR");
		SolderaExceptions.HandleException(SolderaExceptions.SHADER_FAIL);
	}

	public void OnGameInitEnd()
    {
	}
	public override void OnDestroy ()
	{
		StreamingAssetUtility.UnloadTaggedTextures ("MainMenu");
		base.OnDestroy ();
	}
}
