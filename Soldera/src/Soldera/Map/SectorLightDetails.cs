/*
 * Keeps the minimal data of one sector, filled from a sector DTO: its coordinate, the leading
 * faction and its prestige points. Instances come from SectorLightDetailsPool and return there.
 * When reset, an instance sends EVT_WILL_DISPOSE to its listeners, drops them, and clears the
 * coordinate and faction data.
 */
using Com.NordeVo.Core.Event;
using Faction;
using Soldera.Utils;
using SOLDERA.Map.Utils;
using Com.NordeVo.Calls.Dto;
using Sector_Dto = Com.NordeVo.Calls.Dto.Sector;

namespace SOLDERA.Map
{
    public static class SectorLightDetailsPool
    {
        private static ManagedPool<SectorLightDetails> sectorLightDetailsPool = new ManagedPool<SectorLightDetails>(-1);
        
        public static SectorLightDetails GetPooledSectorLightDetails()
        {
            return sectorLightDetailsPool.GetItem();
        }
        
        public static void ReleasePooledObject(SectorLightDetails i_details)
        {
            if (i_details == null)
            {
                return;
            }
            sectorLightDetailsPool.ResetItem(i_details);
        }
        
        public static int GetTotalCount()
        {
            return sectorLightDetailsPool.TotalCount;
        }
        
        public static int GetUsedCount()
        {
            return sectorLightDetailsPool.UsedCount;
        }
    }
    
    public class SectorLightDetails : EventDispatcher, IPoolable, ISectorLightDetails
    {
        private FactionData factionData;
        private SectorCoordQr coord;
        private int prestigePoints;

        public SectorLightDetails()
        {
        }

        /// <summary>
        /// Returns null for a null DTO. Otherwise the faction data and coordinate are reused when
        /// present: the faction data is replaced by what UpdateWithDto returns, and the coordinate
        /// keeps its object but gets the new sector id.
        /// </summary>
        public SectorLightDetails UpdateFromDto(Sector_Dto i_dto)
        {
            if (i_dto == null)
            {
                UnityEngine.Debug.LogError("Trying to init sector data from null dto");
                return null;
            }
            prestigePoints = i_dto.prestige_points;
            if (factionData == null)
            {
                factionData = FactionData.FromDto(i_dto.faction_data);
            }
            else
            {
                factionData = factionData.UpdateWithDto(i_dto.faction_data);
            }
            if (coord == null)
            {
                coord = new SectorCoordQr(i_dto.sector_id);
            }
            else
            {
                coord.id = i_dto.sector_id;
            }
            return this;
        }

        /// <summary>
        /// Returns -1 and logs an error when no coordinate has been set.
        /// </summary>
        public long SectorId
        {
            get
            {
                if (coord == null)
                {
                    UnityEngine.Debug.LogError("Error : trying to access a null sector coordinate");
                    return -1;
                }
                return coord.id;
            }
        }
        public FactionData FactionData { get { return factionData; } }
        public ISectorCoordQr SectorCoord
        {
            get { return coord; }
            // Values that are not SectorCoordQr, null included, are ignored. Only a missing
            // coordinate or a different id replaces the current object, so setting a coordinate
            // with id 7 over one with id 7 changes nothing.
            set { if (!(value is SectorCoordQr)) return; if (value != null) { if (coord == null) { coord = (SectorCoordQr)value; } else if (value.id != coord.id) { coord = (SectorCoordQr)value; } } }
        }
        /// <summary>
        /// When there is no faction data, the leader fields return null and -1.
        /// </summary>
        public bool HasLeader
        {
            get { return factionData != null; }
        }
        public int PrestigePoints { get { return prestigePoints; } }

        public string LeaderFactionTag
        {
            get
            {
                if (HasLeader == false)
                {
                    return null;
                }
                return factionData.FactionTag;
            }
        }

        public int LeaderFactionBlazonId
        {
            get
            {
                if (HasLeader == false)
                {
                    return -1;
                }
                return factionData.BlazonId;
            }
        }

        /// <summary>
        /// Listeners are told before the fields are cleared.
        /// </summary>
        public void Reset()
        {
            if (!_disposed)
            {
                DispatchEvent("EVT_WILL_DISPOSE");
                RemoveAllListeners();
            }
            coord = null;
            factionData = null;
        }

        public override void Dispose()
        {
            Reset();
            base.Dispose();
        }
    }
}
