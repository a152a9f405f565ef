/// <summary>
/// Index of the map buttons.
/// </summary>
public enum MapButtonIndex
{
	/// <summary>
	/// The values are indices, so they must stay zero-based and contiguous.
	/// </summary>
	MapButtonQuests			= 0,
	MapButtonLeaderboards	= 1
}

/// <summary>
/// Origin of a selection on the map.
/// </summary>
public enum MapSelectionSource
{
	/// <summary>
	/// Records what started a map selection, so it can be handled differently depending on its
	/// source.
	/// </summary>
	NONE		= 0,
	TAP_MAP		= 1,
	ACTIVITIES	= 2,
	UI			= 3
}
