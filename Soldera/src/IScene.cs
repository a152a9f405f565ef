using UnityEngine;
using Com.NordeVo.Core.Event;

/// <summary>
/// IScene interface.
/// </summary>
public interface IScene : IEventData
{
/// <summary>
///Has the rendering of the scene really began ?
/// </summary>
    bool sceneIsReady { get; }

/// <summary>
/// Gets the type of the scene.
/// </summary>
/// <returns>The scene type.</returns>
    SceneType GetSceneType();


/// <summary>
/// Sets the type of the scene.
/// </summary>
/// <param name="type">Scene type.</param>
    void SetSceneType(SceneType type);

/// <summary>
/// Gets the state of the scene.
/// </summary>
/// <returns>The scene state.</returns>
    SceneState GetSceneState();

/// <summary>
/// Sets the state of the scene.
/// </summary>
/// <param name="state">Scene state.</param>
    void SetSceneState(SceneState state);


/// <summary>
/// Gets the previous state of the scene.
/// </summary>
/// <returns>The previous scene state.</returns>
    SceneState GetPreviousSceneState();

/// <summary>
/// Sets the previous state of the scene.
/// </summary>
/// <param name="state">Scene state.</param>
    void SetPreviousSceneState(SceneState state);

/// <summary>
/// Gets the scene camera.
/// </summary>
/// <returns>The scene camera.</returns>
    Camera GetSceneCamera();

/// <summary>
/// Takes the snapshot.
/// </summary>
/// <param name="target">Target.</param>
    void TakeSnapshot(RenderTexture target);

/// <summary>
/// Changes the state.
/// </summary>
/// <param name="state">State.</param>
    void ChangeState(SceneState state);

/// <summary>
/// Raises the change state event.
/// </summary>
/// <param name="state">State.</param>
    void OnChangeState(SceneState state);


/// <summary>
/// Act when the scene goes active
/// </summary>
    void OnActive();

/// <summary>
/// Act when the scene goes inactive
/// </summary>
    void OnDeactive();

/// <summary>
/// Act when the scene goes paused
/// </summary>
    void OnPause();
}
