using System;
using System.Runtime.CompilerServices;

namespace Com.NordeVo.LifeCycle
{
	/// <summary>
	/// Enum of the lifecycle locker types which defines origins of reasons to lock the game from going foreground
	/// or background.
	/// </summary>
	public enum LifeCycleLockerType {
		// Warning : do not rename this enum, its values are used to define Life Cycle Locker tokens.

		NONE,
		/// <summary>
		/// Member names form Life Cycle Locker tokens, so renaming a member changes the token.
		/// </summary>
		GEOLOCATION,
		IAP,
		LAUNCH_FLOW,
		GAME_INIT,
		/// <summary>
		/// Unlike the others, only one INTRO locker may exist at a time.
		/// </summary>
		INTRO// Unique locker from LifeCycleLocksProvider
    }
}
