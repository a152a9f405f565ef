/*
 * Builds territory states for each phase of a territory, from loading and scouting through
 * hostile-zone combat to an owned or cleaned zone. The none, not-playable and scoutable properties
 * hand out shared instances from TerritoryState.GetTerritoryState. Every Get method asks it for a
 * type that is never shared, so each call returns a new state, which it fills with the given
 * vehicle, enemy, army, rewards and difficulty. Overloads taking a previous state copy its enemy,
 * difficulty and other values forward so a territory can step from one state to the next.
 */
using Com.NordeVo.Calls.Dto;
using Fight;
using SOLDERA.Timer;
using Troops;
using Shop;
using TroopArmy = Troops.TroopArmy;
using TroopUnit = Troops.TroopUnit;

namespace SOLDERA.Map
{
    public class TerritoryStatesFactory
    {
        public TerritoryStatesFactory()
        {
        }

        public TerritoryState StateNone
        {
            get
            {
                // The shared NONE instance, the same object on every call.
                return TerritoryState.GetTerritoryState(TerritoryStateType.NONE, false);
            }
        }

        public TerritoryState GetStateLoading(TerritoryStateType nextStateType, MutableVehicleComing vehicleComing)
        {
            TerritoryState state = _getPooledTerritory(TerritoryStateType.LOADING);
            state.NextStateType = nextStateType;
            // Setting the vehicle also subscribes the state to that vehicle's acceleration-price
            // changes.
            state.MutableVehicleComing = vehicleComing;

            return state;
        }

        public TerritoryState StateNotPlayable
        {
            get
            {
                return TerritoryState.GetTerritoryState(TerritoryStateType.NOT_PLAYABLE, false);
            }
        }

        public TerritoryState StateScoutable
        {
            get
            {
                return TerritoryState.GetTerritoryState(TerritoryStateType.SCOUTABLE, false);
            }
        }

        public TerritoryState StateScoutableLost
        {
            get
            {
                // The shared lost instance, whose IsLost is set to true on each retrieval.
                return TerritoryState.GetTerritoryState(TerritoryStateType.SCOUTABLE, true);
            }
        }

        public TerritoryState GetStateScoutVehicleComing(MutableVehicleComing scoutVehicle, bool i_wasALostZone)
        {
            TerritoryState state = _getPooledTerritory(TerritoryStateType.SCOUT_VEHICLE_COMING);
            state.MutableVehicleComing = scoutVehicle;
            state.WasALostZone = i_wasALostZone;
            return state;
        }

        public TerritoryState GetStateScouted(MutableVehicleComing scoutVehicle, TerritoryState nextState, Transaction rewards, int difficulty, int rewardInfluencePoints)
        {
            TerritoryState state = _getPooledTerritory(TerritoryStateType.SCOUTED);
            state.MutableVehicleComing = scoutVehicle;
            // Linking nextState makes this state's NextStateType, and its Enemy while it has no
            // own enemy, resolve from nextState.
            state.NextState = nextState;
            state.Rewards = rewards;
            state.Difficulty = difficulty;
            state.RewardsInfluencePoints = rewardInfluencePoints;

            return state;
        }

        public TerritoryState GetStateBuildingOwned(BuildingOwned buildingOwned, TroopArmy army, int baseInfluencePoints)
        {
            TerritoryState state = _getPooledTerritory(TerritoryStateType.BUILDING_OWNED);
            state.BuildingOwned = buildingOwned;
            // A null army becomes an empty army, so the owned state always has an army object and
            // TotalAbilities ignores any enemy army; the assignment dispatches the army-changed
            // event on the new state.
            state.Army = (null == army) ? new TroopArmy(new TroopUnit[0]) : army;
            state.BaseInfluencePoints = baseInfluencePoints;
            return state;
        }

        public TerritoryState GetStateHostileZone(Troops.Enemy enemy, int difficulty)
        {
            TerritoryState state = _getPooledTerritory(TerritoryStateType.HOSTILE_ZONE);
            state.Enemy = enemy;
            state.Difficulty = difficulty;

            return state;
        }

        public TerritoryState GetStateHostileZoneTroopsComing(TerritoryState previousState, MutableVehicleComing transportVehicle)
        {
            // Carries over the previous state's Enemy, which may come from its NextState, and its
            // difficulty.
            return GetStateHostileZoneTroopsComing(previousState.Enemy, transportVehicle, previousState.Difficulty);
        }

        public TerritoryState GetStateHostileZoneTroopsComing(IEnemy enemy, MutableVehicleComing transportVehicle, int difficulty)
        {
            TerritoryState state = _getPooledTerritory(TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING);
            state.MutableVehicleComing = transportVehicle;
            state.Enemy = enemy;
            state.Difficulty = difficulty;

            return state;
        }

        public TerritoryState GetStateHostileZoneTroopsArrived(TerritoryState previousState)
        {
            // previousState.Army goes through the property, so for a troops-coming state this is
            // its _army field, not the vehicle's army; the new arrived state then answers Army
            // from the vehicle once one is set.
            return GetStateHostileZoneTroopsArrived(previousState.MutableVehicleComing, previousState.Army, previousState.Enemy, previousState.Difficulty);
        }

        public TerritoryState GetStateHostileZoneTroopsArrived(MutableVehicleComing vehicle, ITroopArmy army, IEnemy enemy, int difficulty)
        {
            TerritoryState state = _getPooledTerritory(TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED);
            state.MutableVehicleComing = vehicle;
            state.Army = army;
            state.Enemy = enemy;
            state.Difficulty = difficulty;

            return state;
        }

        public TerritoryState GetStateHostileZoneAttackResults(TerritoryState previousState, FightLogic fight, Transaction rewards, int rewardInfluencePoints)
        {
            return GetStateHostileZoneAttackResults(previousState.Enemy, fight, rewards, rewardInfluencePoints, previousState.Difficulty);
        }

        public TerritoryState GetStateHostileZoneAttackResults(IEnemy enemy, FightLogic fight, Transaction rewards, int rewardInfluencePoints, int difficulty)
        {
            TerritoryState state = _getPooledTerritory(TerritoryStateType.HOSTILE_ZONE_ATTACK_RESULTS);
            state.Difficulty = difficulty;
            state.Enemy = enemy;

            state.FightingResults = fight;
            state.Rewards = rewards;
            state.RewardsInfluencePoints = rewardInfluencePoints;

            return state;
        }

        public TerritoryState GetStateCleanZone(TerritoryState previousState)
        {
            // The previous state's reward influence points become the clean zone's base: a reward
            // of 20 yields a clean zone with BaseInfluencePoints 20.
            return GetStateCleanZone(previousState.RewardsInfluencePoints);
        }

        public TerritoryState GetStateCleanZone(int baseInfluencePoints)
        {
            TerritoryState state = _getPooledTerritory(TerritoryStateType.CLEAN_ZONE);
            // On a new state the setter returns early because the field is already null; no price
            // is set, so Price falls back to the first building level.
            state.BuildingOwned = null;
            state.BaseInfluencePoints = baseInfluencePoints;
            return state;
        }

        private TerritoryState _getPooledTerritory(TerritoryStateType stateType = TerritoryStateType.LOADING)
        {
            // Every caller here passes a type; NONE, NOT_PLAYABLE and SCOUTABLE return shared
            // instances and any other type a new one.
            return TerritoryState.GetTerritoryState(stateType);
        }
    }
}
