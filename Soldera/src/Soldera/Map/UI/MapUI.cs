/*
 * Runs the map scene's on-screen controls: two change-view buttons whose sprite, label and click
 * handler are rebuilt for the current zoom mode, plus the side menus, loader, teaser text,
 * starter-pack icon and player grade icon. It also answers the tutorial panel's per-step questions
 * about hints, arrows and focus targets. Awake subscribes to map, shop, grade and map-logic
 * events, and most of them end in OnCheckZoomLevel, which strips every click delegate before
 * adding the ones for the current mode. Each zoom button follows one flow: check EnableMapUI and
 * the changeZoomIsAnim lock, disable map input and button handlers, start the zoom, then use
 * Invoke to run the selection, the data request and callCheckZoomLevel after the configured
 * delays; callCheckZoomLevel releases the lock. Services are fetched lazily from the plugin and
 * cached in backing fields, which OnDestroy clears after removing its listeners.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SOLDERA.Map.Input;
using Com.NordeVo.Localization;
using SOLDERA.UI;
using SOLDERA.Tutorial;
using SOLDERA.Utility;
using SOLDERA.Map.Location;
using SOLDERA.Primitive;
using SOLDERA.Header;
using SOLDERA.Loader;
using SOLDERA.Map;
using SOLDERA.Map.Utils;
using SOLDERA.Map.UI;
using SOLDERA.Sound;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using TutorialId = SOLDERA.Tutorial.TutorialId;

namespace SOLDERA.Map.UI
{
	/// <summary>
	/// Listens to the bubble and popup managers and acts as a tutorial panel provider; each
	/// provider method returns a value only for the tutorial and step pairs it lists, and null for
	/// every other pair.
	/// </summary>
	public class MapUI : MonoBehaviour, SOLDERA.UI.IBubbleListener, SOLDERA.UI.IPopupListener, TutorialPanelProvider
	{
		/// <summary>
		/// Container activated by OnEnable and deactivated by OnDisable; HideStaticUI toggles its
		/// direct children.
		/// </summary>
		public Transform 		Root;
		/// <summary>
		/// The three side menu roots are toggled together by ShowSideMenus; the right one is also
		/// searched in Awake for the grade sprite and hidden by OnClickToHQ.
		/// </summary>
		public Transform 		rootMenuLeft; 
		public Transform 		rootMenuRight; 
		public Transform 		rootMenuBottom; 
		/// <summary>
		/// Hidden on many paths; ShowLoader is the only place that shows it.
		/// </summary>
		public UILoaderHexagonal loader;
		/// <summary>
		/// Awake reads the UIButton and UISprite from this object, and its first child becomes
		/// containerButton_Left.
		/// </summary>
		public GameObject		goButtonChangeView_Left;
		private UISprite		spriteChangeView_Left;
		private UIButton		buttonChangeView_Left;
		private UIBlazon		blazonLeader;
		/// <summary>
		/// Awake looks up the children RVSprite, Radar and Label under this button by name.
		/// </summary>
		public GameObject		goButtonChangeView_Right;
		private UISprite		spriteChangeView_Right;
		private UIButton		buttonChangeView_Right;
		private Transform		transformRV_ButtonRight;
		private Transform		transformRadar_ButtonRight;
		private Transform		transformPlus_ButtonRight;
		/// <summary>
		/// Holds the left label and the blazon container; it is hidden whenever no territory id is
		/// known.
		/// </summary>
		private GameObject		containerButton_Left;
		private UILabel			labelButton_Left;
		private UILabel			labelButton_Right;
		/// <summary>
		/// Its text is set per zoom mode, and it is shown only under that mode's conditions.
		/// </summary>
		public UILabel 			teaserLabel;
		/// <summary>
		/// Active while a starter pack is available; ShowSideMenus hides it while the linear
		/// tutorial is incomplete.
		/// </summary>
		public GameObject 		packIconGO;

		/// <summary>
		/// Looked up lazily in OnEnable and reset to null in OnDisable, so each enable fetches it
		/// again.
		/// </summary>
		private MapLeftMenuUI 	leftMenuUI;

		/// <summary>
		/// Parent of the BlazonUI prefab instance created in Awake; it is shown only when a sector
		/// has a leader faction tag.
		/// </summary>
		private Transform 		blazon;

		/// <summary>
		/// Widgets that HighlightButton adds to or removes from the highlighted set.
		/// </summary>
		public UIWidget 		LeaderboardButtonWgt;
		public UIWidget 		QuestsButtonWgt;

		/// <summary>
		/// Set by OnClickToSectorZoomCenter and read when DEV_invokeSelection fires after the
		/// transition.
		/// </summary>
		private ISector 		currentSector;

		public UIRoot 			UiRoot;
		/// <summary>
		/// The MapContextualMenu on the same GameObject, fetched in Awake.
		/// </summary>
		private MapContextualMenu contextualMenu;
        public Camera 			rootCamera = null;
		public UILabel 			sectorLabel;
		/// <summary>
		/// Sprite that onGradeChanged keeps in step with the player's grade.
		/// </summary>
		private UISprite playerGrade;

		/// <summary>
		/// Cached lazily by the LiteUIMode setter; while it stays null, the header is not touched.
		/// </summary>
		private SOLDERA.Header.HeaderManager headerManager;

		// EventDelegate  Go 
		private EventDelegate 	onClickToSectorZoomCenterWithTerritory;
		/// <summary>
		/// These delegates are built once in Awake and kept as fields, so the instance passed to
		/// onClick.Add is the same one DisabledButtonChangeView passes to Remove.
		/// </summary>
		private EventDelegate 	onClickToSectorZoomCenterLocation;
		private EventDelegate 	onClickToSectorZoom;
		private EventDelegate 	onClickToTerritoryZoom;
		private EventDelegate 	onClickToWorldZoom;
		private EventDelegate 	onClickToHQ;

		private bool 			liteUIMode = false;
		/// <summary>
		/// Toggles a reduced map UI: static UI and the header are hidden or shown together, and
		/// floating UI is cleared either way.
		/// </summary>
		public bool LiteUIMode
		{
			get
			{
				return liteUIMode;
			}
			set 
			{
				// Setting the current value again returns here, so the hide and show work below
				// runs only on a real change.
				if (value == liteUIMode) 
					return;
				liteUIMode = value;

				// Passing true hides; passing false reactivates the right menu, both buttons, the
				// teaser and the Root children.
				HideStaticUI (liteUIMode);
				HideFloatingUI ();

				// The header manager may still be unavailable, in which case the header toggle
				// below is skipped.
				if (headerManager == null) {
					headerManager = SOLDERA.Header.HeaderManager.GetInstance ();
				}

				if (headerManager != null) {
					if (liteUIMode) {
						headerManager.Hide ();
					} else {
						headerManager.Show ();
					}
				}
			}
		}

		/// <summary>
		/// Each backing field below has a getter that asks the plugin for the game actor on first
		/// read and caches it; a null result is not kept, so the next read asks again.
		/// </summary>
		private SOLDERA.Tutorial.ITutorialManager 					__tutoManager;
		private SOLDERA.Tutorial.ITutorialManager		_tutoManager { 			get {										if(__tutoManager != null) { return __tutoManager; }						return __tutoManager = _plugin.GetGameActor<SOLDERA.Tutorial.ITutorialManager>(); } }
		private ISectorProvider 							__sectorProvider;
		private ISectorProvider						_sectorProvider { 		get {										if(__sectorProvider != null) { return __sectorProvider; }				return __sectorProvider = _plugin.GetGameActor<ISectorProvider>(); } }
		public global::Shop.ITransactionProvider 					__transactionProvider;
		private global::Shop.ITransactionProvider		_transactionProvider { 	get {										if(__transactionProvider != null) { return __transactionProvider; }		return __transactionProvider = _plugin.GetGameActor<global::Shop.ITransactionProvider>(); } }
		public global::Faction.IFactionsProvider 							__factionsProvider;
		private global::Faction.IFactionsProvider			_factionsProvider { 	get {										if(__factionsProvider != null) { return __factionsProvider; }			return __factionsProvider = _plugin.GetGameActor<global::Faction.IFactionsProvider>(); } }
		public IMapLogicProvider 							__mapProvider;
		private IMapLogicProvider					_mapProvider { 				get {										if(__mapProvider != null) { return __mapProvider; }						return __mapProvider = _plugin.GetGameActor<IMapLogicProvider>(); } }
		private ILocalizer 									__localizer;
		private ILocalizer							_localizer { 			get {										if(__localizer != null) { return __localizer; }							return __localizer = _plugin.GetGameActor<ILocalizer>(); } }
		private IEventDispatcher 							__frontDispatcher;
		/// <summary>
		/// The dispatcher comes from the plugin's FrontDispatcher property rather than from
		/// GetGameActor.
		/// </summary>
		private IEventDispatcher					_frontDispatcher { 		get {										if(__frontDispatcher != null) { return __frontDispatcher; }				return __frontDispatcher = _plugin.FrontDispatcher; } }
		private global::Shop.IShopManager 						__shopManager;
		private global::Shop.IShopManager				_shopManager { 			get {										if(__shopManager != null) { return __shopManager; }						return __shopManager = _plugin.GetGameActor<global::Shop.IShopManager>(); } }
		private SOLDERA.Map.Location.ILocationProvider 			__locationProvider;
		private SOLDERA.Map.Location.ILocationProvider   _locationProvider {	get {										if(__locationProvider != null) { return __locationProvider; }			return __locationProvider = _plugin.GetGameActor<SOLDERA.Map.Location.ILocationProvider>(); } }
		/// <summary>
		/// OnDestroy reads the backing fields directly, so teardown does not trigger a fresh
		/// lookup.
		/// </summary>
		private global::Leaderboard.Grade.IGradeProvider						__gradeProvider;
		private global::Leaderboard.Grade.IGradeProvider _gradeProvider 	{ 		get {										if(__gradeProvider != null) { return __gradeProvider; }					return __gradeProvider = _plugin.GetGameActor<global::Leaderboard.Grade.IGradeProvider>(); } }

		/// <summary>
		/// Applies one flag to all three side menus.
		/// </summary>
		public void ShowSideMenus(bool show)
		{  
			ShowSideMenus(show, show, show);
		}

		/// <summary>
		/// Showing the menus never turns the pack icon back on; only OnAvailableStarterPack does
		/// that.
		/// </summary>
		public void ShowSideMenus(bool showLeft, bool showRight, bool showBottom)
		{  	
			rootMenuLeft.gameObject.SetActive(showLeft);
			rootMenuRight.gameObject.SetActive(showRight);  
			rootMenuBottom.gameObject.SetActive(showBottom);

			// While the linear tutorial is unfinished, the pack icon is hidden even if a starter
			// pack is available.
			if( !_tutoManager.LinearIsComplete )
			{
				packIconGO.SetActive(false);
			}
		}

		/// <summary>
		/// Closes side panels through the static MapLeftMenuUI call, then hides the loader, the
		/// left button and the teaser; the right button is left as it is.
		/// </summary>
		public void CloseAllSideMenus()
		{
			MapLeftMenuUI.CloseAllSidePanels();
			loader.Hide();
			goButtonChangeView_Left.SetActive(false);
			teaserLabel.gameObject.SetActive(false);
		}

		/// <summary>
		/// Component and child lookups must happen before OnCheckZoomLevel below, because that call
		/// writes to the buttons, sprites, labels and blazon found here.
		/// </summary>
		public void Awake()
		{
			contextualMenu = gameObject.GetComponent<MapContextualMenu>();
			// When the selected territory changes, OnSelectTerritory records its id and rebuilds
			// the buttons.
			_mapProvider.AddEventListener("EVT_MAP_TERRITORY_SELECTED_CHANGED", OnSelectTerritory);

			buttonChangeView_Left = goButtonChangeView_Left.GetComponent<UIButton>();    
			spriteChangeView_Left = goButtonChangeView_Left.GetComponent<UISprite>();    
			buttonChangeView_Right = goButtonChangeView_Right.GetComponent<UIButton>();    
			spriteChangeView_Right = goButtonChangeView_Right.GetComponent<UISprite>(); 
			// These names must match the prefab hierarchy; FindChild returns null for a missing
			// child.
			transformRV_ButtonRight = goButtonChangeView_Right.transform.FindChild("RVSprite");
			transformRadar_ButtonRight = goButtonChangeView_Right.transform.FindChild("Radar");
			transformPlus_ButtonRight = goButtonChangeView_Right.transform.FindChild("Radar");
			// The container is taken by child index 0, so the child order in the prefab matters.
			containerButton_Left = goButtonChangeView_Left.transform.GetChild(0).gameObject;
			labelButton_Left = containerButton_Left.transform.FindChild("Background").FindChild("Localization").GetComponent<UILabel>();
			labelButton_Right = buttonChangeView_Right.transform.FindChild("Label").GetComponent<UILabel>();
			blazon = containerButton_Left.transform.FindChild("BlazonContainer");
			// A new blazon instance is created for each MapUI and parented under the blazon
			// container.
			GameObject blazonGameObject = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
			blazonGameObject.transform.parent = blazon;
			blazonLeader = blazonGameObject.GetComponent<UIBlazon>();

			loader.Hide();

			// The icon is synced once before subscribing, so it matches the current shop state;
			// the ended event reuses this handler, which reads availability again.
			OnAvailableStarterPack();
			_shopManager.AddEventListener( "EVT_SHOP_STARTER_PACK_IS_AVAILABLE", OnAvailableStarterPack);
			_shopManager.AddEventListener( "EVT_STARTER_PACK_BOUGHT", OnBuyStarterPack);
			_shopManager.AddEventListener( "EVT_STARTER_PACK_ENDED", OnAvailableStarterPack);

			// The delegates must exist before OnCheckZoomLevel adds them to the buttons a few
			// lines down.
			onClickToSectorZoom = new EventDelegate(OnClickToSectorZoom);
			onClickToSectorZoomCenterWithTerritory = new EventDelegate(OnClickToSectorZoomCenterWithTerritory);
			onClickToSectorZoomCenterLocation = new EventDelegate(OnClickToSectorZoomCenterLocation);
			onClickToTerritoryZoom = new EventDelegate(OnClickToTerritoryZoom);
			onClickToWorldZoom = new EventDelegate(OnClickToWorldZoom);
			onClickToHQ = new EventDelegate(OnClickToHQ);

			// Initial sync. Afterwards, LOD changes and the ends of animated zooms, drags and
			// zooms all rebuild the buttons.
			OnCheckZoomLevel();
			Map.Instance.AddEventListener("EVT_MAP_DID_CHANGE_LOD", OnCheckZoomLevel);
			Map.Instance.AddEventListener("EVT_MAP_END_ANIMATED_ZOOM", OnCheckZoomLevel);
			Map.Instance.AddEventListener( MapInputEvents.EVENT_MapEndDrag, OnCheckZoomLevel);
			Map.Instance.AddEventListener( MapInputEvents.EVENT_MapEndZoom, OnCheckZoomLevel);

			// The grade sprite is found by path, subscribed to, and then synced immediately.
			playerGrade = rootMenuRight.FindChild("LeaderboardButton").FindChild("GradeSprite").GetComponent<UISprite>();
			_gradeProvider.AddEventListener( "EVT_GRADE_CHANGED", onGradeChanged);
			onGradeChanged();
		}

		/// <summary>
		/// Central refresh. All handlers are removed first, so that only the ones for the branch
		/// chosen below stay attached.
		/// </summary>
		private void OnCheckZoomLevel()
		{
			DisabledButtonChangeView();
			teaserLabel.gameObject.SetActive(false);

			// During the linear tutorial, only the right button is shown, wired to HQ; the left
			// button gets the plain sector zoom even though it is hidden.
			if( !_tutoManager.LinearIsComplete )
			{
				goButtonChangeView_Left.SetActive(false);
				goButtonChangeView_Right.SetActive(true);

				buttonChangeView_Right.onClick.Add(onClickToHQ); 
				buttonChangeView_Left.onClick.Add(onClickToSectorZoom);    

				return;
			}

			MapZoomLevelInfoMode _infoMode = Map.Instance.GetMapInfoMode();

			// The linear tutorial is complete at this point, so this shows the left button; the
			// WORLD branch and the fall-through below hide it again.
			goButtonChangeView_Left.SetActive( _tutoManager.LinearIsComplete );

			if( _infoMode == MapZoomLevelInfoMode.TERRITORIES )
			{
				// With no territory selected, the territory under the view centre is used: the
				// negated sum of the two map offsets gives a world position, which
				// MapCoordConvert.worldToOddr turns into a tile whose id is kept. Otherwise
				// currentTerritory keeps the id from OnSelectTerritory.
				if( _mapProvider.SelectedTerritory == null )
				{
					Vector3 position = -Map.Instance.offsetFromInitialLocation - Map.Instance.worldOffset;
					currentTerritory = MapCoordConvert.worldToOddr( position ).id;
				}
				
				// Brings back the right menu, which OnClickToHQ may have hidden.
				rootMenuRight.gameObject.SetActive(true);
				SetButtonChangeViewForTerritoryZoomLevel();
				return;
			}
			else if( _infoMode == MapZoomLevelInfoMode.SECTORS )
			{
				SetButtonChangeViewForSectorZoomLevel();
				return;
			}
			else if( _infoMode == MapZoomLevelInfoMode.WORLD )
			{
				// Uses the last known location's territory, or -1 when no location is known; -1
				// sends the world setup down its no-territory branch.
				currentTerritory = _locationProvider.LastKnownPosition != null ? _locationProvider.LastKnownPosition.id : -1;
				SetButtonChangeViewForWorldZoomLevel();
				goButtonChangeView_Left.SetActive(false);
				return;
			}

			// For any other mode, both buttons and the teaser are hidden.
			teaserLabel.gameObject.SetActive(false);
			goButtonChangeView_Left.SetActive(false);
			goButtonChangeView_Right.SetActive(false);
		}

		/// <summary>
		/// Removes every delegate that this class adds to either button. The left button may carry
		/// the territory, sector, sector-with-territory or world delegate; the right one the
		/// territory, sector, centre-location or HQ delegate. onAnimationBegan also calls it, so
		/// the buttons do nothing during a transition.
		/// </summary>
		private void DisabledButtonChangeView()
		{
			buttonChangeView_Left.onClick.Remove(onClickToTerritoryZoom);
			buttonChangeView_Left.onClick.Remove(onClickToSectorZoom);
			buttonChangeView_Left.onClick.Remove(onClickToSectorZoomCenterWithTerritory);
			buttonChangeView_Left.onClick.Remove(onClickToWorldZoom);

			buttonChangeView_Right.onClick.Remove(onClickToTerritoryZoom);
			buttonChangeView_Right.onClick.Remove(onClickToSectorZoom);
			buttonChangeView_Right.onClick.Remove(onClickToSectorZoomCenterLocation);
			buttonChangeView_Right.onClick.Remove(onClickToHQ);
		}

		/// <summary>
		/// Sector mode: the left button zooms out to the world and the right one zooms to zones,
		/// and the blazon is hidden.
		/// </summary>
		private void SetButtonChangeViewForSectorZoomLevel()
		{
			containerButton_Left.SetActive(true);
			spriteChangeView_Left.spriteName = "button_zoom_world";    
			labelButton_Left.text = _localizer.GetLocalizedText("LABEL_WORLD", "WORLD");

			// Copying the sprite name into the hover, normal and pressed slots makes the button
			// show the same sprite in every state.
			buttonChangeView_Left.hoverSprite = spriteChangeView_Left.spriteName;
			buttonChangeView_Left.normalSprite = spriteChangeView_Left.spriteName;
			buttonChangeView_Left.pressedSprite = spriteChangeView_Left.spriteName;
			buttonChangeView_Left.onClick.Add(onClickToWorldZoom);
			blazon.gameObject.SetActive(false);

			spriteChangeView_Right.spriteName = "button_zoom_zones";
			buttonChangeView_Right.hoverSprite = spriteChangeView_Right.spriteName;
			buttonChangeView_Right.normalSprite = spriteChangeView_Right.spriteName;
			buttonChangeView_Right.pressedSprite = spriteChangeView_Right.spriteName;
			buttonChangeView_Right.onClick.Add(onClickToTerritoryZoom);
			labelButton_Right.text = _localizer.GetLocalizedText("LABEL_ZONES", "ZONES");

			teaserLabel.text = _localizer.GetLocalizedText("LABEL_TEASER_SECTOR", "Construct the comtruck in your HQ to unlock sectors fight");
			// The teaser shows only after the linear tutorial is done, and only while the player
			// does not own a faction vehicle.
			teaserLabel.gameObject.SetActive( !_factionsProvider.DoIOwnFactionVehicle && _tutoManager.LinearIsComplete );

			goButtonChangeView_Left.SetActive( true );
			goButtonChangeView_Right.SetActive( true );
			// Hides the RV and radar overlays that territory mode shows.
			transformRV_ButtonRight.gameObject.SetActive(false);
			transformRadar_ButtonRight.gameObject.SetActive(false);
		}

		/// <summary>
		/// World mode: the right button zooms to sectors centred on the player's location,
		/// whichever branch is taken.
		/// </summary>
		private void SetButtonChangeViewForWorldZoomLevel()
		{
			spriteChangeView_Right.spriteName = "button_zoom_sectors";
			buttonChangeView_Right.hoverSprite = spriteChangeView_Right.spriteName;
			buttonChangeView_Right.normalSprite = spriteChangeView_Right.spriteName;
			buttonChangeView_Right.pressedSprite = spriteChangeView_Right.spriteName;

			if( currentTerritory != -1 )
			{
				// The code relies on GetSectorByTerritoryId returning a sector for any id that
				// reaches this point.
				ISector sector = _sectorProvider.GetSectorByTerritoryId( currentTerritory );
				goButtonChangeView_Right.SetActive( true );
				containerButton_Left.SetActive(true);

				// The blazon is set only for a non-empty leader tag; with an empty tag, its active
				// state is left unchanged.
				if( sector.LeaderFactionTag != null && sector.LeaderFactionTag != string.Empty )
				{
					blazon.gameObject.SetActive(true);
					blazonLeader.SetData(sector.LeaderFactionBlazonId);
				}

				labelButton_Right.text = _localizer.GetLocalizedText("LABEL_SECTORS", "SECTORS");

				buttonChangeView_Right.onClick.Add(onClickToSectorZoomCenterLocation);
			}
			else
			{
				containerButton_Left.SetActive(false);
				buttonChangeView_Right.onClick.Add(onClickToSectorZoomCenterLocation);
			}

			teaserLabel.text = _localizer.GetLocalizedText("LABEL_TEASER_WORLD", "Stay tuned on Zombie Zone. Soon the world will be yours. Wait and see...");
			// The teaser appears only once the linear tutorial is done and the player has been
			// located at least once.
			teaserLabel.gameObject.SetActive( _tutoManager.LinearIsComplete && _locationProvider.HasBeenLocatedOnce );
		}

		/// <summary>
		/// Territory mode: the left button leads to sectors and the right one to HQ, with the radar
		/// and RV overlays shown.
		/// </summary>
		private void SetButtonChangeViewForTerritoryZoomLevel()
		{
			spriteChangeView_Left.spriteName = "button_zoom_sectors";
			if( currentTerritory != -1 )
			{
				ISector sector = _sectorProvider.GetSectorByTerritoryId( currentTerritory );
				containerButton_Left.SetActive(true);

				if(!string.IsNullOrEmpty(sector.LeaderFactionTag))
				{
					blazon.gameObject.SetActive(true);
					blazonLeader.SetData(sector.LeaderFactionBlazonId);
					// When the sector's leader tag equals the player's faction tag, the left
					// button switches to the variant sprite; for example, a leader tag equal to
					// MyFaction.FactionTag selects button_zoom_sectors_first.
					if(_factionsProvider.MyFaction != null && sector.LeaderFactionTag.CompareTo(_factionsProvider.MyFaction.FactionTag) == 0)
					{
						spriteChangeView_Left.spriteName = "button_zoom_sectors_first";
					}
				}
				
				// Only players who own a faction vehicle see the sector's name; other players get
				// the generic label.
				if(_factionsProvider.DoIOwnFactionVehicle)
				{
					labelButton_Left.text = sector.GetSectorName(_localizer);
				}
				else
				{
					labelButton_Left.text = _localizer.GetLocalizedText("LABEL_SECTORS", "SECTORS");
				}

				// With a known territory, the click zooms in and then selects that territory's
				// sector; without one, it zooms only.
				buttonChangeView_Left.onClick.Add(onClickToSectorZoomCenterWithTerritory);
			}
			else
			{
				containerButton_Left.SetActive(false);
				buttonChangeView_Left.onClick.Add(onClickToSectorZoom);
			}

			// The sprite states are set after the branch, so they pick up the variant sprite
			// chosen above.
			buttonChangeView_Left.hoverSprite = spriteChangeView_Left.spriteName;
			buttonChangeView_Left.normalSprite = spriteChangeView_Left.spriteName;
			buttonChangeView_Left.pressedSprite = spriteChangeView_Left.spriteName;
			goButtonChangeView_Right.SetActive( true );

			spriteChangeView_Right.spriteName = "button_zoom_hq";
			buttonChangeView_Right.hoverSprite = spriteChangeView_Right.spriteName;
			buttonChangeView_Right.normalSprite = spriteChangeView_Right.spriteName;
			buttonChangeView_Right.pressedSprite = spriteChangeView_Right.spriteName;
			buttonChangeView_Right.onClick.Add(onClickToHQ);

			labelButton_Right.text = _localizer.GetLocalizedText("LABEL_HQ", "HQ");

			// BringForward raises these overlays in NGUI draw order, so they render above the
			// button sprite.
			NGUITools.BringForward( transformRadar_ButtonRight.gameObject );
			NGUITools.BringForward( transformRV_ButtonRight.gameObject );
			transformRadar_ButtonRight.gameObject.SetActive(true);
			transformRV_ButtonRight.gameObject.SetActive(true);
			NGUITools.BringForward( transformPlus_ButtonRight.gameObject );
		}
		
		/// <summary>
		/// The icon's active state follows availability, and the pack content is loaded only when a
		/// pack is available. Collecting the welcome rewards also calls this method.
		/// </summary>
		private void OnAvailableStarterPack()
		{
			packIconGO.SetActive( _shopManager.IsStarterPackAvailable );
			if( _shopManager.IsStarterPackAvailable )
			{
				packIconGO.GetComponent<Pack>().Load();
			}
		}

		/// <summary>
		/// A purchase hides the icon immediately, without checking availability again.
		/// </summary>
		private void OnBuyStarterPack()
		{
			packIconGO.SetActive( false );
		}

		public Camera GetRootCamera()
		{
			return rootCamera;
		}

		/// <summary>
		/// Activates the UI, rebuilds the buttons and registers with the bubble and popup managers;
		/// OnDisable undoes the registration.
		/// </summary>
		public void OnEnable()
		{              
			Root.gameObject.SetActive(true);
			OnCheckZoomLevel();
            SOLDERA.UI.BubbleManager.GetInstance().AddListener(this);
			SOLDERA.UI.PopupManager.GetInstance().AddListener(this);
			HideFloatingUI();

			contextualMenu.ResetContextualMenu ();

            QuestsPanelUI.Dispose();
			
			// The left menu is looked up again after each disable, because OnDisable drops the
			// reference.
			if (null == leftMenuUI) 
			{
				leftMenuUI = SOLDERA.Map.Managers.MapManagerProvider.MapUIManagers.GetComponent<MapLeftMenuUI>();
			}
			leftMenuUI.OnEnable();

            // When returning from the troops scene with a sector payload, the sectors panel
            // reopens on that sector, restoring the saved informations flag.
            if (SceneManager.GetInstance().GetPreviousScene() == SceneType.SceneTypeTroops &&
                SceneManager.GetInstance().GetData() != null &&
                SceneManager.GetInstance().GetData() is ISector)
            {
                MapLeftMenuUI.CloseAllSidePanels();
                SectorsPanelUI sectorsPanelInstance = SectorsPanelUI.Create();
                sectorsPanelInstance.OpenInformations = SceneManager.GetInstance().sectorWasOpened;
                sectorsPanelInstance.OnSelectSector(SceneManager.GetInstance().GetData() as ISector);

                // Clearing the payload stops a later enable from reopening the panel.
                SceneManager.GetInstance().SetData(null);
            }

			loader.Hide ();

			// Registers this object as the map-scene tutorial provider; OnDisable removes it.
			TutorialPanel.Check( this, CmdTutoEventTutorialStart.TAG_SCENE_MAP );

			// The rewards callback is set only while the main linear tutorial is active; OnDisable
			// clears it.
			if( TutorialPanel.IsTutorial( TutorialId.TUT_LINEAR_MAIN ) )
			{
				TutorialPanel.OnRewards =  OnTouchTutorialRewards;
			}
		}

		/// <summary>
		/// Defaults to hiding, and returns early if Root is missing.
		/// </summary>
		private void HideStaticUI( bool hide = true )
		{
			if( Root == null )
			{
				return;
			}

			loader.Hide();

			// Showing does not look at the zoom mode; the next OnCheckZoomLevel sets the buttons
			// and teaser to match it.
			rootMenuRight.gameObject.SetActive( !hide );
			goButtonChangeView_Left.SetActive( !hide );
			goButtonChangeView_Right.SetActive( !hide );

			teaserLabel.gameObject.SetActive( !hide );

			foreach( Transform child in Root )
			{
				// A direct child named exactly Camera keeps its current active state; every other
				// direct child is toggled.
				if( child.gameObject.name != "Camera" )
				{
					child.gameObject.SetActive( !hide );
				}
			}
		}

		/// <summary>
		/// Each part is null-checked, so the method can run from OnDisable and OnDestroy during
		/// teardown.
		/// </summary>
		public void HideFloatingUI() 
		{
			if (contextualMenu != null) 
			{
				contextualMenu.UnloadContextualMenu();
			}

			if (SOLDERA.UI.BubbleManager.GetInstance() != null) 
			{
				SOLDERA.UI.BubbleManager.GetInstance().HideAllBubbles();
			}

			if( null != loader )
			{
				loader.Hide();
			}

			// Only during the unfinished linear tutorial are the left button and teaser hidden as
			// well.
			if( !_tutoManager.LinearIsComplete )
			{
				if( null != goButtonChangeView_Left )
				{
					goButtonChangeView_Left.SetActive( false );
				}
				if( null != teaserLabel && null != teaserLabel.gameObject )
				{
					teaserLabel.gameObject.SetActive( false );
				}
			}
		}

		/// <summary>
		/// Thin forwards to the contextual menu and the loader used by other map components.
		/// </summary>
		public void ShowContextualMenu(ITerritory territory)
		{
			contextualMenu.LoadContextualMenu(territory);
		}

		public void HideContextualMenu()
		{
			contextualMenu.UnloadContextualMenu();
		}

		public void ResetContextualMenu()
		{
			contextualMenu.ResetContextualMenu ();
		}

		public void ShowLoader()
		{           
			loader.Show ();
		}

		public void HideLoader()
		{   
			loader.Hide (); 
		}

		/// <summary>
		/// Runs once the zoom transition time has passed; only sector mode asks the front
		/// dispatcher for map data.
		/// </summary>
		private void onAnimationEnded()
		{  
			if( Map.Instance.GetMapInfoMode() == MapZoomLevelInfoMode.SECTORS )
			{
				_frontDispatcher.DispatchEvent("EVT_CTR_REQUEST_MAP_DATA");
			}
		}  

		/// <summary>
		/// Final step of every zoom transition: it releases the lock, restores drag and zoom, and
		/// rebuilds the button handlers. It is called through Invoke by name, so the name must stay
		/// in step with those string arguments.
		/// </summary>
		private void callCheckZoomLevel()
		{ 
			changeZoomIsAnim = false;
			Map.Instance.EnableDragAndZoom = true;
			OnCheckZoomLevel();
		}

		/// <summary>
		/// Paired with callCheckZoomLevel, which re-enables input and handlers.
		/// </summary>
		private void onAnimationBegan()
		{
			DisabledButtonChangeView();
			Map.Instance.EnableDragAndZoom = false;
		}

		/// <summary>
		/// Does not use the zoom lock: it hides bubbles, hides the right button and menu, and asks
		/// the navigation manager to switch to the HQ scene.
		/// </summary>
		public void OnClickToHQ()
		{
			if( !EnableMapUI )
			{
				return;
			}

			UIContextualBubble.HideAllContextualBubbles();

			// The navigation manager is fetched on the first HQ click and released in OnDestroy.
			if (null == navManager) 
			{
				navManager = SOLDERA.Map.Managers.MapManagerProvider.MapManagers.GetComponent<MapNavigationManager> ();
			}
            goButtonChangeView_Right.SetActive(false);
			rootMenuRight.gameObject.SetActive(false);
			navManager.GoToHQScene();
		}

		/// <summary>
		/// Zooms out to zoomLevelForWorld, centred on the player's location through MapController.
		/// With the defaults, the world zoom (3) runs for 0.5 s, and both the data request and the
		/// reactivation fire at 0.5 s.
		/// </summary>
		public void OnClickToWorldZoom()
		{
			if( !EnableMapUI )
			{
				return;
			}

			// The lazy getter can return null, so the manager is checked before reading the
			// running tutorial; this click does nothing during the sector-manage tutorial.
			if( _tutoManager != null 
			&&  _tutoManager.RunningTutorial != null 
			&&  _tutoManager.RunningTutorial.TutorialId == TutorialId.TUT_EVT_SECTORS_MANAGE )
			{
				return;
			}

			// Bubbles are hidden even when the lock below then rejects the click.
			UIContextualBubble.HideAllContextualBubbles();

			if( changeZoomIsAnim )
			{  
				return;	
			}

			// Taking the lock here makes further zoom clicks return until callCheckZoomLevel
			// releases it.
			changeZoomIsAnim = true;

			onAnimationBegan();
			Map.Instance.ZoomMap(zoomLevelForWorld, transitionTime, null);


			MapController.Instance.CenterOnCurrentLocation(true);


			Invoke("onAnimationEnded", transitionTime);
			Invoke("callCheckZoomLevel", timeBeforeReactivateSideButtons);
		}

		/// <summary>
		/// Same flow as the world zoom, but the target is zoomLevelForTerritory (default 17).
		/// </summary>
		public void OnClickToTerritoryZoom()
		{
			if( !EnableMapUI )
			{
				return;
			}

			if( _tutoManager != null 
			&&  _tutoManager.RunningTutorial != null 
			&&  _tutoManager.RunningTutorial.TutorialId == TutorialId.TUT_EVT_SECTORS_MANAGE )
			{
				return;
			}

			UIContextualBubble.HideAllContextualBubbles();

			if( changeZoomIsAnim )
			{  
				return;	
			}

			changeZoomIsAnim = true;

			onAnimationBegan();

			Map.Instance.ZoomMap(zoomLevelForTerritory, transitionTime, null);

			MapController.Instance.CenterOnCurrentLocation(true);

			Invoke("onAnimationEnded", transitionTime);
			Invoke("callCheckZoomLevel", timeBeforeReactivateSideButtons);
		}

		/// <summary>
		/// Blocked by any running tutorial, not only the sector-manage one, and it does not
		/// recentre the map.
		/// </summary>
		public void OnClickToSectorZoom()
		{   
			if( !EnableMapUI )
			{
				return;
			}

			if( _tutoManager.RunningTutorial != null )
			{
				return;
			}

			UIContextualBubble.HideAllContextualBubbles();

			if( changeZoomIsAnim )
			{  
				return;	
			}

			changeZoomIsAnim = true;

			onAnimationBegan();

			Map.Instance.ZoomMap(zoomLevelForSector, transitionTime, null);
			Invoke("onAnimationEnded", transitionTime);
			Invoke("callCheckZoomLevel", timeBeforeReactivateSideButtons);
		}

		/// <summary>
		/// Zooms to the sector level and then selects the sector that contains the current
		/// territory. There is no tutorial check here, and bubbles are hidden only after the lock
		/// is taken.
		/// </summary>
		public void OnClickToSectorZoomCenterWithTerritory()
		{
			if( !EnableMapUI )
			{
				return;
			}

			if( changeZoomIsAnim )
			{  
				return;	
			}
			changeZoomIsAnim = true;

			UIContextualBubble.HideAllContextualBubbles();

			onAnimationBegan();

			Map.Instance.ZoomMap(zoomLevelForSector, transitionTime, null);
			// The id is copied now, so a territory selection made during the transition does not
			// change which sector gets selected.
			territoryIdSave = currentTerritory;
			Invoke("DEV_invokeSelectionWithTerritory", transitionTime );
			Invoke("onAnimationEnded", transitionTime);
			Invoke("callCheckZoomLevel", timeBeforeReactivateSideButtons);
		}

		/// <summary>
		/// Callable from code: it skips the EnableMapUI check but still respects the zoom lock, and
		/// selects the given sector id after the transition.
		/// </summary>
		public void FocusOnSector( long i_sectorId )
		{
			if( changeZoomIsAnim )
			{
				return;
			}
			changeZoomIsAnim = true;

			UIContextualBubble.HideAllContextualBubbles();

			onAnimationBegan();

			Map.Instance.ZoomMap(zoomLevelForSector, transitionTime, null);
			sectorIdToSave = i_sectorId;
			Invoke("DEV_invokeSelectionWithSector", transitionTime );
			Invoke("onAnimationEnded", transitionTime);
			Invoke("callCheckZoomLevel", timeBeforeReactivateSideButtons);
		}

		/// <summary>
		/// Recentres through Map.Instance, while the world and territory zooms use MapController.
		/// </summary>
		public void OnClickToSectorZoomCenterLocation()
		{
			if( !EnableMapUI )
			{
				return;
			}

			if( changeZoomIsAnim )
			{  
				return;	
			}
			changeZoomIsAnim = true;
			UIContextualBubble.HideAllContextualBubbles();

			onAnimationBegan();

			Map.Instance.ZoomMap(zoomLevelForSector, transitionTime, null);
			Map.Instance.CenterOnCurrentLocation(true);

			Invoke("onAnimationEnded", transitionTime);
			Invoke("callCheckZoomLevel", timeBeforeReactivateSideButtons);
		}

		/// <summary>
		/// Keeps the sector object itself, so DEV_invokeSelection reads its id once the transition
		/// time has passed.
		/// </summary>
		public void OnClickToSectorZoomCenter(ISector sector)
		{
			if( !EnableMapUI )
			{
				return;
			}

			if( changeZoomIsAnim )
			{  
				return;	
			}
			changeZoomIsAnim = true;
			UIContextualBubble.HideAllContextualBubbles();

			onAnimationBegan();

			Map.Instance.ZoomMap(zoomLevelForSector, transitionTime, null);
			currentSector = sector;
			Invoke("DEV_invokeSelection", transitionTime);
			Invoke("onAnimationEnded", transitionTime);
			Invoke("callCheckZoomLevel", timeBeforeReactivateSideButtons);
		}

		/// <summary>
		/// All three selection helpers reuse the single evtSector, overwrite its id and zoom level,
		/// and report the request as a map tap.
		/// </summary>
		private void DEV_invokeSelectionWithSector()
		{
			evtSector.SectorId = sectorIdToSave;
			evtSector.ZoomLevel = zoomLevelForSector;
			MapController.Instance.RequestSelection( evtSector, MapSelectionSource.TAP_MAP );
		}

		private void DEV_invokeSelectionWithTerritory()
		{
			// The territory-to-sector lookup happens when this fires, so it reflects the
			// provider's state at that moment.
			ISector sector = _sectorProvider.GetSectorByTerritoryId( territoryIdSave );
			evtSector.SectorId = sector.SectorId;
			evtSector.ZoomLevel = zoomLevelForSector;
			MapController.Instance.RequestSelection( evtSector, MapSelectionSource.TAP_MAP );
		}

		private void DEV_invokeSelection()
		{
			evtSector.SectorId = currentSector.SectorId;
			evtSector.ZoomLevel = zoomLevelForSector;
			MapController.Instance.RequestSelection( evtSector, MapSelectionSource.TAP_MAP );
		}

		/// <summary>
		/// -1 means no territory is known; the world and territory setups check for it.
		/// </summary>
		private long currentTerritory = -1;
		private long territoryIdSave = -1;
		private long sectorIdToSave = -1;

		/// <summary>
		/// Both delays are in seconds and are passed to Invoke; transitionTime is also the ZoomMap
		/// duration.
		/// </summary>
		public float transitionTime = .5f;
		public float timeBeforeReactivateSideButtons = .5f;
		/// <summary>
		/// Zoom values passed to Map.ZoomMap for each target mode; they can be set per instance.
		/// </summary>
		public float zoomLevelForTerritory = 17;
		public float zoomLevelForSector = 9;
		public float zoomLevelForWorld = 3;
		
		/// <summary>
		/// A null payload leaves currentTerritory unchanged; the buttons are rebuilt in every case.
		/// </summary>
		public void OnSelectTerritory(IEventData eventData) 
		{
			MapEvent _mapSelectTerritoriesEvent = (MapEvent)eventData;
			if( null != _mapSelectTerritoriesEvent )
			{
				currentTerritory = _mapSelectTerritoriesEvent.TerritoryID;
			}
			OnCheckZoomLevel();
		}

		/// <summary>
		/// Floating UI is cleared before move mode starts, so no menu or bubble stays over the
		/// building.
		/// </summary>
		public void ShowMoveBuilding(ITerritory territory)
		{
			HideFloatingUI();
			MapController.Instance.StartMoveBuilding(territory);
		}

		private Plugin __plugin;
		/// <summary>
		/// Cached from Plugin.Instance on first read; a null instance is read again next time.
		/// </summary>
		private Plugin 			_plugin 		{get { if(null != __plugin) { return __plugin; } return __plugin = Plugin.Instance; } }

		private MapNavigationManager navManager;
		/// <summary>
		/// Lock taken by each zoom starter and released only by callCheckZoomLevel, so a second
		/// click within timeBeforeReactivateSideButtons is ignored.
		/// </summary>
		private bool 			changeZoomIsAnim = false;
        /// <summary>
        /// One shared event object, overwritten by each delayed selection.
        /// </summary>
        private SectorEvent     evtSector = new SectorEvent();

		/// <summary>
		/// When false, click handlers and settings return early; FocusOnSector does not read it.
		/// </summary>
		public bool 			EnableMapUI = true;

		/// <summary>
		/// A popup hides the contextual menu and every bubble.
		/// </summary>
		public void OnAppearPopup(Popup popup)
		{
			contextualMenu.UnloadContextualMenu();
			BubbleManager.GetInstance().HideAllBubbles();
		}

		/// <summary>
		/// Reopens the selected territory's flow only when no popup and no bubble remains, with the
		/// counts read at callback time.
		/// </summary>
		public void OnDisappearPopup(Popup popup)
		{
			if( _plugin == null )
			{
				return;
			}

			if( _mapProvider == null )
			{
				return;
			}

			ITerritory territory = _mapProvider.SelectedTerritory;
			MapFlowUI flowUI = SOLDERA.Map.Managers.MapManagerProvider.MapUIManagers.GetComponent<MapFlowUI>();
			if (territory != null &&
				PopupManager.GetInstance().GetPopups().Count == 0 &&
				BubbleManager.GetInstance().GetBubbles().Count == 0)
			{
				flowUI.SelectFlow( territory );
			}
			// The vehicle-constructed tutorial trigger is checked only when no popups are left.
			if( PopupManager.GetInstance().GetPopups().Count == 0 )
			{
				TutorialPanel.Check( null, CmdTutoEventTutorialStart.TAG_VEHICLE_CONSTRUCTED );
			}
		}
		
        /// <summary>
        /// Does nothing; the map reacts to the did-appear and did-disappear callbacks instead.
        /// </summary>
        public void OnWillAppearBubble(Bubble bubble)
        {   
        }

        /// <summary>
        /// A bubble that has appeared removes the contextual menu, unless that menu was never
        /// found.
        /// </summary>
        public void OnDidAppearBubble(Bubble bubble)
        {   
            if( contextualMenu == null )
            {
                return;
            }
            contextualMenu.UnloadContextualMenu();
        }

		public void OnWillDisappearBubble(Bubble bubble)
		{  
		}

		/// <summary>
		/// Uses the same reopen rule as popups, then runs a tutorial check whatever the remaining
		/// counts.
		/// </summary>
		public void OnDidDisappearBubble(Bubble bubble)
		{ 
			if( _plugin == null )
			{
				return;
			}

			if( _mapProvider == null )
			{
				return;
			}

			ITerritory territory = _mapProvider.SelectedTerritory;
			MapFlowUI flowUI = SOLDERA.Map.Managers.MapManagerProvider.MapUIManagers.GetComponent<MapFlowUI>();
			if (territory != null &&
				PopupManager.GetInstance().GetPopups().Count == 0 &&
				BubbleManager.GetInstance().GetBubbles().Count == 0)
			{
				flowUI.SelectFlow( territory );
			}
			TutorialPanel.Check();
		}

		/// <summary>
		/// Hides the header hint before showing the settings popup.
		/// </summary>
		public void OnTouchSettings( Transform transform )
		{ 
			if( !EnableMapUI )
			{
				return;
			}

			UIContextualHintHeader.Hide();
			PopupSettings popup = PopupManager.GetInstance().CreatePopupSettings();
			popup.Show();
		}
		
		/// <summary>
		/// Falls back to the icon_ranking sprite when there is no grade or the grade has no sprite
		/// id.
		/// </summary>
		private void onGradeChanged() 
		{
			global::Leaderboard.Grade.IGrade grade = _gradeProvider.GetCurrentUserGradeData();
			if( grade != null && grade.SpriteId != null )
			{
				playerGrade.spriteName = grade.SpriteId;
			}
			else
			{
				playerGrade.spriteName = "icon_ranking";
			}
		}

		/// <summary>
		/// Reverses OnEnable: it deactivates Root, clears floating UI, unregisters from bubbles and
		/// popups, disables and releases the left menu, and removes the tutorial provider and
		/// rewards callback. Map, shop and grade listeners remain until OnDestroy.
		/// </summary>
		public void OnDisable()
		{   
			if( Root != null )
			{
				Root.gameObject.SetActive(false);   
			}

			HideFloatingUI();

			if( null != contextualMenu )
			{
				contextualMenu.ResetContextualMenu ();
			}

			if (SOLDERA.UI.BubbleManager.GetInstance() != null) 
			{
				SOLDERA.UI.BubbleManager.GetInstance().RemoveListener(this);
			}

			if (SOLDERA.UI.PopupManager.GetInstance() != null) 
			{
				SOLDERA.UI.PopupManager.GetInstance().RemoveListener(this);
			}

			if (null != leftMenuUI) 
			{
				leftMenuUI.OnDisable();
				leftMenuUI = null;
			}

			TutorialPanel.RemoveProvider( this );
			TutorialPanel.OnRewards =  null;

		}

		/// <summary>
		/// Works on a copy of the provider's highlighted widgets and adds or removes the
		/// leaderboard or quests widget. Any other button index returns without changes. The
		/// Contains checks prevent duplicates; for example, enabling quests on {A} sends {A,
		/// quests}, and disabling leaderboards when it is absent sends {A} again.
		/// </summary>
		public void HighlightButton( MapButtonIndex button, bool enabled )
		{
			I_UI_HighlighterProvider highlightProvider = Plugin.Instance.UiHighlighter;
			if( highlightProvider == null )
			{
				return;
			}

			List<UIWidget> highlighted = highlightProvider.HighlightedWidgets == null ? new System.Collections.Generic.List<UIWidget>() : new System.Collections.Generic.List<UIWidget>( highlightProvider.HighlightedWidgets );

			UIWidget widget = null;
			if( button == MapButtonIndex.MapButtonLeaderboards )
			{
				widget = LeaderboardButtonWgt;
			}
			else if( button == MapButtonIndex.MapButtonQuests )
			{
				widget = QuestsButtonWgt;
			}
			else
			{
				return;
			}

			if( !enabled )
			{
				if( highlighted.Contains( widget ) )
				{
					highlighted.Remove( widget );
				}
			}
			else if( ! highlighted.Contains( widget ) )
			{
				highlighted.Add( widget );
			}

			highlightProvider.HighlightWidgets( highlighted.ToArray() ,64 );
		}

		/// <summary>
		/// Runs the OnDisable teardown first; its steps are null-guarded or reset their fields, so
		/// they can run again after Unity's own OnDisable.
		/// </summary>
		public void OnDestroy()
		{
			OnDisable();

			if( null != SOLDERA.Map.Map.Instance )
			{
				SOLDERA.Map.Map.Instance.RemoveEventListener("EVT_MAP_DID_CHANGE_LOD", OnCheckZoomLevel);
				SOLDERA.Map.Map.Instance.RemoveEventListener("EVT_MAP_END_ANIMATED_ZOOM", OnCheckZoomLevel);
				SOLDERA.Map.Map.Instance.RemoveEventListener( MapInputEvents.EVENT_MapEndDrag, OnCheckZoomLevel);
				SOLDERA.Map.Map.Instance.RemoveEventListener( MapInputEvents.EVENT_MapEndZoom, OnCheckZoomLevel);
			}

			// Listeners are removed through the backing fields, so no service is looked up just to
			// unsubscribe.
			if( __gradeProvider != null )
			{
				__gradeProvider.RemoveEventListener( "EVT_GRADE_CHANGED", onGradeChanged);
				__gradeProvider = null;
			}
			
			if( __shopManager != null )
			{
				__shopManager.RemoveEventListener( "EVT_SHOP_STARTER_PACK_IS_AVAILABLE", OnAvailableStarterPack);
				__shopManager.RemoveEventListener( "EVT_STARTER_PACK_ENDED", OnAvailableStarterPack);
				__shopManager.RemoveEventListener( "EVT_STARTER_PACK_BOUGHT", OnBuyStarterPack);
				__shopManager = null;
			}

			if( __mapProvider != null )
			{
				__mapProvider.RemoveEventListener("EVT_MAP_TERRITORY_SELECTED_CHANGED", OnSelectTerritory);
			}

			// Clearing the caches makes any later read fetch the services again from the plugin.
			__tutoManager = null;
			__transactionProvider = null;
			__factionsProvider = null;
			__mapProvider = null;
			__localizer = null;
			__frontDispatcher = null;

			__locationProvider = null;
			 
			navManager = null;
		}

		/// <summary>
		/// Acts only while the main linear tutorial is at its free-rewards step, and then opens the
		/// welcome rewards popup wired to OnCollectWelcomeRewards.
		/// </summary>
		public void OnTouchTutorialRewards( TutorialPanel tutorialPanel )
		{
			if( !TutorialPanel.IsTutorial( TutorialId.TUT_LINEAR_MAIN ) )
			{
				return;
			}
			
			if( TutorialPanel.GetTutorialManager().LinearCurrentStep.Type != TutorialsLinearStepType.STEP_DISPLAY_WINDOW_FREE_REWARDS )
			{
				return;
			}
		
			PopupWelcomeRewards popup = SOLDERA.UI.PopupManager.GetInstance().CreatePopupWelcomeRewards();
			popup.OnCollect = OnCollectWelcomeRewards;
		}
		
		/// <summary>
		/// Plays the harvest sound, applies the tutorial's welcome reward transaction, closes the
		/// popup, checks the map-scene tutorial trigger again and resyncs the pack icon.
		/// </summary>
		public void OnCollectWelcomeRewards(Popup popup)
		{
			SoundFxManager.Instance.PlaySound(SoundIds.HARVEST_SC_ON);
			_transactionProvider.ExecuteTransactionAndGetRemainder(_tutoManager.LinearWelcomeReward , true, false);
			popup.Hide();
			TutorialPanel.Check( null, CmdTutoEventTutorialStart.TAG_SCENE_MAP );
			OnAvailableStarterPack();
		}

		/// <summary>
		/// Returns true for each listed pair and null for everything else; it never returns false.
		/// </summary>
		public bool? GetHintsVisibility( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_CONTEXTUAL_MIXER ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_VEHICLE_ACCELERATE ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SCOUT_SHOW_ZONE ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_LINEAR_END ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SCOUT_ACCELERATE ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_POPUP_BULK_PACK ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_GO_SECTORS_ZOOM_OUT_BUTTON ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_POPUP_QUESTS ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_IRL_TIME_SPENT_ZONE ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_FREE_REWARDS_BUTTON ) { return true; }
			if( id == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.STEP_EVT_QUEST_ACTION_SHORTCUT ) { return true; }
			if( id == TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return true; }
			if( id == TutorialId.TUT_EVT_NEST && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return true; }
			if( id == TutorialId.TUT_EVT_CHAT && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return true; }
			if( id == TutorialId.TUT_EVT_SECTORS_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return true; }
			if( id == TutorialId.TUT_EVT_SECTORS_VIEW && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return true; }
			if( id == TutorialId.TUT_EVT_SECTORS_MANAGE && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return true; }
			return null;
		}

		/// <summary>
		/// Positions come from the NGUI screen boundary. With a bottom edge at -320, the linear-end
		/// hint sits at y = -170; the quest shortcut hint is 275 in from the left edge and 155 down
		/// from the top.
		/// </summary>
		public Vector3? GetHintsPoisition( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_LINEAR_END )
			{
				Boundary boundary = NGUIUtility.GetInstance().GetScreenBoundary();
				// The two-argument Vector3 constructor sets z to 0.
				return new Vector3( float.MaxValue, boundary.bottom + 150 );
			}

			if( id == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.STEP_EVT_QUEST_ACTION_SHORTCUT )
			{
				Boundary boundary = NGUIUtility.GetInstance().GetScreenBoundary();
				return new Vector3( boundary.left + 275, boundary.top - 155, 0.0f );
			}

			return null;
		}
		
		/// <summary>
		/// Button visibility and the 0.30 s delay below cover the same three pairs.
		/// </summary>
		public bool? GetHintsButtonVisibility( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_LINEAR_END ) { return true; }
			if( id == TutorialId.TUT_EVT_NEST && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return true; }
			if( id == TutorialId.TUT_EVT_SECTORS_VIEW && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return true; }

			return null;
		}

		public float? GetHintsButtonDelay( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_LINEAR_END ) { return 0.30f; }
			if( id == TutorialId.TUT_EVT_NEST && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return 0.30f; }
			if( id == TutorialId.TUT_EVT_SECTORS_VIEW && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return 0.30f; }

			return null;
		}

		/// <summary>
		/// Most listed pairs get the full screen width; the leagues unlock hint gets 65%, truncated
		/// by the int cast, so a width of 1136 gives 738.
		/// </summary>
		public int? GetHintsMaxWidth( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_LINEAR_END ) { return (int)NGUIUtility.GetInstance().GetScreenSize().width; }
			if( id == TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return (int)( NGUIUtility.GetInstance().GetScreenSize().width * 0.65f ); }
			if( id == TutorialId.TUT_EVT_CHAT && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return (int)NGUIUtility.GetInstance().GetScreenSize().width; }
			if( id == TutorialId.TUT_EVT_NEST && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return (int)NGUIUtility.GetInstance().GetScreenSize().width; }
			if( id == TutorialId.TUT_EVT_SECTORS_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return (int)NGUIUtility.GetInstance().GetScreenSize().width; }
			if( id == TutorialId.TUT_EVT_SECTORS_VIEW && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return (int)NGUIUtility.GetInstance().GetScreenSize().width; }
			if( id == TutorialId.TUT_EVT_SECTORS_MANAGE && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return (int)NGUIUtility.GetInstance().GetScreenSize().width; }
			return null;
		}

		/// <summary>
		/// Every listed pair aligns right; unlisted pairs return null.
		/// </summary>
		public UIContextualHints.Alignment? GetHintsAlignment( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_LINEAR_END ) { return UIContextualHints.Alignment.Right; }
			if( id == TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return UIContextualHints.Alignment.Right; }
			if( id == TutorialId.TUT_EVT_NEST && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return UIContextualHints.Alignment.Right; }
			if( id == TutorialId.TUT_EVT_CHAT && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return UIContextualHints.Alignment.Right; }
			if( id == TutorialId.TUT_EVT_SECTORS_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return UIContextualHints.Alignment.Right; }
			if( id == TutorialId.TUT_EVT_SECTORS_VIEW && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return UIContextualHints.Alignment.Right; }
			if( id == TutorialId.TUT_EVT_SECTORS_MANAGE && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return UIContextualHints.Alignment.Right; }
			return null;
		}

		/// <summary>
		/// Targets are mostly found by child name under the side menus, or come from the contextual
		/// menus.
		/// </summary>
		public Transform GetFocusTransform( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_CONTEXTUAL_MIXER)
			{
				return rootMenuBottom.FindChild("ButtonChangeViewRight");
			}

			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_VEHICLE_ACCELERATE )
			{
				return contextualMenu.GetAccelerateButton();
			}

			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SCOUT_ACCELERATE )
			{
				return contextualMenu.GetAccelerateButton();
			}

			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_POPUP_BULK_PACK )
			{
				return contextualMenu.GetRecruitButton();
			}

			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_POPUP_QUESTS )
			{
				return contextualMenu.GetAccelerateButton();
			}
			
			// When no tutorial panel instance exists, this step falls through the remaining checks
			// and ends with null.
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_FREE_REWARDS_BUTTON )
            {
                TutorialPanel tutorialPanel = TutorialPanel.GetInstance();
                if( tutorialPanel != null )
                {
                    return tutorialPanel.GetProgession().GetRewardsButton();
                }
            }

			if( id == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.STEP_EVT_QUEST_ACTION_SHORTCUT )
			{
				return rootMenuLeft.FindChild("QuestListButton");
			}

			if( id == TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT )
			{
				return rootMenuRight.FindChild("LeaderboardButton");
			}

			if( id == TutorialId.TUT_EVT_CHAT && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT )
			{
				return rootMenuLeft.FindChild("ChatButton");
			}

			if( id == TutorialId.TUT_EVT_SECTORS_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT )
			{
				return buttonChangeView_Left.transform;
			}

			if( id == TutorialId.TUT_EVT_SECTORS_MANAGE && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT )
			{
				return ContextualMenu.Instance.GetButtonTransform( ContextualMenu.eButtonType.MANAGE_SECTOR );
			}

			return null;
		}
		
		/// <summary>
		/// The three zone-focused linear steps share the tile from the map provider; GetFocusSize
		/// gives them a 160 by 160 area.
		/// </summary>
		public ITileCoordQr GetFocusTileCoordinate( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN )
			{
				if( step.Type == TutorialsLinearStepType.STEP_DISPLAY_IRL_TIME_SPENT_ZONE ||
					step.Type == TutorialsLinearStepType.STEP_SCOUT_SHOW_ZONE ||
					step.Type == TutorialsLinearStepType.STEP_GO_SECTORS_ZOOM_OUT_BUTTON )
				{
					return _mapProvider.LinearTutorialTerrQr;
				}
			}

			return null;
		}

		/// <summary>
		/// No step of this provider supplies a focus position.
		/// </summary>
		public Vector3? GetFocusPosition( TutorialId id, ITutorialLinearStep step )
		{
			return null;
		}

		public Size? GetFocusSize( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN )
			{
				if( step.Type == TutorialsLinearStepType.STEP_DISPLAY_IRL_TIME_SPENT_ZONE ||
					step.Type == TutorialsLinearStepType.STEP_SCOUT_SHOW_ZONE ||
					step.Type == TutorialsLinearStepType.STEP_GO_SECTORS_ZOOM_OUT_BUTTON )
				{
					return new Size() { height = 160, width = 160 };	
				}
			}

			return null;
		}

		public float? GetFocusDelay( TutorialId id, ITutorialLinearStep step )
		{
			return null;
		}

		public Transform GetHighlightTransform( TutorialId id, ITutorialLinearStep step )
		{
			return null;
		}

		/// <summary>
		/// Returns a rotation in degrees for each listed pair; unlisted pairs return null.
		/// </summary>
		public float? GetArrowRotation( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_CONTEXTUAL_MIXER ) { return 270.0f; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_VEHICLE_ACCELERATE ) { return 180.0f; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SCOUT_SHOW_ZONE ) { return 270.0f; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SCOUT_ACCELERATE ) { return 180.0f; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_POPUP_BULK_PACK ) { return 180.0f; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_GO_SECTORS_ZOOM_OUT_BUTTON ) { return 270.0f; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_POPUP_QUESTS ) { return 180.0f; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_IRL_TIME_SPENT_ZONE ) { return 180.0f; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_FREE_REWARDS_BUTTON ) { return 135.0f; }
			if( id == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.STEP_EVT_QUEST_ACTION_SHORTCUT ) { return 135.0f; }
			if( id == TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return 45; }
			if( id == TutorialId.TUT_EVT_CHAT && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return 225; }
			if( id == TutorialId.TUT_EVT_SECTORS_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return 225; }
			if( id == TutorialId.TUT_EVT_SECTORS_MANAGE && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return 225; }
			return null;
		}

		public string GetArrowText( TutorialId id, ITutorialLinearStep step )
		{
			return null;
		}

		/// <summary>
		/// For the main linear tutorial, progression is shown on every listed step except the
		/// linear end; the listed event tutorials hide it.
		/// </summary>
		public bool? GetProgressionVisibility( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_CONTEXTUAL_MIXER ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_VEHICLE_ACCELERATE ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SCOUT_SHOW_ZONE ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_LINEAR_END ) { return false; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SCOUT_ACCELERATE ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_POPUP_BULK_PACK ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_GO_SECTORS_ZOOM_OUT_BUTTON ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_POPUP_QUESTS ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_IRL_TIME_SPENT_ZONE ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_FREE_REWARDS_BUTTON ) { return true; }
			if( id == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.STEP_EVT_QUEST_ACTION_SHORTCUT ) { return false; }
			if( id == TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return false; }
			if( id == TutorialId.TUT_EVT_NEST && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return false; }
			if( id == TutorialId.TUT_EVT_CHAT && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return false; }
			if( id == TutorialId.TUT_EVT_SECTORS_UNLOCK && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return false; }
			if( id == TutorialId.TUT_EVT_SECTORS_VIEW && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return false; }
			if( id == TutorialId.TUT_EVT_SECTORS_MANAGE && step.Type == TutorialsLinearStepType.STEP_EVT_DISPLAY_HINT ) { return false; }
			return null;
		}

		public bool? GetMeetConditions( TutorialId id, ITutorialLinearStep step )
		{
			return null;
		}

		/// <summary>
		/// Only the two accelerate steps and the quests popup step report an action callback.
		/// </summary>
		public bool? GetActionCallback( TutorialId id, ITutorialLinearStep step )
		{
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_VEHICLE_ACCELERATE ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_SCOUT_ACCELERATE ) { return true; }
			if( id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.STEP_DISPLAY_POPUP_QUESTS ) { return true; }
			return null;
		}

		/// <summary>
		/// A tutorial load is handled as a step change with no previous step.
		/// </summary>
		public void OnLoadTutorial( TutorialId id, ITutorialLinearStep step )
		{
			OnChangeTutorialStep( id, step, null );
		}

		/// <summary>
		/// The buttons are rebuilt first. During the main linear tutorial, only the bottom menu
		/// shows, and only on the contextual mixer step; any other tutorial shows all menus.
		/// </summary>
		public void OnChangeTutorialStep( TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep )
		{
			OnCheckZoomLevel();

			if( id == TutorialId.TUT_LINEAR_MAIN )
			{
				if( currentStep.Type == TutorialsLinearStepType.STEP_DISPLAY_CONTEXTUAL_MIXER )
				{
					ShowSideMenus( false, false, true );
				}
				else
				{
					ShowSideMenus( false, false, false );
				}
			}
			else
			{
				ShowSideMenus( true, true, true );
			}
		}

		/// <summary>
		/// Finishing any tutorial shows all three side menus; ShowSideMenus still hides the pack
		/// icon if the linear tutorial is incomplete.
		/// </summary>
		public void OnCompleteTutorial( TutorialId id )
		{
			ShowSideMenus( true, true, true );
		}
	}
}
