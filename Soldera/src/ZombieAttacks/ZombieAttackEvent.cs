using Com.NordeVo.Core.Event;

namespace ZombieAttacks
{
	/// <summary>
	/// Zombie attacks event.
	/// </summary>
	public class ZombieAttackEvent
	{
		/// <summary>EVENT. On demande à appliquer le rapport d'attaque.</summary>
		public const string EVT_CTR_ZOMBIE_ATTACK_APPLY_REPORT = "EVT_CTR_ZOMBIE_ATTACK_APPLY_REPORT";
		/// <summary>EVENT. Fired when loading has been a success.</summary>
		public const string EVT_ZOMBIE_ATTACK_LOAD_SUCCESS = "EVT_ZOMBIE_ATTACK_LOAD_SUCCESS";
		/// <summary>EVENT. Fired when loading has been a failure.</summary>
		public const string EVT_ZOMBIE_ATTACK_LOAD_FAILURE = "EVT_ZOMBIE_ATTACK_LOAD_FAILURE";
		/// <summary>EVENT. Fired when zombie attack time is ok.</summary>
		public const string EVT_ZOMBIE_ATTACK_ATTACK_COUNTDOWN_READY = "EVT_ZOMBIE_ATTACK_ATTACK_COUNTDOWN_READY";
		/// <summary>EVENT. Fired when imminent attacks state changed.</summary>
		public const string EVT_ZOMBIE_ATTACK_IS_IN_IMMINENT_ATTACK_CHANGED = "EVT_ZOMBIE_ATTACK_IS_IN_IMMINENT_ATTACK_CHANGED";
		/// <summary>EVENT. Fired when an attack has to be reported to the player or not.</summary>
		public const string EVT_ZOMBIE_ATTACK_HAS_REPORT_TO_PROCESS_CHANGED = "EVT_ZOMBIE_ATTACK_HAS_REPORT_TO_PROCESS_CHANGED";
		/// <summary>EVENT. Fired when zombie attack launch.</summary>
		public const string EVT_ZOMBIE_WARNING_MODE_BEGAN = "EVT_ZOMBIE_WARNING_MODE_BEGAN";
		/// <summary>EVENT. Fired when zombie attack is ended.</summary>
		public const string EVT_ZOMBIE_WARNING_MODE_ENDED = "EVT_ZOMBIE_WARNING_MODE_ENDED";
		/// <summary>EVENT. Fired when current attacks report changes.</summary>
		public const string EVT_ZOMBIE_ATTACK_REPORT_CHANGED = "EVT_ZOMBIE_ATTACK_REPORT_CHANGED";
		/// <summary>EVENT. Fired when current attacks report changes.</summary>
		public const string EVT_ZOMBIE_ATTACK_HAS_NEXT_ATTACK_CHANGED = "EVT_ZOMBIE_ATTACK_HAS_NEXT_ATTACK_CHANGED";
		/// <summary>EVENT. Fired when an attack report has just been applied.</summary>
		public const string EVT_ZOMBIE_ATTACK_REPORT_WAS_APPLIED = "EVT_ZOMBIE_ATTACK_REPORT_WAS_APPLIED";
		/// <summary>EVENT. Fired when we have a new unseen attack report.</summary>
		public const string EVT_ZOMBIE_ATTACK_HAS_UNSEEN_APPLYIED_REPORT_CHANGED = "EVT_ZOMBIE_ATTACK_HAS_UNSEEN_APPLYIED_REPORT_CHANGED";

		/// <summary>CTR. Lancer l'appel serveur EVENTS_GET (si OK).</summary>
		public const string EVT_CTR_MAKE_ZNA_CALL = "EVT_CTR_MAKE_ZNA_CALL";
	}
}
