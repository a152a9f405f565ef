/*
 * Location states, numbered from 0 in order; NONE is the default.
 */
namespace SOLDERA.Map.Location
{
	public enum LocationState
	{
		NONE,
		IS_INITIALIZING,
		IS_LOCATING_AUTO,
		IS_LOCATING_MANUAL,
		IS_DISABLED_NATIVE,
		IS_FAILING,
	}
}
