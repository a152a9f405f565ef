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
				public int LevelIndex { get; set; }
				public string LevelName { get { return (LevelIndex + 1).ToString(); } }
		}

		public partial class FA_FighterState_FAKE_DATA {
				public FightingAbilities Abilities { get; set; }
		}

		public partial class FA_TroopUnit_FAKE_DATA {
				public int SoldiersCount { get; set; }
				public int TroopLevelIndex { get; set; }
				public int TotalInfluencePoints { get; set; }
				public Transaction TotalProduction { get; set; }
				public Transaction TotalPrice { get; set; }
				public FightingAbilities TotalAbilities { get; set; }
				public FightingAbilities TroopAbilities { get; set; }
		}
}
