using System;
using SOLDERA.Timer;

namespace Activities
{
	/// <summary>
	/// This enum represent the different type of GAME activity in the game.
	/// IT IS A allowed values GRID and all referred.
	/// </summary>
	public enum ActivityType {
		/// <summary>
		/// The integer values are stored and compared elsewhere, so existing numbers must not be
		/// changed or reused.
		/// </summary>
		NONE 				= 0,
		SCOUT_MOOVING		= 1,
		SCOUT_READY			= 2,
		TROOPS_MOOVING		= 3,
		TROOPS_READY		= 4,
		BUILDING_UPGRADING 	= 5,
		ZOMBIES_ATTACKED 	= 6,
		BOSS_LOCATED 		= 7,
		NEST_LOCATED 		= 8
	}

	/// <summary>
	/// This interface represent the headline of a Game Activity.
	/// </summary>
	public interface IActivity : IDisposable
	{ 
		/// <summary>
		/// Lets callers branch on the kind of activity without testing the concrete type.
		/// </summary>
		ActivityType ActivityType {
			get;
		}

		string ActivityTitle {
			get;
		}
		
		string ActivityDescription {
			get;
		}

		string ActivityIconName {
			get;
		}

		/// <summary>
		/// The countdown belongs to the activity, so disposing the activity may affect it.
		/// </summary>
		SOLDERA.Timer.Countdown ActivityCountdown {
			get;
		}

		/// <summary>
		/// RemoveActivity looks activities up by this key, so it must be unique across all
		/// activities held at once.
		/// </summary>
		string UniqueId {
			get;
		}

		/// <summary>
		/// Invokes the current Activity action
		/// </summary>
		void Action ();
	}
}
