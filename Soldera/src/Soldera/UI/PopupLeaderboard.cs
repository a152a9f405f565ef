/*
 * Shows a leaderboard popup with three tabs and answers tutorial-panel queries for it. Awake gets
 * a localized title and finds the league, faction and player tabs among the popup's children. Show
 * dispatches a stop-requesting event for the world leaderboard, loads the tabs, selects the league
 * tab if it exists and schedules a tutorial check a quarter second later. As a tutorial provider
 * it gives answers only for the explain-league step of the leagues-popup tutorial and returns null
 * for everything else. OnDestroy cancels the pending check, hides contextual bubbles, unregisters
 * from the tutorial panel and dispatches the same stop event as Show.
 */
namespace SOLDERA.UI
{
	using UnityEngine;
	using Com.NordeVo.Localization;
	using Com.NordeVo.Core;
	using Com.NordeVo.Core.Event;
	using Com.NordeVo.Calls;
	using Com.NordeVo.Calls.Dto;
	using SOLDERA.Map;
	using SOLDERA.Map.Utils;
	using SOLDERA.Primitive;
	using SOLDERA.Tutorial;
	using Leaderboard;
	using TutorialId = SOLDERA.Tutorial.TutorialId;

	public class PopupLeaderboard : PopupBasic, TutorialPanelProvider
	{

		// ------------------------------------------------------------------------
		// FIELDS VARIABLES
		// ------------------------------------------------------------------------
		private Plugin plugin;
		/// <summary>
		/// The popup's own transform, used as the search root for the tab components.
		/// </summary>
		private Transform root;
		/// <summary>
		/// Written only by Lock and Unlock and read only by IsLocked; nothing else in this class
		/// checks it.
		/// </summary>
		private bool isLocked;

		/// <summary>
		/// The league tab may be absent, and Show guards it. The other two tabs are dereferenced
		/// without a check, so they must exist in the hierarchy.
		/// </summary>
		private PopupLeaderboardTabLeagues leagueTab;
		private PopupLeaderboardTabFactions worldwideTab;
		private PopupLeaderboardTabPlayers localTab;

		/// <summary>
		/// Each double-underscore field backs the lazy property of the same name below and stays
		/// null until that property is first read.
		/// </summary>
		private ILocalizer __localizer;
		private IMapLogicProvider __mapLogicProvider;
		private ILeaderboardDataProvider __lbDataProvider;
		private IContextualHintProvider __hintProvider;
		private IEventDispatcher __frontDispatcher;

		// -------------------------------------------------------------------------
		// LIFECYCLE
		// -------------------------------------------------------------------------
		override public void Awake()
		{
			base.Awake();

			// The plugin must be assigned before the localizer is read two lines down, because
			// every lazy getter dereferences it.
			this.plugin = global::Com.NordeVo.Core.Plugin.Instance;

			this.root = this.gameObject.transform;

			string title = this._localizer.GetLocalizedText("POPUP_LEADERBOARD_TITLE", "LEADERBOARD");
			base.SetTitle(title);

			// GetComponentInChildren searches this object and its active children and returns null
			// when nothing matches.
			this.leagueTab = this.root.GetComponentInChildren<PopupLeaderboardTabLeagues>();
			this.localTab = this.root.GetComponentInChildren<PopupLeaderboardTabPlayers>();
			this.worldwideTab = this.root.GetComponentInChildren<PopupLeaderboardTabFactions>();
		}

		/// <summary>
		/// Queries the plugin on first read and caches the result. If the plugin returns null, the
		/// next read queries it again.
		/// </summary>
		private ILocalizer _localizer
		{
			get
			{
				if (this.__localizer != null)
					return this.__localizer;
				return this.__localizer = this.plugin.GetGameActor<ILocalizer>();
			}
		}

		private IMapLogicProvider _mapLogicProvider
		{
			get
			{
				if (this.__mapLogicProvider != null)
					return this.__mapLogicProvider;
				return this.__mapLogicProvider = this.plugin.GetGameActor<IMapLogicProvider>();
			}
		}

		private ILeaderboardDataProvider _lbDataProvider
		{
			get
			{
				if (this.__lbDataProvider != null)
					return this.__lbDataProvider;
				return this.__lbDataProvider = this.plugin.GetGameActor<ILeaderboardDataProvider>();
			}
		}

		private IContextualHintProvider _hintProvider
		{
			get
			{
				if (this.__hintProvider != null)
					return this.__hintProvider;
				return this.__hintProvider = this.plugin.GetGameActor<IContextualHintProvider>();
			}
		}

		private IEventDispatcher _frontDispatcher
		{
			get
			{
				if (this.__frontDispatcher != null)
					return this.__frontDispatcher;
				return this.__frontDispatcher = this.plugin.FrontDispatcher;
			}
		}

		// ------------------------------------------------------------------
		// LOCK
		// ------------------------------------------------------------------
		public bool IsLocked()
		{
			return this.isLocked;
		}

		public void Lock()
		{
			this.isLocked = true;
		}

		public void Unlock()
		{
			this.isLocked = false;
		}
		// ------------------------------------------------------------------
		public void Start()
		{

		}


		// ------------------------------------------------------------------
		override public void Show()
		{
			base.Show();

			// Sent before the tabs load. OnDestroy sends the same event, so it fires on both
			// opening and teardown.
			this._frontDispatcher.DispatchEvent(global::Faction.FactionEvent.EVT_CTR_STOP_REQUESTING_WORLD_LEADERBOARD);

			if(this.leagueTab != null)
				this.leagueTab.Load();
			// Unlike the league tab, a missing faction or player tab throws here.
			this.worldwideTab.Load();
			this.localTab.Load();

			if(this.leagueTab != null)
			{
				this.leagueTab.Select();
			}

			// Cancelling first means repeated Show calls leave only one pending check, which runs
			// 0.25 seconds after the latest call.
			this.CancelInvoke("OnCheckTutorial");
			this.Invoke("OnCheckTutorial", 0.25f);
		}

		public void OnCheckTutorial()
		{
			// Registers this popup as the panel provider under the leaderboard popup tag.
			TutorialPanel.Check(this, CmdTutoEventTutorialStart.TAG_POPUP_LEADERBOARD);
		}



		override public void Load()
		{
			base.Load();
		}

		// ------------------------------------------------------------------------
		// OVERRIDE TUTORIAL METHODS PROVIDER
		// ------------------------------------------------------------------------

		public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
		{
			// Only the explain-league step of TUT_EVT_LEAGUES_POPUP shows hints. Any other id or
			// step returns null, and the step's Type is read only once the id matches.
			if(id == TutorialId.TUT_EVT_LEAGUES_POPUP && step.Type == TutorialsLinearStepType.TUT_LEAGUES_EXPLAIN_LEAGUE_STEP)
			{
				return true;
			}

			return null;
		}

		public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step)
		{
			if(id == TutorialId.TUT_EVT_LEAGUES_POPUP && step.Type == TutorialsLinearStepType.TUT_LEAGUES_EXPLAIN_LEAGUE_STEP)
				return true;

			return null;
		}

		public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step)
		{
			if(id == TutorialId.TUT_EVT_LEAGUES_POPUP && step.Type == TutorialsLinearStepType.TUT_LEAGUES_EXPLAIN_LEAGUE_STEP)
				return 0.3f;
			return null;
		}

		public int? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public Size? GetFocusSize(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public float? GetFocusDelay(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public Transform GetHighlightTransform(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public float? GetArrowRotation(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public string GetArrowText(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
		{
			// Progression is hidden (false) on the explain-league step only.
			if(id == TutorialId.TUT_EVT_LEAGUES_POPUP && step.Type == TutorialsLinearStepType.TUT_LEAGUES_EXPLAIN_LEAGUE_STEP)
			{
				return false;
			}

			return null;
		}

		public bool? GetMeetConditions(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public bool? GetActionCallback(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public void OnLoadTutorial(TutorialId id, ITutorialLinearStep step)
		{
		}

		public void OnChangeTutorialStep(TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep)
		{
		}

		public void OnCompleteTutorial(TutorialId id)
		{
		}

		// ------------------------------------------------------------------------
		// DESTROY
		// ------------------------------------------------------------------------

		override public void OnDestroy()
		{
			// Clears any tutorial check that Show scheduled and that has not run yet.
			this.CancelInvoke("OnCheckTutorial");


			UIContextualBubble.HideAllContextualBubbles();
			// Removes this popup from the tutorial panel's providers so it is no longer queried
			// once destroyed.
			TutorialPanel.RemoveProvider(this);

			this._frontDispatcher.DispatchEvent(global::Faction.FactionEvent.EVT_CTR_STOP_REQUESTING_WORLD_LEADERBOARD);

			base.OnDestroy();
		}
	}
}
