/*
 * ITroopUnit with a settable TroopType, held by the troopType field of FA_FighterState_FAKE_DATA.
 */
using Troops;

namespace FightAnimationSystem_FAKE_DATA {
		public partial class FA_TroopUnit_FAKE_DATA : ITroopUnit {
				public TroopType TroopType { get; set; }
		}
}
