/*
 * Builds one zombie attack summary from a server DTO and lets several summaries be summed into
 * one. InitFromDto replays each fight to total the player's lost troops and influence, records the
 * surviving player units per territory, and gathers defeated buildings and lost territories into
 * report objects; lost resources come from the DTO transaction. Merge keeps the latest attack date
 * and adds resources, reports, armies and counters from another attack. Dispose releases the two
 * report objects, which hold TerritoryRange data.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLDERA.Map;
using Shop;
using Fight;
using Com.NordeVo.Calls.Dto;
using Troops;
using TroopArmy = Troops.TroopArmy;
using TroopUnit = Troops.TroopUnit;

namespace ZombieAttacks
{
    public class ZombieAttack : IZombieAttack
    {
        /// <summary>
        /// Turns fight-result entries into units so that their influence points can be read.
        /// </summary>
        private ITroopLogicProvider troopLogicProvider;

        private ZombieAttackType attackType;
        private long attackDateTimestampUtc;
        private Transaction lostResources;
        private DefeatedBuildingsReport defeatedBuildings;
        private LostTerritoriesReport lostTerritories;

        private int lostTroops;

        private int lostInfluenceOnTroops;

        /// <summary>
        /// Surviving player army per territory id; addArmies merges entries that share a territory.
        /// </summary>
        private Dictionary<long, TroopArmy> armies = new Dictionary<long, TroopArmy>();

        public ZombieAttack(ITroopLogicProvider i_troopLogicProvider)
        {
            troopLogicProvider = i_troopLogicProvider;
        }

        public void InitFromDto(Com.NordeVo.Calls.Dto.ZombieAttack dto, ZombieAttackType i_attackType)
        {
            // With a null DTO every field keeps its default: zero counters, null reports and
            // resources, and an empty armies map.
            if (dto == null) return;

            attackType = i_attackType;

            attackDateTimestampUtc = dto.attack_date;

            Transaction lostRes = Transaction.FromDto(dto.lost_resources);
            // A missing transaction becomes Transaction.ZERO, so lostResources is non-null after
            // any init with a DTO.
            if (lostRes == null) lostRes = Transaction.ZERO;
            addLostResources(lostRes);

            int lostInfluenceOnBuilding = 0;
            int lostTroopsOnBuilding = 0;

            Dictionary<long, int> defBuildingsIdsAndInfluence = new Dictionary<long, int>();

            if (dto.zombie_attacks != null)
            {
                for (int i = 0; i < dto.zombie_attacks.Count; i++)
                {
                    // Reset per fight so each building's own influence loss can be stored in the
                    // defeated-building map.
                    lostTroopsOnBuilding = 0;
                    lostInfluenceOnBuilding = 0;

                    FightLogic fightLogic = new FightLogic(Fight.FightResult.FromDto(dto.zombie_attacks[i]));

                    if (fightLogic != null)
                    {
                        var lossesEnumerator = fightLogic.MeLosses;
                        // Sums the player's losses in this fight: influence from each converted
                        // unit and the raw fighter count.
                        while (lossesEnumerator.MoveNext())
                        {
                            lostInfluenceOnBuilding += lossesEnumerator.Current.ToUnit(troopLogicProvider).TotalInfluencePoints;
                            lostTroopsOnBuilding += lossesEnumerator.Current.FightersCount;
                        }

                        List<TroopUnit> meEndUnits = new List<TroopUnit>();
                        var endEnumerator = fightLogic.MeEnd;
                        while (endEnumerator.MoveNext())
                        {
                            meEndUnits.Add((TroopUnit)endEnumerator.Current.ToUnit(troopLogicProvider));
                        }

                        // Only the first fight on a territory keeps its surviving army; a second
                        // one is logged and its units dropped, yet its losses are still added to
                        // the totals below.
                        if (!armies.ContainsKey(fightLogic.TerritoryId))
                        {
                            armies.Add(fightLogic.TerritoryId, new TroopArmy(meEndUnits));
                        }
                        else
                        {
                            Debug.LogError("ZombieAttack/FromDto : trying to add two fights on the same territory in the same ZombieAttack at date : " + attackDateTimestampUtc);
                        }
                       

                        // Only fights the opponent won become defeated buildings, keyed by
                        // territory with that fight's lost influence. Example: two fights losing
                        // 30 and 20 influence where only the second is lost give {t2: 20}, while
                        // lostInfluenceOnTroops grows by 50.
                        if (fightLogic.OpponentWins) //Da Zombie won
                        {
                            if (!defBuildingsIdsAndInfluence.ContainsKey(fightLogic.TerritoryId))
                            {
                                defBuildingsIdsAndInfluence.Add(fightLogic.TerritoryId, lostInfluenceOnBuilding);
                            }
                            else
                            {
                                Debug.LogError("ZombieAttack/FromDto : trying to add twice a defeated building on the same ZombieAttack at date : " + attackDateTimestampUtc);
                            }
                        }

                        lostInfluenceOnTroops += lostInfluenceOnBuilding;
                        lostTroops += lostTroopsOnBuilding;
                    }
                }
            }

            // Passes the running lostTroops total across all fights.
            addDefeatedBuildings(new DefeatedBuildingsReport(defBuildingsIdsAndInfluence, lostTroops));

            lostInfluenceOnBuilding = 0;

            Dictionary<long, int> destroyedTerritoriesIdsAndInfluence = new Dictionary<long, int>();

            if (dto.lost_territories != null)
            {
                // Lost territories come straight from the DTO; a repeated territory id keeps its
                // first influence value and logs an error.
                for (int i = 0; i < dto.lost_territories.Count; i++)
				{
                    long cId = dto.lost_territories[i].territory_id;
                    if (!destroyedTerritoriesIdsAndInfluence.ContainsKey(cId))
                    {
                        destroyedTerritoriesIdsAndInfluence.Add(cId, dto.lost_territories[i].influence_points);
                    }
                    else
                    {
                        Debug.LogError("ZombieAttack/FromDto : trying to add twice a lost territory on the same ZombieAttack at date : " + attackDateTimestampUtc);
                    }
				}
            }

            addLostTerritories(new LostTerritoriesReport(destroyedTerritoriesIdsAndInfluence));
        }

        public void Merge(IZombieAttack i_toMerge)
        {
            if (i_toMerge == null) return;

            // The merged attack carries the timestamp of its most recent part.
            if (i_toMerge.AttackDateTimestampUtc > attackDateTimestampUtc)
            {
                attackDateTimestampUtc = i_toMerge.AttackDateTimestampUtc;
            }

            // Each helper skips null input; when this attack has no value yet it adopts the
            // incoming object itself, so later merges into this attack also change that object.
            addLostResources(i_toMerge.LostResources);
            addDefeatedBuildings(i_toMerge.DefeatedBuildings);
            addLostTerritories(i_toMerge.LostTerritories);
            addArmies(i_toMerge.Armies);

            // Counters are added directly, apart from the troop count already merged inside the
            // defeated-buildings report.
            lostTroops += i_toMerge.LostTroops;
            lostInfluenceOnTroops += i_toMerge.LostInfluenceOnTroops;
        }

        private void addArmies(Dictionary<long, TroopArmy> i_toAdd)
        {
            foreach (KeyValuePair<long, TroopArmy> kvp in i_toAdd)
            {
                long territoryId = kvp.Key;
                TroopArmy army = kvp.Value;

                if (armies.ContainsKey(territoryId))
                {
                    // The value returned by TroopArmy.Merge replaces the stored army for that
                    // territory.
                    armies[territoryId] = armies[territoryId].Merge(army);
                }
                else
                {
                    // A copy, so a later merge on this territory does not change the army of the
                    // attack merged in.
                    armies.Add(territoryId, new TroopArmy().Merge(army));
                }
            }
        }

        private void addLostResources(Transaction i_toAdd)
        {
            // The first transaction is kept as given; later ones are combined with Add and the
            // result replaces the field.
            if (i_toAdd == null) return;

            if (lostResources == null)
            {
                lostResources = i_toAdd;
                return;
            }

            lostResources = lostResources.Add(i_toAdd);
        }

        private void addDefeatedBuildings(IDefeatedBuildingsReport i_toAdd)
        {
            if (i_toAdd == null) return;

            if (defeatedBuildings == null)
            {
                // The as-cast gives null for any other IDefeatedBuildingsReport type, which leaves
                // the field null so the next non-null add is adopted instead.
                defeatedBuildings = i_toAdd as DefeatedBuildingsReport;
                return;
            }

            defeatedBuildings.Merge(i_toAdd);
        }

        private void addLostTerritories(ILostTerritoriesReport i_toAdd)
        {
            if (i_toAdd == null) return;

            if (lostTerritories == null)
            {
                // As with defeated buildings, a report of another ILostTerritoriesReport type is
                // cast to null and the field stays empty.
                lostTerritories = i_toAdd as LostTerritoriesReport;
                return;
            }

            lostTerritories.Merge(i_toAdd);
        }

        public ZombieAttackType AttackType { get { return attackType; } }

        public long AttackDateTimestampUtc { get { return attackDateTimestampUtc; } }

        public Dictionary<long, TroopArmy> Armies { get { return armies; } }

        public Transaction LostResources { get { return lostResources; } }
        public IDefeatedBuildingsReport DefeatedBuildings { get { return defeatedBuildings; } }
        public ILostTerritoriesReport LostTerritories { get { return lostTerritories; } }
        public int LostTroops { get { return lostTroops; } }

        public int LostInfluenceOnTroops { get { return lostInfluenceOnTroops; } }

        public void Dispose()
        {
            // Only the two report objects are released; armies, lostResources and the counters
            // stay readable afterwards.
            if (defeatedBuildings != null)
            {
                defeatedBuildings.Dispose();
                defeatedBuildings = null;
            }

            if (lostTerritories != null)
            {
                lostTerritories.Dispose();
                lostTerritories = null;
            }
        }
    }
}
