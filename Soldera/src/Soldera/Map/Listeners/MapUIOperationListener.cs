using UnityEngine;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using Fight;
using Com.NordeVo.Core.Event;
using SOLDERA.UI;
using Com.NordeVo.Core;

namespace SOLDERA.Map.Listeners
{
    /// <summary>
    /// Map user operation holder. Used for a same bean for the multiple evennt listener from the callback serveices.
    /// </summary>
    public class MapUIOperationListener : EventDispatcher, global::Shop.IPurchaseListener
    {

        protected SOLDERA.Map.UI.MapUI UImanager;
        protected MapNavigationManager NavigationManager;
        /// <summary>
        /// Protected: only subclasses are created; the navigation manager may be null.
        /// </summary>
        protected MapUIOperationListener(SOLDERA.Map.UI.MapUI i_UImanager, MapNavigationManager i_NavManager = null)
        {
            UImanager = i_UImanager;
            NavigationManager = i_NavManager;
        }


        /// <summary>
        /// Default does nothing; subclasses override it to react to purchases.
        /// </summary>
        public virtual void OnPurchaseResult(global::Shop.IPurchasable purchased, global::Shop.TransactionResult state, global::Shop.IPurchasable needsToBeAccelerated = null)
        {
        }
    }
}
