/*
 * Shows a sector's faction leaderboard in a popup scroll list, with a loader panel while the
 * sector's full details are fetched. Load sets the title and calls OnLoadLeaderboard, which asks
 * the sector provider for full details. If they come back, the rows are built at once; otherwise a
 * spinner shows and the popup waits for the sector's refresh-done or refresh-failed event. A
 * failure switches the loader to a message and a retry button, and retry runs the same load again.
 * As the scroll container's child provider, the class also supplies each row's prefab, height and
 * spacing.
 */
namespace SOLDERA.UI
{
		using Chat;
		using Com.NordeVo.Calls.Dto;
		using Com.NordeVo.Core;
		using Com.NordeVo.Core.Event;
		using Com.NordeVo.Localization;
		using Faction;
		using SOLDERA.Map;
		using SOLDERA.Primitive;
		using SOLDERA.Utility;
		using System;
		using System.Collections.Generic;
		using UnityEngine;

		public class PopupSectorLeaderboard : PopupBasic, UIScrollViewContainerChildProvider
		{
			private Plugin plugin;
			private Transform root;
			private Transform mainTransform;
			private UIScrollView mainScrollView;
			private UIScrollViewContainer mainScrollViewContainer;
			private Transform loaderTransform;
			private Transform loaderAnimation;
			private Transform loaderMessage;
			private Transform loaderButton;
			private ISector sector;
			/// <summary>
			/// Full details returned by the sector provider; a null result routes OnLoadLeaderboard
			/// to the loader branch.
			/// </summary>
			private ISector fullSector;
			/// <summary>
			/// One Size instance returned by every GetChildSize call, with its height overwritten
			/// on each call.
			/// </summary>
			private Size reusableSize = Size.Zero();

			public void Start()
			{
				return;
			}

			public override void Awake()
			{
				base.Awake();
				// plugin is read by the lazy _localizer getter, so Awake must run before Load asks
				// for the localized title.
				this.plugin = Plugin.Instance;
				this.root = base.gameObject.transform;
				this.mainTransform = NGUIUtility.GetInstance().Find(this.root, "Main");
				this.mainScrollView = (this.mainTransform.GetComponentInChildren(typeof(UIScrollView)) as UIScrollView);
				this.mainScrollViewContainer = (this.mainScrollView.GetComponentInChildren(typeof(UIScrollViewContainer)) as UIScrollViewContainer);
				// Registers this popup as the container's child provider, so the GetChild* and
				// OnChild* methods below decide how each row is built.
				this.mainScrollViewContainer.SetChildrenProvider(this);
				this.loaderTransform = NGUIUtility.GetInstance().Find(this.root, "Loader");
				this.loaderAnimation = this.loaderTransform.FindChild("Animation");
				this.loaderMessage = this.loaderTransform.FindChild("Message");
				this.loaderButton = this.loaderTransform.FindChild("Button");
				return;
			}

			public override void Show()
			{
				base.Show();
				return;
			}

			public override void Load()
			{
				base.Load();
				string title = this._localizer.GetLocalizedText("SECTORS_PANEL_TAB_LEADERBOARD_TITLE", "Sector Leaderboard");
				this.SetTitle(title);
				this.OnLoadLeaderboard();
				return;
			}

			/// <summary>
			/// With retry false, only the spinner shows; with retry true, the spinner hides and the
			/// message and button appear so the user can reach OnTouchRetry.
			/// </summary>
			public void OnShowLoader(bool retry)
			{
				this.mainTransform.gameObject.SetActive(false);
				this.loaderTransform.gameObject.SetActive(true);
				if (!retry)
				{
					this.loaderMessage.gameObject.SetActive(false);
					this.loaderButton.gameObject.SetActive(false);
					this.loaderAnimation.gameObject.SetActive(true);
				}
				else
				{
					this.loaderMessage.gameObject.SetActive(true);
					this.loaderButton.gameObject.SetActive(true);
					this.loaderAnimation.gameObject.SetActive(false);
				}
				return;
			}

			public void OnHideLoader()
			{
				this.mainTransform.gameObject.SetActive(true);
				this.loaderTransform.gameObject.SetActive(false);
				return;
			}

			public void OnLoadLeaderboard()
			{
				// The popup's data must be an ISector, because its SectorId picks the details to
				// request.
				ISector sectorData = this.GetData() as ISector;
				this.sector = sectorData;
				this.fullSector = this._sectorProvider.RequestFullDetailsForSector(this.sector.SectorId, false);
				// Removing before adding means repeated loads from refresh or retry don't leave a
				// second registration, provided the dispatcher matches listeners by delegate
				// equality.
				this.sector.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", new EventListener(this.OnRefreshSector));
				this.sector.AddEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", new EventListener(this.OnRefreshSector));
				if (this.fullSector != null)
				{
					this.mainTransform.gameObject.SetActive(true);
					this.loaderTransform.gameObject.SetActive(false);
					this.OnLoadItems();
				}
				else
				{
					this.OnShowLoader(false);
					// The failure listener is registered only when details were missing and a
					// fetch is pending.
					this.sector.RemoveEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", new EventListener(this.OnErrorSector));
					this.sector.AddEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", new EventListener(this.OnErrorSector));
				}
				return;
			}

			public void OnLoadItems()
			{
				this.mainTransform.gameObject.SetActive(true);
				this.loaderTransform.gameObject.SetActive(false);
				IList<object> items = new List<object>();
				IEnumerator<IFactionOnSector> enumerator = this.fullSector.LeaderboardFactions;
				IFactionOnSector previous = null;
				while (enumerator.MoveNext())
				{
					IFactionOnSector item = enumerator.Current;
					// A "SEPARATOR" string is inserted wherever consecutive rank indices jump by
					// more than one; for example, ranks 1, 2, 3, 7 give rows 1, 2, 3, separator,
					// 7.
					if (previous != null && item.FoSRankIndex - previous.FoSRankIndex > 1)
					{
						items.Add("SEPARATOR");
					}
					items.Add(item);
					previous = item;
				}
				this.mainScrollViewContainer.Load(items);
				items.Clear();
				return;
			}

			public void OnUnloadItems()
			{
				this.mainScrollViewContainer.Unload();
				return;
			}

			/// <summary>
			/// Runs when full details arrive; reloading then finds fullSector set and builds the
			/// rows.
			/// </summary>
			public void OnRefreshSector()
			{
				this.OnLoadLeaderboard();
				return;
			}

			public void OnErrorSector()
			{
				// Both listeners are dropped so a late event can't rebuild the list; the retry
				// button calls OnLoadLeaderboard, which registers them again.
				this.sector.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", new EventListener(this.OnRefreshSector));
				this.sector.RemoveEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", new EventListener(this.OnErrorSector));
				this.OnShowLoader(true);
				return;
			}

			public void OnTouchRetry(Transform transform)
			{
				this.OnLoadLeaderboard();
				return;
			}

			/// <summary>
			/// Fetches the localizer from the plugin on first use and returns the cached one on
			/// later reads.
			/// </summary>
			private ILocalizer _localizer
			{
				get
				{
					if (this.__localizer != null)
					{
						return this.__localizer;
					}
					else
					{
						return this.__localizer = this.plugin.GetGameActor<ILocalizer>();
					}
				}
			}

			private ILocalizer __localizer;

			private IMapLogicProvider _mapLogicProvider
			{
				get
				{
					if (this.__mapLogicProvider != null)
					{
						return this.__mapLogicProvider;
					}
					else
					{
						return this.__mapLogicProvider = this.plugin.GetGameActor<IMapLogicProvider>();
					}
				}
			}

			private IMapLogicProvider __mapLogicProvider;

			private IFactionsProvider _factionsProvider
			{
				get
				{
					if (this.__factionsProvider != null)
					{
						return this.__factionsProvider;
					}
					else
					{
						return this.__factionsProvider = this.plugin.GetGameActor<IFactionsProvider>();
					}
				}
			}

			public IFactionsProvider __factionsProvider;

			private ISectorProvider _sectorProvider
			{
				get
				{
					if (this.__sectorProvider != null)
					{
						return this.__sectorProvider;
					}
					else
					{
						return this.__sectorProvider = Plugin.Instance.GetGameActor<ISectorProvider>();
					}
				}
			}

			private ISectorProvider __sectorProvider;

			public IEventDispatcher frontDispatcher;

			public long GetChildID(object data, int index)
			{
				return 0;
			}

			public Size GetChildSize(object data, int index)
			{
				// Every row, separators included, gets the item row's height.
				this.reusableSize.height = SectorLeaderboardItemUI.HEIGHT;
				return this.reusableSize;
			}

			public int GetChildOffset(object data, int index)
			{
				// Fixed gap of 5 between every pair of rows.
				return 5;
			}

			public override void OnDestroy()
			{
				// Removes the listeners so the sector's later events don't call into this
				// destroyed popup; sector is still null if no load ran.
				if (this.sector != null)
				{
					this.sector.RemoveEventListener("EVT_SECTOR_DID_REFRESH_FULL_DETAILS", new EventListener(this.OnRefreshSector));
					this.sector.RemoveEventListener("EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED", new EventListener(this.OnErrorSector));
				}
				base.OnDestroy();
				return;
			}

			public Transform GetChildTransform(object data, int index)
			{
				// Strings containing "SEPARATOR", as inserted by OnLoadItems, get the separator
				// prefab; every other entry, an IFactionOnSector, gets the leaderboard item prefab
				// from the pool.
				if (data is string && ((string)data).IndexOf("SEPARATOR") >= 0)
				{
					return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_LEADERBOARD_SEPARATOR_PREFAB).transform;
				}
				return PoolUtility.GetInstance().Pool(ZZConstants.FILENAME_SECTOR_LEADERBOARD_ITEM_UI_PREFAB).transform;
			}

			public void OnChildAppear(UIScrollViewContainerChild child, int index)
			{
				return;
			}

			/// <summary>
			/// Caches the plugin's front dispatcher on first read.
			/// </summary>
			private IEventDispatcher FrontDispatcher
			{
				get
				{
					if (this.frontDispatcher != null)
					{
						return this.frontDispatcher;
					}
					else
					{
						return this.frontDispatcher = this.plugin.FrontDispatcher;
					}
				}
			}

			public void OnTouchContextualBubbleBackground(UIContextualBubble bubble)
			{
				return;
			}

			public void OnChildDisappear(UIScrollViewContainerChild child, int index)
			{
				return;
			}
		}
}
