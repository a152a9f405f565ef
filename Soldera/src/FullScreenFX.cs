/*
 * Base for full-screen effects drawn on a child plane named FxPlane under this camera. Each
 * concrete type registers its instance at Awake for lookup through GetFxManager. play shows camera
 * and plane, calls the subclass's _play, and schedules endAnimation after animationDuration, which
 * hides them, calls _endAnimation, then the optional callback. Update advances the shared
 * interpolator manager with Time.time, so overrides call base.Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class FullScreenFX : MonoBehaviour
{
	public delegate void FxCallback();

	private Camera _camera = null;
	public Camera camera {
		get {
			if (null == _camera) {
				_camera = GetComponent<Camera>();
			}
			return _camera;
		}
	}

	public Material fxMaterial;
	protected Transform fxPlane;
	protected FxCallback fxCallback;
	protected float animationDuration = 1f;

	private static Dictionary<Type, FullScreenFX > fxDictionary = new Dictionary<Type, FullScreenFX>();

	virtual protected void Awake ()
	{
		fxPlane = transform.Find ("FxPlane");
		fxPlane.GetComponent<Renderer>().sharedMaterial = fxMaterial;
		fxPlane.transform.localScale = new Vector3 (camera.aspect, 1f, 1f);
		// Dictionary.Add throws if a second instance of the same concrete type wakes while the
		// first is registered.
		fxDictionary.Add (this.GetType(), this);
	}

	virtual protected void Update ()
	{
		SOLDERA.Map.Sprite.AnimatedInterpolatorManager.update (Time.time);
	}

	public static T GetFxManager<T> () where T : FullScreenFX
	{
		if( fxDictionary.ContainsKey (typeof(T)) ) {
			return (T)fxDictionary [typeof(T)];
		}
		return null;
	}

	public void play (FxCallback callback = null)
	{
		fxCallback = callback;
		camera.enabled = true;
		fxPlane.gameObject.SetActive (true);
		_play ();
		// Dropping any pending end means replaying restarts the full duration.
		CancelInvoke ();
		Invoke ("endAnimation", animationDuration);
	}

	protected abstract void _play ();

	protected void endAnimation ()
	{
		camera.enabled = false;
		fxPlane.gameObject.SetActive (false);
		_endAnimation ();
		if (fxCallback != null) {
			fxCallback ();
		}
	}

	virtual public void OnDestroy ()
	{
		// Clears every registered effect, not only this one.
		fxDictionary.Clear ();
	}
	
	virtual protected void _endAnimation()
	{
	}
}
