/*
 * One zombie attack: its type and UTC timestamp, armies keyed by a 64-bit id, and the resources,
 * troops and influence lost. It also holds reports of defeated buildings and lost territories, and
 * Merge takes another attack.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Shop;
using Troops;
using TroopArmy = Troops.TroopArmy;

namespace ZombieAttacks
{
	public interface IZombieAttack : IDisposable
	{
		ZombieAttackType AttackType { get; }
		Int64 AttackDateTimestampUtc { get; }
		Dictionary<Int64,TroopArmy> Armies { get; }
		Transaction LostResources { get; }
		Int32 LostTroops{ get; }
		Int32 LostInfluenceOnTroops{ get; }
		IDefeatedBuildingsReport DefeatedBuildings { get; }
		ILostTerritoriesReport LostTerritories { get; }
		void Merge(IZombieAttack toMerge);
	}
}
