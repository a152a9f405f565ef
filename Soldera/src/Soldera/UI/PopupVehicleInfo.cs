/*
 * Fills a popup with details of an owned vehicle taken from the popup's data. It sets the sprite,
 * title and description, then turns on one of four property panels chosen by vehicle type. Every
 * level-based value is read from ActiveLevel when it is set, and from Level otherwise. The
 * localizer, wallet and faction services are looked up once from the plugin singleton and cached.
 * The faction panel subscribes to the faction provider's update event and rebuilds itself when
 * that event fires; OnDestroy removes the subscription.
 */
namespace SOLDERA.UI {
	using UnityEngine;

	using Com.NordeVo.Core;
	using Com.NordeVo.Core.Event;

	using Com.NordeVo.Localization;
	using global::HQ;
	using Shop;
	using Faction;

	#pragma warning disable 0109
	/// <summary>
	/// Load expects GetData() to return an IVehicleOwned or null; each OnLoad method casts it again
	/// instead of taking it as a parameter.
	/// </summary>
	public class PopupVehicleInfo : PopupMessage {
		/// <summary>
		/// Panel for vehicle types without a dedicated layout, which includes scouts. It holds a
		/// capacity row and a production row.
		/// </summary>
		public UIWidget vehicleProperties;

		/// <summary>
		/// Each row sprite must have children named "Title" and "Amount" that carry a UILabel,
		/// because OnLoadVehicle finds them by name.
		/// </summary>
		public UISprite vehicleCapacity;
		public UISprite vehicleProduction;

		public UIWidget transportProperties;
		public UISprite transportCapacity;
		public UILabel transportSlots;

		/// <summary>
		/// Panel for RVs: four currency-stock rows and a buildings row, each with "Title" and
		/// "Amount" child labels.
		/// </summary>
		public UIWidget rvProperties;
		public UISprite rvTCStock;
		public UISprite rvCC1Stock;
		public UISprite rvCC2Stock;
		public UISprite rvCC3Stock;
		public UISprite rvBuildings;

		/// <summary>
		/// Faction panel. Either factionInformation or factionSearch is shown inside it, depending
		/// on whether the player has a faction.
		/// </summary>
		public UIWidget factionProperties;
		public UIWidget factionInformation;
		public UIBlazon factionVehicleBlazon;
		public UIBlazon factionInformationBlazon;
		public UIWidget factionInformationBlazonWidget;
		public UILabel factionInformationNameLabel;
		public UIWidget factionSearch;

		public Transform vehicleTransform;
		public UIWidget vehicleBlazonWidget;

		/// <summary>
		/// Backing caches for the lazy properties below. They stay null until first use, which lets
		/// OnDestroy check whether the faction provider was ever resolved.
		/// </summary>
		Plugin __plugin;
		ILocalizer __localizer;
		IWalletProvider __walletProvider;
		IFactionsProvider __factionsProvider;

		/// <summary>
		/// Returns the cached value, or reads it and stores it. If the lookup yields null, it is
		/// repeated on the next access.
		/// </summary>
		Plugin _plugin {
			get {
				return (null != __plugin) ? __plugin : __plugin = Plugin.Instance;
			}
		}
		ILocalizer _localizer {
			get {
				return (null != __localizer) ? __localizer : __localizer = _plugin.GetGameActor<ILocalizer>();
			}
		}
		IWalletProvider _walletProvider {
			get {
				return (null != __walletProvider) ? __walletProvider : __walletProvider = _plugin.GetGameActor<IWalletProvider>();
			}
		}
		IFactionsProvider _factionsProvider {
			get {
				return (null != __factionsProvider) ? __factionsProvider : __factionsProvider = _plugin.GetGameActor<IFactionsProvider>();
			}
		}

		/// <summary>
		/// Hides all four panels so that only the one Load later activates is visible.
		/// </summary>
		public override void Awake() {
			base.Awake();

			rvProperties.gameObject.SetActive(false);
			vehicleProperties.gameObject.SetActive(false);
			transportProperties.gameObject.SetActive(false);
			factionProperties.gameObject.SetActive(false);
		}

		public override void Load() {
			base.Load();

			// With no data, the popup keeps the base content and all panels stay hidden.
			if (GetData() == null) {
				return;
			}

			// A data object of any other type makes this cast throw an InvalidCastException.
			IVehicleOwned vehicle = (IVehicleOwned)GetData();
			vehicleTransform.GetComponent<UISprite>().spriteName = (vehicle.ActiveLevel != null) ? vehicle.ActiveLevel.Description.Asset.Id : vehicle.Level.Description.Asset.Id;

			string title = vehicle.Description.Title;
			string levelName = vehicle.ActiveLevel != null ? vehicle.ActiveLevel.LevelName : vehicle.Level.LevelName;

			string uiTitle = title;

			// Scouts and faction vehicles show the bare title. Other vehicles get a localized
			// title with a fallback; for example, title "Tank" and level name "3" give "Tank LEVEL
			// 3" when no translation exists.
			if (vehicle.VehicleType != VehicleType.SCOUT && vehicle.VehicleType != VehicleType.FACTION) {
				uiTitle = _localizer.GetLocalizedText("POPUP_VEHICLE_INFO_TITLE", new string[] { title, levelName }, "{0} LEVEL {1}");
			}

			SetTitle(uiTitle);

			string desc = vehicle.Description.Desc;
			SetMessage(desc);

			// RV, troop transport and faction vehicles have their own panels. Every other type,
			// including SCOUT, goes to the generic panel.
			if (vehicle.VehicleType == VehicleType.RV) {
				OnLoadRV();
			} else if (vehicle.VehicleType == VehicleType.TROOPS_TRANSPORT) {
				OnLoadTransportVehicle();
			} else if (vehicle.VehicleType == VehicleType.FACTION) {
				OnLoadFactionVehicle();
			} else {
				OnLoadVehicle();
			}
		}

		public void OnLoadRV() {
			rvProperties.gameObject.SetActive(true);

			IVehicleOwned vehicle = (IVehicleOwned)GetData();

			// The children are found by name, so renaming "Title" or "Amount" in the prefab leaves
			// a null here and the text assignments below fail.
			UILabel rvTCTitle = rvTCStock.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel rvTCAmount = rvTCStock.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel rvCC1Title = rvCC1Stock.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel rvCC1Amount = rvCC1Stock.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel rvCC2Title = rvCC2Stock.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel rvCC2Amount = rvCC2Stock.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel rvCC3Title = rvCC3Stock.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel rvCC3Amount = rvCC3Stock.transform.FindChild("Amount").GetComponent<UILabel>();
			UILabel rvBuildingsTitle = rvBuildings.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel rvBuildingsAmount = rvBuildings.transform.FindChild("Amount").GetComponent<UILabel>();

			// Uses the active level's stock limits when there is one, otherwise those of the base
			// level.
			Transaction transaction = (vehicle.ActiveLevel != null) ? vehicle.ActiveLevel.MaxCurrenciesStock : vehicle.Level.MaxCurrenciesStock;
			if (vehicle.ActiveLevel != null) {
				transaction = vehicle.ActiveLevel.MaxCurrenciesStock;
			}

			rvTCTitle.text = _localizer.GetLocalizedText("LABEL_HOLDS_MAX", "Holds Max");
			// One transaction holds a maximum per currency, and each row reads its own currency
			// from it. All four rows share the "Holds Max" title.
			rvTCAmount.text = transaction.GetItemValue(CurrencyType.TROOP_CURRENCY).ToString();
			rvCC1Title.text = _localizer.GetLocalizedText("LABEL_HOLDS_MAX", "Holds Max");
			rvCC1Amount.text = transaction.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_1).ToString();
			rvCC2Title.text = _localizer.GetLocalizedText("LABEL_HOLDS_MAX", "Holds Max");
			rvCC2Amount.text = transaction.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_2).ToString();
			rvCC3Title.text = _localizer.GetLocalizedText("LABEL_HOLDS_MAX", "Holds Max");
			rvCC3Amount.text = transaction.GetItemValue(CurrencyType.CONSTRUCTION_CURRENCY_3).ToString();
			rvBuildingsTitle.text = _localizer.GetLocalizedText("LABEL_BUILDINGS", "Buildings");
			rvBuildingsAmount.text = (vehicle.ActiveLevel != null) ? vehicle.ActiveLevel.BuildingsMaxCount.ToString() : vehicle.Level.BuildingsMaxCount.ToString();
		}

		public void OnLoadVehicle() {
			vehicleProperties.gameObject.SetActive(true);

			// Both rows start hidden, and each is shown again only when its transaction is
			// non-null. A vehicle without production therefore shows only its capacity.
			vehicleCapacity.gameObject.SetActive(false);
			vehicleProduction.gameObject.SetActive(false);

			IVehicleOwned vehicle = (IVehicleOwned)GetData();

			UILabel capacityTitle = vehicleCapacity.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel capacityAmount = vehicleCapacity.transform.FindChild("Amount").GetComponent<UILabel>();

			UILabel productionTitle = vehicleProduction.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel productionAmount = vehicleProduction.transform.FindChild("Amount").GetComponent<UILabel>();

			capacityTitle.text = _localizer.GetLocalizedText("LABEL_HOLDS_MAX", "Holds Max");

			Transaction maxCurrenciesStockTransaction = (vehicle.ActiveLevel != null) ? vehicle.ActiveLevel.MaxCurrenciesStock : vehicle.Level.MaxCurrenciesStock;
			if (vehicle.ActiveLevel != null) {
				maxCurrenciesStockTransaction = vehicle.ActiveLevel.MaxCurrenciesStock;
			}

			if (maxCurrenciesStockTransaction != null) {
				vehicleCapacity.gameObject.SetActive(true);

				// The icon follows the transaction's single currency. For any other currency type
				// the sprite keeps whatever name it had before.
				if (maxCurrenciesStockTransaction.GetUniqueItemCurrencyType() == CurrencyType.TROOP_CURRENCY) {
					vehicleCapacity.spriteName = "icon_tc";
				} else if (maxCurrenciesStockTransaction.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_1) {
					vehicleCapacity.spriteName = "icon_cc1";
				} else if (maxCurrenciesStockTransaction.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_2) {
					vehicleCapacity.spriteName = "icon_cc2";
				} else if (maxCurrenciesStockTransaction.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_3) {
					vehicleCapacity.spriteName = "icon_cc3";
				}

				// The amount is the value of that single item.
				capacityAmount.text = maxCurrenciesStockTransaction.GetUniqueItemValue().ToString();
			}

			productionTitle.text = _localizer.GetLocalizedText("LABEL_PRODUCTION_PER_HOUR", "Production Per Hour");

			Transaction productionPerHourTransaction = (vehicle.ActiveLevel != null) ? vehicle.ActiveLevel.ProductionPerHour : vehicle.Level.ProductionPerHour;
			if (vehicle.ActiveLevel != null) {
				productionPerHourTransaction = vehicle.ActiveLevel.ProductionPerHour;
			}

			// Same pattern as the capacity row, applied to the hourly production transaction.
			if (productionPerHourTransaction != null) {
				vehicleProduction.gameObject.SetActive(true);

				if (productionPerHourTransaction.GetUniqueItemCurrencyType() == CurrencyType.TROOP_CURRENCY) {
					vehicleProduction.spriteName = "icon_tc";
				} else if (productionPerHourTransaction.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_1) {
					vehicleProduction.spriteName = "icon_cc1";
				} else if (productionPerHourTransaction.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_2) {
					vehicleProduction.spriteName = "icon_cc2";
				} else if (productionPerHourTransaction.GetUniqueItemCurrencyType() == CurrencyType.CONSTRUCTION_CURRENCY_3) {
					vehicleProduction.spriteName = "icon_cc3";
				}

				productionAmount.text = productionPerHourTransaction.GetUniqueItemValue().ToString();
			}
		}

		public void OnLoadTransportVehicle() {
			transportProperties.gameObject.SetActive(true);

			IVehicleOwned vehicle = (IVehicleOwned)GetData();

			UILabel capacityTitle = transportCapacity.transform.FindChild("Title").GetComponent<UILabel>();
			UILabel capacityAmount = transportCapacity.transform.FindChild("Amount").GetComponent<UILabel>();

			capacityTitle.text = _localizer.GetLocalizedText("LABEL_TROOP_CAPACITY", "Troop Capacity");
			// Capacity is the troop limit of the active level, or of the base level when none is
			// active.
			capacityAmount.text = (vehicle.ActiveLevel != null) ? vehicle.ActiveLevel.TroopsMaxCount.ToString() : vehicle.Level.TroopsMaxCount.ToString();

			UILabel slotLabel = transportSlots;
			// The slot list is a UIArmySlots component under the slot label, and it builds its
			// slots from the vehicle.
			UIArmySlots slotList = slotLabel.GetComponentInChildren<UIArmySlots>();
			slotList.LoadSlots(vehicle);
			slotLabel.text = _localizer.GetLocalizedText("LABEL_TROOP_SLOTS", "Troop Slots");
		}

		public void OnLoadFactionVehicle() {
			// Both sub-panels are hidden first, because this method also runs again on each
			// faction update and must reset the previous state.
			factionProperties.gameObject.SetActive(true);
			factionInformation.gameObject.SetActive(false);
			factionSearch.gameObject.SetActive(false);

			IVehicleOwned vehicle = (IVehicleOwned)GetData();

			if (_factionsProvider.MyFaction != null)
				OnLoadFactionVehicleInformation(vehicle);
			else
				OnLoadFactionVehicleSearch(vehicle);

			// Removing the listener before adding it keeps a single subscription, even though
			// reloads, including those triggered by the event itself, call this method again.
			_factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionVehicleUpdate);
			_factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionVehicleUpdate);
		}

		public void OnLoadFactionVehicleInformation(IVehicleOwned vehicle) {
			factionInformation.gameObject.SetActive(true);

			// Makes sure both blazon instances exist before the name label is filled.
			OnUpdateFactionVehicleBlazon();

			// Checked again because this method is public and may be called while the player has
			// no faction.
			if (_factionsProvider.MyFaction != null) {
				factionInformationNameLabel.text = _factionsProvider.MyFaction.FactionName;
			}

			UILabel label = factionInformation.transform.FindChild("Label").GetComponent<UILabel>();
			// The button text is the first UILabel found under the "PageButton" child.
			UILabel button = factionInformation.transform.FindChild("PageButton").GetComponentInChildren<UILabel>();

			label.text = _localizer.GetLocalizedText("POPUP_VEHICLE_INFO_FACTION_LABEL_INFORMATION", "Your faction:");
			button.text = _localizer.GetLocalizedText("BUTTON_FACTION_PAGE", "FACTION PAGE");
		}

		public void OnLoadFactionVehicleSearch(IVehicleOwned vehicle) {
			factionSearch.gameObject.SetActive(true);

			OnUpdateFactionVehicleBlazon();

			UILabel label = factionSearch.transform.FindChild("Label").GetComponent<UILabel>();
			UILabel button = factionSearch.transform.FindChild("SearchButton").GetComponentInChildren<UILabel>();

			label.text = _localizer.GetLocalizedText("POPUP_VEHICLE_INFO_FACTION_LABEL_SEARCH", "You are not part of a faction now.");
			button.text = _localizer.GetLocalizedText("BUTTON_FACTION_SEARCH", "FIND A FACTION");
		}

		/// <summary>
		/// Each blazon is created from the BlazonUI prefab only the first time, and is parented
		/// under its widget. Later calls reuse the instance and only reset its data to null.
		/// </summary>
		public void OnUpdateFactionVehicleBlazon() {
			if (factionVehicleBlazon == null) {
				GameObject obj = GameObject.Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
				obj.transform.parent = vehicleBlazonWidget.transform;

				factionVehicleBlazon = obj.GetComponent<UIBlazon>();
			}
			factionVehicleBlazon.SetData(null);

			if (factionInformationBlazon == null) {
				GameObject obj = GameObject.Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
				obj.transform.parent = factionInformationBlazonWidget.transform;

				factionInformationBlazon = obj.GetComponent<UIBlazon>();
			}
			factionInformationBlazon.SetData(null);
		}

		/// <summary>
		/// Handler for the faction update event. It rebuilds the whole faction panel, so joining or
		/// leaving a faction switches between information and search.
		/// </summary>
		public void OnFactionVehicleUpdate() {
			OnLoadFactionVehicle();
		}

		/// <summary>
		/// The transform argument is not used; the handler only opens the user faction popup.
		/// </summary>
		public void OnTouchFactionPage(Transform transform) {
			PopupManager.GetInstance().CreatePopupUserFaction();
		}

		/// <summary>
		/// Opens the same faction popup as the page button, then switches it to the find-faction
		/// tab.
		/// </summary>
		public void OnTouchFactionSearch(Transform transform) {
			PopupUserFaction userFaction = PopupManager.GetInstance().CreatePopupUserFaction();
			userFaction.SelectFindFactionTab();
		}

		/// <summary>
		/// Reads the backing field so that a provider never resolved during this popup's life is
		/// not looked up just to remove a listener.
		/// </summary>
		public override void OnDestroy() {
			if (__factionsProvider != null)
				__factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionVehicleUpdate);

			base.OnDestroy();
		}
	}
	#pragma warning restore 0109
}
