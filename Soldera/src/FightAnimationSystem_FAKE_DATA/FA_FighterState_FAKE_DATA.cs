/*
 * Mutable IFighterState whose values are set by hand to build fight data.
 */
using Fight;
using Troops;

namespace FightAnimationSystem_FAKE_DATA {
		public partial class FA_FighterState_FAKE_DATA : IFighterState {
				public IFighterId FighterId { get; set; }
				public int FightersCount { get; set; }
				public int ActualRemainingDefense { get; set; }

				public FA_TroopUnit_FAKE_DATA troopType;
				/// <summary>
				/// Ignores the provider argument and returns the troopType field, which is null if
				/// it was never assigned.
				/// </summary>
				public ITroopUnit ToUnit(ITroopLogicProvider troopLogicProvider = null) {
						return this.troopType;
				}
		}
}
