/*
 * Base scene component that tracks a scene type, the current and previous states, and a ready flag
 * raised once. ChangeState defers the requested state while the core Plugin is not ready, keeping
 * only the latest request, and _onPluginReady applies it later. Otherwise it ignores a repeat of
 * the current state, records the previous state, and calls OnChangeState followed by the hooks for
 * the new state. Subclasses override those hooks and GetSceneCamera; TakeSnapshot renders that
 * camera into a texture.
 */
using UnityEngine;
using Com.NordeVo.Core;
using Users;

public class Scene : CorePluginScriptDispatcher, IScene
{
	public new class Event
	{
		public const string SCENE_IS_READY = "SCENE_IS_READY";
	}

	private SceneType          type;
	private SceneState         state;
	private SceneState         previousState;
	/// <summary>
	/// Latest state requested while the plugin was not ready. SceneStateNone means nothing is
	/// pending.
	/// </summary>
	private SceneState         delayState;

	private bool _sceneIsReady = false;
	public bool	sceneIsReady {
		get { return _sceneIsReady; }
	}
	
	/// <summary>
	/// Dispatches SCENE_IS_READY at most once; later calls return early.
	/// </summary>
	protected void SetAsReady() {
		if(sceneIsReady)
			return;

		_sceneIsReady = true;
		DispatchEvent (Event.SCENE_IS_READY);
	}

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();
	}

	public void Initialize()
	{
		this.ChangeState(SceneState.SceneStateDeactive);
	}

	protected override void _onPluginReady() {
		base._onPluginReady();

		// The pending state is reset before it is applied, so it cannot be replayed on a later
		// call.
		SceneState toSetState = delayState;
		delayState = SceneState.SceneStateNone;
		if(toSetState != SceneState.SceneStateNone) {
			ChangeState(toSetState);
		}
	}

	//==================================================================================
	// DELEGATE
	//==================================================================================
	public SceneType GetSceneType()
	{
		return this.type;
	}
	
	public void SetSceneType(SceneType type)
	{
		this.type = type;
	}

	public SceneState GetSceneState()
	{
		return this.state;
	}
	
	public void SetSceneState(SceneState state)
	{
		// Shifts the current state into previousState, so even direct callers keep the history one
		// step deep.
		this.previousState = this.state;
		this.state = state;
	}

	public SceneState GetPreviousSceneState()
	{
		return this.previousState;
	}

	public void SetPreviousSceneState(SceneState state)
	{
		this.previousState = state;
	}

	public virtual Camera GetSceneCamera()
	{
		return null;
	}

	public virtual void TakeSnapshot(RenderTexture target)
	{
		Camera camera = this.GetSceneCamera();

		if(camera == null)
		{
			return;
		}
		
		// The camera renders once into the target texture, then its target is reset to null so it
		// renders to the screen again.
		camera.targetTexture = target;
		camera.Render();
		camera.targetTexture = null;
	}

	public void ChangeState(SceneState state)
	{
		if (!Com.NordeVo.Core.Plugin.Instance.IsReady) {
			delayState = state;
			return;
		}

		// Ne pas prendre en compte les changements du même état
		if (state == this.GetSceneState())
		{
			return;
		}
		
		this.SetSceneState(state);
		this.OnChangeState(state);

		if (state == SceneState.SceneStateActive)
		{
			this.OnActive();
		}
		else if (state == SceneState.SceneStateDeactive)
		{
			// Deactivation runs the pause hook first, then the deactivation hook.
			this.OnPause();
			this.OnDeactive();
		}
		else if (state == SceneState.SceneStatePause)
		{
			this.OnPause();
		}
	}
	
	public virtual void OnChangeState(SceneState state)
	{
		
	}
	
	public virtual void OnActive()
	{
	
	}
	
	public virtual void OnDeactive()
	{
	
	}
	
	public virtual void OnPause()
	{
	
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
