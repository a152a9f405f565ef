/*
 * Zoom update timing; AtUpdate is 0 and the default.
 */
namespace SOLDERA.Map
{
	public enum ZoomLevelUpdateMode
	{
		AtUpdate,
		AtPinchEnd
	}
}
