/*
 * A purchase listener that only logs the transaction state to the Unity console.
 */
using Com.NordeVo.Core.Event;
using SOLDERA.Map;
using SOLDERA.Utils;
using SOLDERA.Sound;
using SOLDERA.UI;
using SOLDERA.HQ;
using Com.NordeVo.Localization;
using SOLDERA.Map.UI;
using Com.NordeVo.Core;

namespace SOLDERA.HQ.Callbak
{
    public class MoveBuildingPurchaseListener : Shop.IPurchaseListener
    {
        /// <summary>
        /// The controller argument is accepted but not stored.
        /// </summary>
        public MoveBuildingPurchaseListener(MapController i_controller)
        {
        }

        public void OnPurchaseResult(Shop.IPurchasable purchased, Shop.TransactionResult state, Shop.IPurchasable needsToBeAccelerated = null)
        {
            UnityEngine.Debug.Log(state);
        }
    }
}
