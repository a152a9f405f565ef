using SOLDERA.Shop;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Shop;
using SOLDERA.Map;
using PurchasableType = SOLDERA.Shop.PurchasableType;
using SOLDERA.Utils;
using SOLDERA.Sound;
using SOLDERA.UI;
using SOLDERA.HQ;
using SOLDERA.UI.Reward;
using Com.NordeVo.Localization;
using Com.NordeVo.Holding.Situation;
using SOLDERA.Map.UI;
using SOLDERA.Troops;
using Com.NordeVo.Core;
using Com.NordeVo.Holding;

namespace SOLDERA.HQ.Callbak
{
    public class MoveBuildingPurchaseListener : SOLDERA.Shop.IPurchaseListener
    {
        /// <summary>
        /// The controller argument is not kept.
        /// </summary>
        public MoveBuildingPurchaseListener(MapController i_controller)
        {
        }

        /// <summary>
        /// Only logs the transaction state.
        /// </summary>
        public void OnPurchaseResult(SOLDERA.Shop.IPurchasable purchased, SOLDERA.Shop.TransactionResult state, SOLDERA.Shop.IPurchasable needsToBeAccelerated = null)
        {
            UnityEngine.Debug.Log(state);
        }
    }
}
