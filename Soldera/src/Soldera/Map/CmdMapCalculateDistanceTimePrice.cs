/*
 * Handles a MapDistanceEvent by finding the hex distance from the player's last known tile to a
 * territory. It turns that distance into a duration in seconds and a troop-currency cost, using
 * linear converters built from the conversion data. The duration is then adjusted for fog of war,
 * faction sector leadership and a shop pass. Converters are built at construction if the data is
 * ready, otherwise on EVT_READY_FOR_GAME_INIT, and rebuilt on every EVT_CHANGE. The scout price
 * converter also depends on the RV vehicle level and is rebuilt when that level changes.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using SOLDERA.Map.Utils;
using System.Collections.Generic;
using Faction;
using Shop;
using SOLDERA.Tutorial;
using HQ;
using System.Collections;
using Conversion;

namespace SOLDERA.Map
{
    /// <summary>
    /// Calcule la distance, le temps d’attaque voulu, le nombre de troupes nécessaires, le temps d’exploration et le coût d’un territoire.
    /// </summary>
    public class CmdMapCalculateDistanceTimePrice : BasicController
    {
        private LinearConverter _scoutDistanceToDurationConverter;
        /// <summary>
        /// Maps distance to scout troop cost for the RV level held in _rvLevelBase. When no
        /// level-specific table could be built, it points at _defaultConverter.
        /// </summary>
        private LinearConverter _scoutDistanceToAmountConverter;
        private LinearConverter _sendTroopsDistanceToDurationConverter;
        /// <summary>
        /// Fallback with two keys, 0→0 and 10→10. Any converter whose data gives fewer than two
        /// key/value pairs is replaced by this one.
        /// </summary>
        private LinearConverter _defaultConverter;

        private LocationManager _geolocProvider = null;
        private IConversionDataProvider _conversionDataProvider = null;
        private IMapLogicProvider mapLogicProvider;
        private ISectorProvider _sectorProvider;
        private IFactionsProvider _factionsProvider;
        private IShopManager _shopManager;
        private IHQManager _mHQ;
        /// <summary>
        /// RV level the price converter was built for. -1 means none, which forces a rebuild on the
        /// next _buildConverterScoutTcIfNeeded call.
        /// </summary>
        private int _rvLevelBase = -1;

        public CmdMapCalculateDistanceTimePrice(LocationManager geolocProvider, IConversionDataProvider conversionDataProvider, IMapLogicProvider mapLogicProvider,
            ISectorProvider i_sectorProvider, IFactionsProvider i_factionsProvider, IShopManager shopManager, IDateProvider dateProvider,
            SOLDERA.Tutorial.ITutorialProvider tutoProvider, IHQManager mHQ)
        {
            _geolocProvider = geolocProvider;
            _sectorProvider = i_sectorProvider;
            _factionsProvider = i_factionsProvider;
            _shopManager = shopManager;
            _mHQ = mHQ;

            _conversionDataProvider = conversionDataProvider;
            // Conversion data can change at runtime, so every change rebuilds all converters from
            // scratch.
            _conversionDataProvider.AddEventListener("EVT_CHANGE", _buildConverters);

            // HandleEvent reads the converters, so they must be built now or as soon as the
            // provider reports it is ready.
            if (_conversionDataProvider.IsReady)
            {
                _buildConverters();
            }
            else
            {
                _conversionDataProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _buildConverters);
            }

            this.mapLogicProvider = mapLogicProvider;
        }

        public override void HandleEvent(string eventType, IEventData data)
        {
            if (data == null)
            {
                return;
            }

            if (!(data is MapDistanceEvent))
            {
                return;
            }

            MapDistanceEvent mapEvt = (MapDistanceEvent)data;
            ITerritory territory = mapEvt.Territory;

            if (territory == null)
            {
                return;
            }

            // Without a last known position nothing is computed and the event is left unchanged.
            TileCoordQr playerCoord = _geolocProvider.LastKnownPosition != null ? new TileCoordQr(_geolocProvider.LastKnownPosition as ITileCoordQr) : null;
            if (playerCoord == null)
            {
                return;
            }
            TileCoordQr centralTerritoryQr = new TileCoordQr(territory.TerritoryCoord);

            // Both coordinates are rounded to whole tiles before the wrap test and the distance,
            // so both are measured between tile centres.
            playerCoord.round();
            centralTerritoryQr.round();

            // The q axis wraps every 262144 tiles. If the gap is more than half that span, the
            // territory is shifted one full span so the nearer copy is measured. Example: player q
            // 10 and territory q 262100 give diff 262090, which exceeds 131072. Territory q
            // becomes -44 and the measured difference is -54.
            int diffQ = centralTerritoryQr.q - playerCoord.q;
            if (diffQ < -131072)
                centralTerritoryQr.q += 262144;
            else if (diffQ > 131072)
                centralTerritoryQr.q -= 262144;

            mapEvt.Distance = MapCoordConvert.qrDistance(playerCoord, centralTerritoryQr);

            // Adding 0.5 before the int cast rounds to the nearest second, so 12.6 becomes 13.
            // States other than SCOUTABLE and HOSTILE_ZONE keep this scout duration.
            mapEvt.DurationInSeconds = (int)(_scoutDistanceToDurationConverter.getValue(mapEvt.Distance) + 0.5f);

            // The Price transaction is reused and cleared, so handling the same event again does
            // not pile up items.
            if (mapEvt.Price != null)
            {
                mapEvt.Price.Clear();
            }
            else
            {
                mapEvt.Price = new Transaction();
            }

            int price = 0;
            double reductionDuration = 0;

            // A scoutable territory costs troops according to the RV-level table and takes the
            // scout duration. Its leader reduction coefficient comes from the faction reward, if
            // there is one.
            if (territory.TerritoryStateType == TerritoryStateType.SCOUTABLE)
            {
                if(_factionsProvider.FactionSectorLeaderReward != null)
                {
                    reductionDuration = _factionsProvider.FactionSectorLeaderReward.ScoutDurationCoeff;
                }

                // The RV level may have changed since the converters were built, so the price
                // table is refreshed before it is read.
                _buildConverterScoutTcIfNeeded();

                // The converted value is truncated, so 7.9 troops costs 7.
                price = (int)_scoutDistanceToAmountConverter.getValue(mapEvt.Distance);
                mapEvt.DurationInSeconds = (int)(_scoutDistanceToDurationConverter.getValue(mapEvt.Distance) + 0.5f);
            }
            else if (territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE)
            {
                if(_factionsProvider.FactionSectorLeaderReward != null)
                {
                    reductionDuration = _factionsProvider.FactionSectorLeaderReward.SendTroopsDurationCoeff;
                }
				
                // Sending troops to a hostile zone has no troop cost, only the travel duration.
                price = 0;
                mapEvt.DurationInSeconds = (int)(_sendTroopsDistanceToDurationConverter.getValue(mapEvt.Distance) + 0.5f);
            }

            List<TransactionItem> listTransactionItem = mapEvt.Price.Items;
            // One item is always added, stored as a negative amount because it is a cost. States
            // with no price get an item of 0.
            listTransactionItem.Add(new TransactionItem(CurrencyType.TROOP_CURRENCY, -price));

            // The duration is clamped to at least one second before the multiplier and reductions
            // are applied.
            mapEvt.DurationInSeconds = UnityEngine.Mathf.Max(1, mapEvt.DurationInSeconds);

            if (mapLogicProvider.IsInFogOfWar(territory.TerritoryId))
            {
                mapEvt.DurationInSeconds = mapEvt.DurationInSeconds * mapLogicProvider.ScoutFogOfWarMultiplier;
            }

            ISector sectorHasTerritory = _sectorProvider.GetSector(territory.SectorId);
            if (sectorHasTerritory != null && sectorHasTerritory.IsMyFactionLeaderOnSector)
            {
                // The leader reduction removes a truncated fraction. For example, 100 s with a
                // coefficient of 0.25 gives 100 − 25 = 75. reductionDuration stays 0 outside the
                // two handled states.
                mapEvt.DurationInSeconds -= (int)(mapEvt.DurationInSeconds * reductionDuration);
            }

            if(_shopManager.HasBoughtStartedPack)
            {
                // The pass ratio applies to the already reduced value, so reductions compound.
                // With a ratio of 0.2, 75 s becomes 75 − 15 = 60.
                mapEvt.DurationInSeconds -= (int)(mapEvt.DurationInSeconds * (float)_shopManager.ScoutTimePassPromoRatio);
            }
        }

        private void _buildConverters()
        {
            _releaseConverters();

            _defaultConverter = new LinearConverter();
            _defaultConverter.SetKey(0, 0f);
            _defaultConverter.SetKey(10, 10f);

            _defaultConverter.ApplyChanges();

            _scoutDistanceToDurationConverter = new LinearConverter();

            if (!_initConverter(_conversionDataProvider.GetScoutDistance(),
                                _conversionDataProvider.GetScoutDurationSeconds(), _scoutDistanceToDurationConverter))
            {
                _scoutDistanceToDurationConverter = _defaultConverter;
            }

            // This must run after _defaultConverter exists, because it falls back to that
            // converter.
            _buildConverterScoutTcIfNeeded();

            _sendTroopsDistanceToDurationConverter = new LinearConverter();

            if (!_initConverter(_conversionDataProvider.GetTroopTransportDistance(),
                                _conversionDataProvider.GetTroopTransportDurationSeconds(), _sendTroopsDistanceToDurationConverter))
            {
                _sendTroopsDistanceToDurationConverter = _defaultConverter;
            }
        }

        private void _buildConverterScoutTcIfNeeded()
        {
            // The default is set first, so a price can be computed even when there is no HQ, RV or
            // active level.
            if (_scoutDistanceToAmountConverter == null)
            {
                _scoutDistanceToAmountConverter = _defaultConverter;
            }

            if (_mHQ == null)
            {
                return;
            }

            IVehicleOwned rvOwned = _mHQ.GetOwnedVehicle(VehicleType.RV);
            if (rvOwned == null)
            {
                return;
            }

            IVehicleLevel rvLevel = rvOwned.ActiveLevel;
            if (rvLevel == null)
            {
                return;
            }

            // The level is unchanged, so the current table is still valid and is kept.
            if (_rvLevelBase == rvLevel.LevelIndex)
            {
                return;
            }

            _rvLevelBase = rvLevel.LevelIndex;
            _scoutDistanceToAmountConverter = new LinearConverter();

            if (!_initConverter(_conversionDataProvider.GetScoutDistance(),
                                _conversionDataProvider.GetScoutTroopCurrency(_rvLevelBase), _scoutDistanceToAmountConverter))
            {
                _scoutDistanceToAmountConverter = _defaultConverter;
                // After a failed build the level is reset to -1, so the next call tries again
                // instead of keeping the default.
                _rvLevelBase = -1;
            }
        }

        /// <summary>
        /// Keys and values are read in step until either sequence ends; extra entries in the longer
        /// one are ignored. At least two pairs are needed to define a line. With fewer,
        /// ApplyChanges is skipped, false is returned and the caller swaps in the default.
        /// </summary>
        private bool _initConverter(IEnumerator<int> keys, IEnumerator<int> values, LinearConverter converter)
        {
            int pairsCount = 0;

            while (keys.MoveNext() && values.MoveNext())
            {
                converter.SetKey(keys.Current, values.Current);
                ++pairsCount;
            }

            if (pairsCount > 1)
            {
                converter.ApplyChanges();
                return true;
            }

            return false;
        }

        private void _releaseConverters()
        {
            // Only the scout duration converter is tested. It is null only before the first build,
            // when there is nothing to release.
            if(_scoutDistanceToDurationConverter == null)
            {
                return;
            }

            _scoutDistanceToDurationConverter  = null;
            _scoutDistanceToAmountConverter    = null;
            _sendTroopsDistanceToDurationConverter = null;
            _defaultConverter                  = null;
            _rvLevelBase = -1;
        }

        public override void Dispose()
        {
            _geolocProvider = null;
            _sectorProvider = null;
            _factionsProvider = null;
            _shopManager = null;
            _mHQ = null;

            if (_conversionDataProvider != null)
            {
                // Both listeners are removed before the provider reference is dropped, so no
                // rebuild can run on a disposed controller.
                _conversionDataProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildConverters);
                _conversionDataProvider.RemoveEventListener("EVT_CHANGE", _buildConverters);
                _conversionDataProvider = null;
            }

            _releaseConverters();
            base.Dispose();
        }
    }
}
