/*
 * Fills two labels of the panel from an owned building: a comma-separated list of its non-zero
 * hourly production and its troop capacity. SetBuilding drops the subscription to the previous
 * building, subscribes to the new building's level event and refreshes at once. Each event
 * rebuilds both label texts from scratch. Awake must run before SetBuilding, because it resolves
 * the localizer and the two child transforms.
 */
using System.Collections.Generic;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.Utility;
using Shop;
using UnityEngine;

namespace SOLDERA.Map
{
    /// <summary>
    /// Information tab of the buildings panel: what the building's active level produces per
    /// hour, and how many troops it holds. It follows level changes until its listeners are
    /// removed.
    /// </summary>
    public class BuildingInfoUI : MonoBehaviour
    {
        /// <summary>
        /// The array order is the order shown in the label. Any currency not listed here is never
        /// shown.
        /// </summary>
        private static readonly CurrencyType[] productionCurrencies = {
            CurrencyType.CONSTRUCTION_CURRENCY_1, CurrencyType.CONSTRUCTION_CURRENCY_2, CurrencyType.CONSTRUCTION_CURRENCY_3, CurrencyType.TROOP_CURRENCY
        };

        private Transform productionTransform;
        private Transform troopsTransform;
        private IBuildingOwned building;
        private ILocalizer localizer;

        public void Awake()
        {
            localizer = Plugin.Instance.GetGameActor<ILocalizer>();
            productionTransform = NGUIUtility.GetInstance().Find(transform, "Production");
            troopsTransform = NGUIUtility.GetInstance().Find(transform, "Troops");
        }

        public void SetBuilding(IBuildingOwned building)
        {
            // Without this, the previous building would keep calling OnLevelChanged after the
            // panel moved to another building.
            OnRemoveListeners();
            this.building = building;
            building.AddEventListener("EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED", OnLevelChanged);
            // The event target is ignored, because the handler always reads this.building.
            OnLevelChanged(building);
        }

        public Transform GetProductionTransform()
        {
            return productionTransform;
        }

        public Transform GetTroopsTransform()
        {
            return troopsTransform;
        }

        public void OnRemoveListeners()
        {
            // building stays set after its listener is removed, so a repeated removal just does
            // nothing.
            if (building != null)
            {
                building.RemoveEventListener("EVT_MAP_BUILDING_ACTIVE_LEVEL_CHANGED", OnLevelChanged);
            }
        }

        /// <summary>
        /// Currencies the level does not produce are left out of the production line.
        /// </summary>
        private void OnLevelChanged(IEventDispatcher target)
        {
            Transaction production = building.ProductionPerHour;
            List<string> amounts = new List<string>();
            foreach (CurrencyType currency in productionCurrencies)
            {
                // Example: 120 of the first construction currency and 0 of the rest gives "120
                // CONSTRUCTION_CURRENCY_1". A null production gives an empty list, and the label
                // ends at ": ".
                int amount = production == null ? 0 : production.GetItemValue(currency);
                if (amount != 0)
                {
                    // The currency is written by its enum name and is not localized.
                    amounts.Add(amount + " " + currency);
                }
            }
            productionTransform.FindChild("ProductionLabel").GetComponent<UILabel>().text =
                localizer.GetLocalizedText("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour") + ": " + string.Join(", ", amounts.ToArray());
            troopsTransform.FindChild("TroopsLabel").GetComponent<UILabel>().text =
                localizer.GetLocalizedText("LABEL_TROOP_CAPACITY", "Troop Capacity") + ": " + building.TroopsMaxCount;
        }
    }
}
