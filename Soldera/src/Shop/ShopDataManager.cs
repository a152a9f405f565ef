/*
 * Loads currency and shop product definitions from the shop database into lookup tables once both
 * the database and the localizer are ready. InitGameActor subscribes to the database events, and
 * builds at once if the database has already loaded. _buildData defers itself until the localizer
 * reports ready. It then fills the currency list, the type list and the type map, and the product
 * list with its promo-pack index. The first build marks the model ready for game init. A later
 * build clears and refills the same collections and dispatches EVT_CHANGE instead.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Localization;
using Com.NordeVo.Version;
using System.Collections.Generic;
using UnityEngine;

namespace Shop {
	public class ShopDataManager : BasicModel, IShopDataProvider, IStarterPackDataProvider
	{
		private IDbProvider _dbManager;
		private ILocalizer _localizer;

		private int _currenciesCount;
		private List<Currency> _aCurrencies;
		private Dictionary<CurrencyType,Currency> _dCurrencies;
		private List<CurrencyType> _aTypes;

		private List<IInAppPurchasableData> _aIInAppPurchasables;
		private Dictionary<string, IInAppPurchasableData> _promoPacks;
		
		/// <summary>
		/// Calls after the first are ignored. The listeners go on before the loaded check: a load
		/// that finishes later still triggers the build, and the check covers a load that has
		/// already finished.
		/// </summary>
		public void InitGameActor(IDbProvider dbProvider, ILocalizer localizer)
		{
			if (_isInit) return;

			_dbManager = dbProvider;
			_dbManager.AddEventListener("EVT_COMPLETE", _onDbManagerEvent);
			_dbManager.AddEventListener("EVT_ERROR", _onDbManagerEvent);
			_localizer = localizer;

			InitGameActor();

			// if we are to late we call ourself
			if (_dbManager.IsDbLoaded) _buildData();
		}
		
		/// <summary>
		/// Returns null for an id with no entry; the table holds only products whose Promo was set.
		/// </summary>
		public IInAppPurchasableData GetPromoDataById(string i_id)
		{
			IInAppPurchasableData res = null;
			_promoPacks.TryGetValue(i_id, out res);
			return res;
		}

		public bool IsReady {
			get { return this.IsReadyForGameInit; }
		}
			
		public Currency GetCurrencyData(CurrencyType currencyType)
		{
			// Returns null until the first build has marked the model ready, so callers must
			// handle null early on.
			if (!IsReady) return null;
				
			Currency res = null;
			_dCurrencies.TryGetValue(currencyType, out res);
			return res;
		}

		public List<Currency> CurrenciesData {
			get {
				if (!IsReady) return null;
				return _aCurrencies;
			}
		}
			
		public List<CurrencyType> CurrenciesTypes {
			get {
				if (!IsReady) return null;
				return _aTypes;
			}
		}

		/// <summary>
		/// Unlike the getters above, this one is not checked against IsReady, and it reads 0 until
		/// the first build.
		/// </summary>
		public int CurrenciesCount {
			get { return _currenciesCount; }
		}

		/// <summary>
		/// Not checked against IsReady; null until the first build creates the list.
		/// </summary>
		public List<IInAppPurchasableData> InAppPurchasablesData {
			get { return _aIInAppPurchasables; }
		}

        public int ScoutTimePassLengthHours { get; private set; }
        public double ScoutTimePassPromoRatio { get; private set; }

        /// <summary>
        /// Also removes the localizer listener, since _buildData may have left one waiting.
        /// </summary>
        public override void Dispose() {
			if (_isInit) {
				_dbManager.RemoveEventListener("EVT_COMPLETE", _onDbManagerEvent);
				_dbManager.RemoveEventListener("EVT_ERROR", _onDbManagerEvent);
				_localizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
			}
			base.Dispose();
		}

		private void _onDbManagerEvent(string eventType) {
			switch (eventType) {
				case "EVT_COMPLETE":
					_buildData();
					break;
				case "EVT_ERROR":
					Debug.LogError("ShopDataManager::_onDbManagerEvent:: Db loading error!");
					break;
			}
		}

		private void _buildData() {
            // Removing first means repeated calls never leave a second listener on the localizer.
            _localizer.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
			if (!_localizer.IsReady) {
                _localizer.AddEventListener("EVT_READY_FOR_GAME_INIT", _buildData);
				return;
			}

			ShopDb dbShop = _dbManager.GetDb<ShopDb>();

			_currenciesCount = dbShop.currencies.Count;
			
            // On a rebuild the existing collections are emptied rather than replaced, so
            // references callers took from the getters see the new content.
            if (IsReadyForGameInit) {
                _aCurrencies.Clear();
				_aTypes.Clear();
                _dCurrencies.Clear();

				_aIInAppPurchasables.Clear();
				_promoPacks.Clear();
			}
            else {
                _aCurrencies = new List<Currency>();
				_aTypes = new List<CurrencyType>();
                _dCurrencies = new Dictionary<CurrencyType, Currency>();
				
				_aIInAppPurchasables = new List<IInAppPurchasableData>();
				_promoPacks = new Dictionary<string, IInAppPurchasableData>();
			}
					
			for (int i = 0; i < _currenciesCount; i++) {
				Currency curr = Currency.FromDto(dbShop.currencies[i], _localizer);
				_aCurrencies.Add(curr);
				_aTypes.Add(curr.Type);
				// Dictionary.Add throws if two currencies share a type, so the database must list
				// each type once.
				_dCurrencies.Add(curr.Type, curr);
			}

            int prodLength = (dbShop.shop_products == null) ? 0 : dbShop.shop_products.Count;
            ShopProduct prod;

            // Find 14K product to be able to initialize 90% sale StarterPack before iterating
            string fourteenThousandRegularSku = null;
            // If several products carry the _14000_SC_ID id, the regular SKU of the last one wins.
            for (int i = 0; i < prodLength; ++i)
            {
                prod = dbShop.shop_products[i];
                if (string.Compare(prod.id, BasicProductIds._14000_SC_ID) == 0)
                {
                    fourteenThousandRegularSku = prod.regular_sku;
                }
            }

			for (int i = 0; i < prodLength; i++)
			{
                prod = dbShop.shop_products[i];
                // Init starterpack sale
                if (string.Compare(prod.id, BasicProductIds._STARTER_PACK_ID) == 0 && prod.discout_sku == null && !string.IsNullOrEmpty(fourteenThousandRegularSku))
                {
                    prod.discout_sku = prod.regular_sku;
                    prod.discount_value = 90;
                    prod.regular_sku = fourteenThousandRegularSku;
                }

				InAppPurchasableData inAppPurch = InAppPurchasableData.FromDto(prod);
				_aIInAppPurchasables.Add(inAppPurch);

				if (inAppPurch.Promo != null) {
					// Add throws if two promo products share an id.
					_promoPacks.Add(inAppPurch.Id, inAppPurch);
				}
			}

            this.ScoutTimePassLengthHours = dbShop.starter_pack_pass_length_hours;
            this.ScoutTimePassPromoRatio = dbShop.starter_pack_pass_ratio;

			// After a build, the database's complete event no longer triggers a rebuild. The error
			// listener stays until Dispose.
			_dbManager.RemoveEventListener("EVT_COMPLETE", _onDbManagerEvent);
			if (!IsReadyForGameInit)
            {
                _setReadyForGameInit();
                return;
            }
            DispatchEvent("EVT_CHANGE");
        }
	}
}
