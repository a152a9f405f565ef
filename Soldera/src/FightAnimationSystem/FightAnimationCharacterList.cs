using System.Collections.Generic;
using Com.NordeVo.Core;
using Fight;
using Troops;
using UnityEngine;

namespace FightAnimationSystem
{
	/// <summary>
	/// One side of a fight replay: a character per troop type, stacked around the side's position,
	/// entering from the off-screen offset.
	/// </summary>
	public class FightAnimationCharacterList
	{
		private const float verticalSpace = 2.5f;

		private Vector3 position;
		private Vector3 outOfScreenOffset;

		private Dictionary<TroopType, FightAnimationCharacter> characters = new Dictionary<TroopType, FightAnimationCharacter>();
		private List<FightAnimationCharacter> fighters = new List<FightAnimationCharacter>();
		private Dictionary<FightAnimationCharacter, IFighterState> endStates = new Dictionary<FightAnimationCharacter, IFighterState>();
		private List<FightAnimationCharacter> deadCharacters = new List<FightAnimationCharacter>();

		public FightAnimationCharacterList(Vector3 position, Vector3 outOfScreenOffset)
		{
			this.position = position;
			this.outOfScreenOffset = outOfScreenOffset;
		}

		public bool HasStarted { get; private set; }

		/// <summary>
		/// The fighters of this side; placeholders added for unknown attackers are not counted.
		/// </summary>
		public int Count { get { return fighters.Count; } }

		public bool ContainsKey(TroopType troopType)
		{
			return characters.ContainsKey(troopType);
		}

		public FightAnimationCharacter this[TroopType troopType]
		{
			get { return characters[troopType]; }
		}

		/// <summary>
		/// Builds a character per unit: its sprites come from the troop level data (the boss's own
		/// for a boss unit), its life is the unit's total defense. The characters slide in one after
		/// the other, 0.1 s apart, from the given delay.
		/// </summary>
		public void PrepareFight(List<ITroopUnit> units, IZombieBossData zombieBoss, string hitSpritename, string deathSoundId, Color teamColor, float delay)
		{
			ITroopLogicProvider troops = Plugin.Instance.GetGameActor<ITroopLogicProvider>();
			for (int i = 0; i < units.Count; i++)
			{
				ITroopUnit unit = units[i];
				if (characters.ContainsKey(unit.TroopType))
				{
					continue;
				}
				FightAnimationCharacter character;
				if (unit.TroopType == TroopType.ZOMBIE_TYPE_BOSS && zombieBoss != null)
				{
					character = new FightAnimationCharacter(unit.TroopType.ToString(), zombieBoss.BossSpriteFullBodyAlive, zombieBoss.BossSpritePortrait,
						zombieBoss.Abilities.Defense, unit.SoldiersCount, zombieBoss.LevelIndex, zombieBoss.Abilities.Speed, deathSoundId, hitSpritename, teamColor);
				}
				else
				{
					ITroopLevelData data = troops.GetTroopLevelData(unit.TroopType, unit.TroopLevelIndex);
					FightingAbilities abilities = unit.TotalAbilities;
					character = new FightAnimationCharacter(unit.TroopType.ToString(),
						(data == null || data.Description.Asset == null) ? string.Empty : data.Description.Asset.Id,
						(data == null || data.Description.SecondaryAsset == null) ? string.Empty : data.Description.SecondaryAsset.Id,
						(abilities == null) ? 0 : abilities.Defense, unit.SoldiersCount, (data == null) ? 0 : data.LevelIndex,
						(data == null) ? 0 : data.Abilities.Speed, deathSoundId, hitSpritename, teamColor);
				}
				characters.Add(unit.TroopType, character);
				fighters.Add(character);
			}

			for (int i = 0; i < fighters.Count; i++)
			{
				FightAnimationCharacter character = fighters[i];
				character.finalMainPosition = position + Vector3.up * (((fighters.Count - 1) * 0.5f - i) * verticalSpace);
				character.StartOffset = outOfScreenOffset;
				character.main.Position = character.finalMainPosition + character.StartOffset;
				character.main.AddAnimation(new FA_AnimationGotoNice(character.main.Position, character.finalMainPosition, 0.5f, delay + i * 0.1f), false);
				character.main.FadeIn(0.25f, delay + i * 0.1f);
			}
			HasStarted = fighters.Count > 0;
		}

		/// <summary>
		/// A fighter of the start with no survivor at the end dies in this fight; Skip shows the end
		/// states at once.
		/// </summary>
		public void SetDeadCharacters(IEnumerator<IFighterState> start, IEnumerator<IFighterState> end)
		{
			Dictionary<TroopType, IFighterState> survivors = new Dictionary<TroopType, IFighterState>();
			while (end != null && end.MoveNext())
			{
				if (end.Current.FightersCount > 0)
				{
					survivors[end.Current.FighterId.TroopType] = end.Current;
				}
			}
			while (start != null && start.MoveNext())
			{
				TroopType troopType = start.Current.FighterId.TroopType;
				if (!characters.ContainsKey(troopType))
				{
					continue;
				}
				IFighterState endState;
				if (survivors.TryGetValue(troopType, out endState))
				{
					endStates[characters[troopType]] = endState;
				}
				else if (!deadCharacters.Contains(characters[troopType]))
				{
					deadCharacters.Add(characters[troopType]);
				}
			}
		}

		/// <summary>
		/// Adds the placeholder of an attacker that is not on this side's list, so its hits find it.
		/// </summary>
		public void NoXpConstraintAdd(TroopType troopType, FightAnimationCharacter character)
		{
			if (!characters.ContainsKey(troopType))
			{
				characters.Add(troopType, character);
			}
		}

		/// <summary>
		/// The survivors leave the screen the way they came.
		/// </summary>
		public void End()
		{
			for (int i = 0; i < fighters.Count; i++)
			{
				FightAnimationCharacter character = fighters[i];
				if (!deadCharacters.Contains(character))
				{
					character.main.AddAnimation(new FA_AnimationGoto(character.finalMainPosition, character.finalMainPosition + character.StartOffset, 0.25f, i * 0.1f), false);
				}
			}
		}

		/// <summary>
		/// Jumps to the end of the fight: every fighter takes at once what it has left to lose, then
		/// the survivors leave.
		/// </summary>
		public void Skip()
		{
			for (int i = 0; i < fighters.Count; i++)
			{
				FightAnimationCharacter character = fighters[i];
				character.main.Position = character.finalMainPosition;
				IFighterState endState;
				if (character.main.Life <= 0)
				{
					continue;
				}
				if (deadCharacters.Contains(character))
				{
					character.main.Hit(character.main.Life, 0, 0f, true);
					character.secondary.Hit(0, 0, 0f);
				}
				else if (endStates.TryGetValue(character, out endState))
				{
					int damage = Mathf.Max(0, character.main.Life - endState.Abilities.Defense);
					character.main.Hit(damage, endState.FightersCount, 0f, true);
				}
			}
			End();
		}

		/// <summary>
		/// Disposes every sprite, placeholders included, so the list can prepare another fight.
		/// </summary>
		public void Reset()
		{
			foreach (FightAnimationCharacter character in characters.Values)
			{
				character.main.Dispose();
				character.secondary.Dispose();
			}
			characters.Clear();
			fighters.Clear();
			endStates.Clear();
			deadCharacters.Clear();
			HasStarted = false;
		}
	}
}
