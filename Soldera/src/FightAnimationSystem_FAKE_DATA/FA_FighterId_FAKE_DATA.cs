/*
 * Hand-settable IFighterId whose read-only TroopType just returns the writable troopType property.
 */
using Fight;
using Troops;

namespace FightAnimationSystem_FAKE_DATA {
		public partial class FA_FighterId_FAKE_DATA : IFighterId {
				public FighterType FighterType { get; set; }
				public TroopType troopType { get; set; }
				public TroopType TroopType { get { return this.troopType; } }
		}
}
