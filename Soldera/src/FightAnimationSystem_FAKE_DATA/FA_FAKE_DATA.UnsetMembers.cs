/*
 * Completes the sample fighter id, state and troop unit types: IsBuilding, IsTroop and LevelName
 * are derived from other members, and the rest are get-only auto-properties.
 */
using Fight;
using Shop;
using Troops;

namespace FightAnimationSystem_FAKE_DATA {
		/// <summary>
		/// The members of the sample fighters that the sample fight leaves at their defaults.
		/// </summary>
		public partial class FA_FighterId_FAKE_DATA {
				public bool IsBuilding { get { return FighterType == FighterType.BUILDING; } }
				public bool IsTroop { get { return !IsBuilding; } }
				public int LevelIndex { get; }
				/// <summary>
				/// Shows the zero-based index one-based: LevelIndex 0 gives "1" and 4 gives "5".
				/// </summary>
				public string LevelName { get { return (LevelIndex + 1).ToString(); } }
		}

		public partial class FA_FighterState_FAKE_DATA {
				public FightingAbilities Abilities { get; }
		}

		public partial class FA_TroopUnit_FAKE_DATA {
				public int SoldiersCount { get; }
				public int TroopLevelIndex { get; }
				public int TotalInfluencePoints { get; }
				public Transaction TotalProduction { get; }
				public Transaction TotalPrice { get; }
				/// <summary>
				/// If this stays null, PrepareFight gives the character a life of 0.
				/// </summary>
				public FightingAbilities TotalAbilities { get; }
				public FightingAbilities TroopAbilities { get; }
		}
}
