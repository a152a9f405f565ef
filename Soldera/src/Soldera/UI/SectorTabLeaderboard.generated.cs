/*
 * Shows a sector's faction leaderboard in a scroll view. Awake caches the core plugin, finds child
 * transforms by name, sets the fixed localized labels and registers this object as the container's
 * row provider. OnSelect runs OnLoadMain: if the sector provider returns full details, OnLoadItems
 * builds the rows; otherwise a loading animation shows and listeners for refresh success and
 * failure are added. Success reruns OnLoadMain, while failure switches the loader to an error
 * message with a retry button that reruns it too. OnDeselect unloads the rows and OnDestroy
 * removes both listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLDERA.UI
{
	public class SectorTabLeaderboard : SectorTab, UIScrollViewContainerChildProvider
	{
		//Start generating
		private Com.NordeVo.Core.Plugin plugin;
		#pragma warning disable 0414 // Unused variable warning
		private UnityEngine.Transform rootChild;
		private UnityEngine.Transform mainTransform;
		private UnityEngine.Transform mainRewardTableButton;
		private UILabel mainExplanationLabel;
		private UnityEngine.Transform loaderTransform;
		/// <summary>
		/// One Size instance returned by every GetChildSize call; only its height is written.
		/// </summary>
		private SOLDERA.Primitive.Size reusableSize = SOLDERA.Primitive.Size.Zero();
		private UnityEngine.Transform tabContainerChild;
		private UIScrollView mainScrollView;
		private UIScrollViewContainer mainScrollViewContainer;
		private SOLDERA.Map.ISector sector;
		private SOLDERA.Map.ISector fullSector;
		#pragma warning restore 0414 // Reenable unused variable warning

		private Transform loaderAnimation;
		
		private Transform loaderMessage;
		
		private Transform loaderButton;

		public override void Awake()
		{
			base.Awake ();
			// Set first because the provider properties at the end of the class resolve through
			// this field and would throw if read before it is set.
			plugin = Com.NordeVo.Core.Plugin.Instance;
			this.rootChild = base.gameObject.transform;
			this.tabContainerChild = this.rootChild.FindChild ("TabContainer");
			this.mainTransform = this.tabContainerChild.FindChild ("Main");
			this.mainExplanationLabel = this.mainTransform.FindChild("Explanation").GetComponent<UILabel>();
			this.mainRewardTableButton = this.mainTransform.FindChild ("RewardTableButton");
			this.loaderTransform = this.tabContainerChild.FindChild ("Loader");
			this.loaderAnimation = this.loaderTransform.FindChild ("Animation");
			this.loaderMessage = this.loaderTransform.FindChild ("Message");
			this.loaderButton = this.loaderTransform.FindChild ("Button");
			this.mainScrollView = this.mainTransform.GetComponentInChildren<UIScrollView> ();
			// The container is searched for under the scroll view, not under the main transform
			// directly.
			this.mainScrollViewContainer = this.mainScrollView.GetComponentInChildren<UIScrollViewContainer> ();
			this.mainScrollViewContainer.SetChildrenProvider (this);

			string localizedTitle = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_LEADERBOARD_TITLE", "Sector leaderboard");
			this.SetTitle(localizedTitle);

			this.loaderMessage.GetComponent<UILabel> ().text = this._localizer.GetLocalizedText ("ERROR_OCCURED", "Error occured.");
			this.loaderButton.GetComponentInChildren<UILabel> ().text = this._localizer.GetLocalizedText ("BUTTON_RETRY", "RETRY");
		
			this.mainExplanationLabel.text = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_LEADERBOARD_EXPLANATION", "CONQUER THIS SECTOR TO WIN BONUSES");
			this.mainRewardTableButton.GetComponentInChildren<UILabel>().text = this._localizer.GetLocalizedText("BUTTON_REWARD_TABLE", "REWARDS");
			//End generating
		}
		
		public override void OnLoad ()
		{
			//Start generating
			base.OnLoad();
			//End generating
		}
	
		//Start generating

		public void ShowLoader(bool isRetry)
		{
			this.mainTransform.gameObject.SetActive (false);
			this.loaderTransform.gameObject.SetActive (true);
			if (isRetry) {
				this.loaderMessage.gameObject.SetActive(true);
				this.loaderButton.gameObject.SetActive(true);
				this.loaderAnimation.gameObject.SetActive(false);
			} else {
				this.loaderMessage.gameObject.SetActive(false);
				this.loaderButton.gameObject.SetActive(false);
				this.loaderAnimation.gameObject.SetActive(true);
			}
		}

		public void OnLoadMain()
		{
			SOLDERA.Map.ISector sector = this.GetData () as SOLDERA.Map.ISector;
			
			this.sector = sector;
			// A null result sends control to the loader branch until one of the two sector events
			// fires.
			this.fullSector = this._sectorProvider.RequestFullDetailsForSector (sector.SectorId, false);
			
			if (this.fullSector != null) {
				this.mainTransform.gameObject.SetActive (true);
				this.loaderTransform.gameObject.SetActive (false);
				this.OnLoadItems();
			} else {
				this.ShowLoader(false);	
				// Each handler is removed before it is added again, so a retry after an earlier
				// miss does not register the same handler twice.
				this.sector.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
				this.sector.AddEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
				this.sector.RemoveEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", this.OnErrorSector);
				this.sector.AddEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", this.OnErrorSector);
			}
		}
		
		public void OnLoadItems()
		{
			// The visibility switch is repeated here so that OnLoadItems gives the same result
			// when called on its own.
			this.mainTransform.gameObject.SetActive (true);
			this.loaderTransform.gameObject.SetActive (false);
			IList<object> items = new List<object> ();			
			// Factions are taken in the enumerator's order; the separator check below compares
			// each one with the one before it.
			IEnumerator<SOLDERA.Map.IFactionOnSector> it = this.fullSector.LeaderboardFactions;
			SOLDERA.Map.IFactionOnSector foS = null;
			while (it.MoveNext()) {
				SOLDERA.Map.IFactionOnSector currentFoS = (SOLDERA.Map.IFactionOnSector)it.Current;

				// A separator row is inserted wherever the rank index rises by more than one from
				// the previous faction; ranks 1, 2, 3, 10 give items 1, 2, 3, SEPARATOR, 10. The
				// first faction never gets one because foS is still null.
				if (foS != null && (currentFoS.FoSRankIndex - foS.FoSRankIndex) > 1) {
					items.Add ("SEPARATOR");
				}
				
				items.Add (currentFoS);
				foS = currentFoS;
			}
			this.mainScrollViewContainer.Load (items);
			items.Clear ();
		}
		
		public void OnUnloadItems()
		{
			this.mainScrollViewContainer.Unload ();
		}
		
		public void OnRefreshSector()
		{
			// Both listeners are dropped because only one of the two events answers a request.
			this.sector.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
			this.sector.RemoveEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", this.OnErrorSector);
			//Assume a positive result
			this.OnLoadMain();
		}

		public void OnErrorSector()
		{
			this.sector.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
			this.sector.RemoveEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", this.OnErrorSector);
			// Removes both listeners, then shows the error message and retry button instead of the
			// animation.
			this.ShowLoader(true);
		}
		
		public void OnTouchRefresh(UnityEngine.Transform transform)
		{
			// Retry reruns the whole load, which shows the animation again and registers both
			// listeners again if details are still missing.
			this.OnLoadMain();
		}
		
		public void OnTouchRewardTable(UnityEngine.Transform transform)
		{
			PopupManager.GetInstance ().CreatePopupSectorRewardTable();
		}
		
		//End generating
		
		public override void OnSelect ()
		{
			//Start generating
			base.OnSelect ();
			//End generating

			this.OnLoadMain();
		}

		public override void OnDeselect ()
		{
			//Start generating
			base.OnDeselect ();
			//End generating

			this.OnUnloadItems();
		}

		public override void OnDestroy ()
		{
			if (this.sector != null) {
				this.sector.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", this.OnRefreshSector);
				this.sector.RemoveEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", this.OnErrorSector);
			}
			//Start generating
			base.OnDestroy ();
			//End generating

		}
		
		//Implemented functions from UIScrollViewContainerChildProvider
		public long GetChildID(object data, int index)
		{
			return 0;
		}
		
		public SOLDERA.Primitive.Size GetChildSize(object data, int index)
		{
			//Reuse object because this function is called a lot and must not create garbage
			this.reusableSize.height = SectorLeaderboardItemUI.HEIGHT;
			// Separator rows get the leaderboard item height as well, since data is not checked
			// here.
			return this.reusableSize;
		}
		
		public int GetChildOffset(object data, int index)
		{
			// The same spacing of 5 is used for every row, separators included.
			return 5;
		}
		
		public UnityEngine.Transform GetChildTransform(object data, int index)
		{
			// Any string containing SEPARATOR takes the separator prefab; every other item, such
			// as the IFactionOnSector entries, takes the leaderboard item prefab.
			if (data is string && ((string)data).IndexOf("SEPARATOR") >= 0) {
				return SOLDERA.Utility.PoolUtility.GetInstance ().Pool (ZZConstants.FILENAME_LEADERBOARD_SEPARATOR_PREFAB).transform;
			} else {
				return SOLDERA.Utility.PoolUtility.GetInstance ().Pool (ZZConstants.FILENAME_SECTOR_LEADERBOARD_ITEM_UI_PREFAB).transform;
			}
		}
		
		public void OnChildAppear(SOLDERA.Map.UIScrollViewContainerChild child, int index)
		{
		}
		
		public void OnChildDisappear(SOLDERA.Map.UIScrollViewContainerChild child, int index)
		{
		}
		//Dependency injection helper generated code
		private Com.NordeVo.Localization.ILocalizer __localizer;
		private Com.NordeVo.Localization.ILocalizer _localizer
		{
			get
			{
				if(__localizer != null)
					return __localizer;
				// Resolved through the plugin cached in Awake on first use, then cached; a null
				// result is looked up again on the next access.
				return __localizer = plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
			}
		}
		//Dependency injection helper generated code
		public Faction.IFactionsProvider __factionsProvider;
		private Faction.IFactionsProvider _factionsProvider
		{
			get
			{
				if(__factionsProvider != null)
					return __factionsProvider;
				return __factionsProvider = plugin.GetGameActor<Faction.IFactionsProvider>();
			}
		}
		//Dependency injection helper generated code
		private SOLDERA.Map.ISectorProvider __sectorProvider;
		private SOLDERA.Map.ISectorProvider _sectorProvider
		{
			get
			{
				if(__sectorProvider != null)
					return __sectorProvider;
				return __sectorProvider = plugin.GetGameActor<SOLDERA.Map.ISectorProvider>();
			}
		}
		//End generating
	}
}
