/*
 * Gesture phases with explicit values. Stationary is 5, after Ended.
 */
namespace SOLDERA.Utility {
	public enum GesturePhase {
	    None = 0,
	    Began = 1,
	    Canceled = 2,
	    Moved = 3,
	    Ended = 4,
		Stationary = 5
	}
}
