/// <summary>
/// State of a scene.
/// </summary>
public enum SceneState
{
	/// <summary>
	/// SceneStatePause is separate from SceneStateDeactive, so a paused scene stays loaded.
	/// </summary>
	SceneStateNone		= 0,
	SceneStateActive	= 1,
	SceneStateDeactive	= 2,
	SceneStatePause		= 3
}

/// <summary>
/// Type of a scene.
/// </summary>
public enum SceneType
{
	/// <summary>
	/// SceneTypeNone is the default, and INotificationAction uses these values as open
	/// destinations.
	/// </summary>
	SceneTypeNone		= 0,
	SceneTypeIntro		= 1,
	SceneTypeCommRoom	= 2,
	SceneTypeMap		= 3,
	SceneTypeTroops		= 4,
	SceneTypeHQ			= 5
}
