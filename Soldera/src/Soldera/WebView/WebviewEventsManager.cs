using System;
using System.Collections;
using SOLDERA.Timer;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Calls.CD2;
using UnityEngine;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Localization;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Error;
using SOLDERA.Timer;
using GameSettings;

namespace SOLDERA.WebView
{

	public class WebViewEvent : IEventData
	{
		public const string EVT_CTR_WEB_VIEW_SET_DIMENSIONS = "EVT_CTR_WEB_VIEW_SET_DIMENSIONS";
	
		public const string EVT_CTR_WEB_VIEW_OPEN = "EVT_CTR_WEB_VIEW_OPEN";
	
		public const string EVT_CTR_WEB_VIEW_CLOSE = "EVT_CTR_WEB_VIEW_CLOSE";

		public const string EVT_EVENTS_COUNT_CHANGED = "EVT_EVENTS_COUNT_CHANGED";
		public const string EVT_LOADING_STATE_CHANGED = "EVT_EVENTS_LOADING_STATE_CHANGED";
		public const string EVT_COUNTDOWN_STATE_CHANGED = "EVT_EVENTS_COUNTDOWN_STATE_CHANGED";
		public const string EVT_WEBVIEW_EVENTS_CHANGED = "EVT_WEBVIEW_EVENTS_CHANGED";
		public const string EVT_EVENTS_ON_ERROR_GET = "EVT_WEBVIEW_EVENTS_ON_ERROR_GET";
		public const string EVT_EVENTS_ON_SUCCESS_GET = "EVT_WEBVIEW_EVENTS_ON_SUCCESS_GET";
		public Rect bounds;
		public CallError Error;
	};

	/// <summary>
	/// Webview events manager.
	/// </summary>

	public class WebviewEventsManager : BasicModel, IDisposable, ICallActionHandler, IEventDispatcher, IWebviewEventsManager, IWebviewEventsProvider
	{
		//Pour le call GET_EVENTS seulement;
		private ICallsMaker _callsMaker = null;
		private CallActionIn _caiGetEvents = null;
		private ICoroutiner _coroutiner = null;
		private string _getEventsCoroutineId = null;
		/// <summary>
		/// Both values are read once from game settings in _build(); the error delay is used after
		/// a failed or empty GET_EVENTS answer, the normal one after a good answer.
		/// </summary>
		private float _refreshFrequencySeconds, _refreshFrequencySecondsWhenError;

		private WebViewEvent _event;

		//Indicateur de loader; on évite des problèmes de changement de valeur en cours de données;
		private bool _isDataLoaded; //true si on a lancé le chargement des données au moins 1 fois / Et qu'on a leveé EVT_COMPLETE / EVT_ERROR au moins 1 fois;

		//Provider / Manager pour les compte a rebours (Countdown);
		private ICountdownProvider _countdownProvider;
		private IGameSettingsProvider _gameSettingsProvider;
		private IDateProvider _dateProvider;

		private int _eventsCount;

		private Countdown _countdown;  //Réelle instance Countdown;

		public void InitGameActor(ICallsMaker callsMaker, ICoroutiner coroutiner, ICountdownProvider countdownProvider, IGameSettingsProvider gameSettingsProvider, IDateProvider dateProvider)
		{

			// A second call is ignored, so the providers passed the first time are kept.
			if (this._isInit) return;
			//----------------------------------------

			//Pour l'envoi des appels
			this._callsMaker = callsMaker;

			//Coroutine pour la fréquence de chargement;
			this._coroutiner = coroutiner;

			//Pour le type de compte à rebours;
			this._dateProvider = dateProvider;
			this._countdownProvider = countdownProvider;

			//Pour les constantes
			this._gameSettingsProvider = gameSettingsProvider;

			//----------------------------------
			this.InitGameActor();
			// _checkReady() only freezes the refresh delays and marks the manager ready; the first
			// server call waits for OnGameInit().
			this._checkReady();

		}

		/// <summary>
		/// Init.
		/// </summary>
		override public void OnGameInit()
		{

			this._loadEventsFromServer();

		}

		override public int OnGameInitHandlingRank
		{
			get
			{ //A la suite de creditForInfluenceRewards qui déclenche une mise à jour de GD / GA
				// A higher rank runs later in game init; the events call is meant to follow the
				// reward crediting that updates game data.
				return 1100;
			}
		}

		/// <summary>
		/// Refresh 
		/// </summary>
		public bool Refresh()
		{
			//Pour la webview.Pas de condition d'autorisation; on tente quoi qu'il arrive;
			this._loadEventsFromServer();
			return true;
		}

		/// <summary>
		/// Loading state.
		/// </summary>
		public WebviewEventsLoadingState LoadingState
		{
			get
			{
				// UNKNOWN wins over the event count, so a zero count before the first answer is
				// not reported as NO_EVENT.
				if(IsDataLoaded == false) return WebviewEventsLoadingState.UNKNOWN;
				if(this.EventsCount > 0) return WebviewEventsLoadingState.HAS_EVENTS;
				return WebviewEventsLoadingState.NO_EVENT;
			}

		}

		/// <summary>
		/// Count the number of Event returned by GET_EVENT.
		/// </summary>
		public int EventsCount
		{
			get
			{
				return this._eventsCount;
			}

		}

		/// <summary>
		/// Les Events sont retournés mais cela ne prend pas en compte ces actions;
		/// </summary>
		public WebviewEventsCoundownState CountdownState
		{
			get
			{
				// A missing countdown counts as NO_COUNTDOWN, so after _releaseCountdown() the state
				// always reads NO_COUNTDOWN.
				return (this.EventCountdown == null || this.EventCountdown.IsEnded()) ? WebviewEventsCoundownState.NO_COUNTDOWN : WebviewEventsCoundownState.HAS_COUNTDOWN;
			}
		}

		public Countdown EventCountdown
		{
			get
			{
				return this._countdown;
			}
		}

		/// <summary>
		/// In progress
		/// </summary>
		public bool IsLoadingData
		{
			get
			{
				// Non-null only between sending GET_EVENTS and receiving its matching answer or
				// error.
				return !( this._caiGetEvents == null);
			}
		}

		public bool IsDataLoaded
		{
			get
			{
				return this._isDataLoaded;
			}
		}

		#region CALLS

		/// <summary>
		/// Load events from server => EVENTS_GET
		/// IsLoadingData
		/// IsDataLoaded
		/// </summary>
		private void _loadEventsFromServer()
		{

			//Pas besoin de test de condition; si le joeur peut pas, ça passe pas côté serveur; Quand on change le niveau; il faudra executer une méthode init();

			_stopCoroutineGetEventsFromServer(); //reset la coroutine si elle existe

			//Lancement de l'action.Les paramètres sont dans l'objet d'action associé à l'action.
			this._caiGetEvents = this._callsMaker.AddCallAction(CallActionsUtility.Instance.BuildGetEvents(), this); // Appel direct en entrant;

		}

		/// <summary>
		/// Safe to call with no pending coroutine; it returns early when the id or coroutiner is
		/// null.
		/// </summary>
		private void _stopCoroutineGetEventsFromServer()
		{
			if(this._getEventsCoroutineId == null || this._coroutiner == null) return; // pas de coroutine
			this._coroutiner.UnstackCoroutine(this._getEventsCoroutineId);
			this._getEventsCoroutineId = null;
		}

		/// <summary>
		/// A negative delay means "use the normal refresh frequency", resolved in _callLater when
		/// the coroutine runs.
		/// </summary>
		private void _startCoroutineGetEventsFromServer(float delaySeconds = -1)
		{
			// Stopping first keeps at most one pending reload; a second start replaces the first
			// instead of stacking.
			_stopCoroutineGetEventsFromServer();
			
			if (this._coroutiner == null) return;
			
			this._getEventsCoroutineId = this._coroutiner.StackCoroutine(this._callLater(delaySeconds), CoroutineChannel.DEFAULT);
		}

		private IEnumerator _callLater(float delaySeconds = -1)
		{
			if (delaySeconds < 0) delaySeconds = this._refreshFrequencySeconds;
			yield return new WaitForSeconds(delaySeconds);
			this._loadEventsFromServer();
		}

		private bool _isCallAnswerForMeGetEvents(CallActionOut answer)
		{
			if (this._caiGetEvents == null) return false;
			if (answer == null) return false;
			// Answers for other call actions share this handler; only the one matching the pending
			// action id is handled here.
			if (answer.action_id != this._caiGetEvents.action_id) return false;
			return true;
		}


		#region CALL IMPLEMENTATION EVENTS_GET

		public void OnCallActionError(CallActionOut result)
		{

			CallError e = result != null ? result.error : null;

			if (this._isCallAnswerForMeGetEvents(result))
			{
				// Cleared before rescheduling so IsLoadingData reads false while waiting for the
				// retry.
				this._caiGetEvents = null;

				//------------------------------------------------------------------------------

				//Relance sur la coroutine en cas d'erreur à cette fréquence;
				this._startCoroutineGetEventsFromServer(this._refreshFrequencySecondsWhenError);

				this.DispatchEvent(WebViewEvent.EVT_EVENTS_ON_ERROR_GET, this._getEvent(e));
				return;
			}
		}

		public void OnCallActionResult(CallActionOut result)
		{

			if (this._isCallAnswerForMeGetEvents(result))
			{
				this._caiGetEvents = null;

				//---------------------------------------------
				//Recup des valeurs

				if (result.get_events == null)
				{
					this._startCoroutineGetEventsFromServer(this._refreshFrequencySecondsWhenError);
					// A success answer without get_events is handled like an error: retry at the
					// error delay and report error 2001.
					this.DispatchEvent(WebViewEvent.EVT_EVENTS_ON_ERROR_GET, this._getEvent(ErrorsUtils.GetError(2001)) ); // UNKNOWN_ERROR etc..
					return;
				}

				//Conservation des anciennes valeurs;
				WebviewEventsLoadingState eLoadingStateBefore = this.LoadingState;
				WebviewEventsCoundownState eCoundownStateBefore = this.CountdownState;
				// Previous states are captured before any field changes so the change events below
				// compare old against new.
				int eventsCountBefore = this._eventsCount;

				//Valeurs
				bool hasChanged = false;
				bool hasBeenResetForGoodActually = false;

				this._isDataLoaded = true; //On a eu un résultat;// on devrait plus jamais revenir à true;

				this._eventsCount = result.get_events.events_count;

				//----------------------------------------

				long eventDateEndTimestamp = result.get_events.event_end_date_timestamp; //Timestamp de fin d'event; Pas de test de valeur puisqu'on check le timestamp;
				Countdown eventCountdownNew = null;

				// An end date already in the past drops any running countdown, which makes
				// CountdownState ENDED.
				if (eventDateEndTimestamp > this._dateProvider.SafeNowTimestampUTC)
				{

					//Test de réinitialisation du countdown => ça ne changera pas dans le jeu cependant; quand on reçoit la date on peut la stocker directement;
					bool requestNewCountDown = (this._countdown == null);

					// We have first to check if our current countdown date and the new countdown date don't match
					if (this._countdown != null && Math.Abs(DateUtils.GetTimestampUTC(this._countdown.GetEndDateTime()) - eventDateEndTimestamp) > 1000)
					{
						this._releaseCountdown();
						// Forces EVT_COUNTDOWN_STATE_CHANGED below even when the state stays
						// ACTIVE, because the end date moved.
						hasBeenResetForGoodActually = true;
						requestNewCountDown = true;
					}

					//-> Création du nouveau countdown.Si plusieurs appels collées, et pas encore fini, ya pas de raison de le remettre à jour ni d'en créer un nouveau;
					//Eventcountdown = 0 > on peut directement relaunch l'appel;						
					if (requestNewCountDown == true)
					{
						eventCountdownNew = this._countdownProvider.GetCountdown(this._dateProvider.SafeNowUTC, DateUtils.DateUTCFromTimestamp(eventDateEndTimestamp), false);
					}
				}
				else
				{
					this._releaseCountdown();
				}


				//On assigne le countdown en local => EN FP SI I'T N'EST PAS UNIQUE
				//Le countdown sera détruit en cas de nouvel appel;
				if (eventCountdownNew != null) this._setCountdown(eventCountdownNew);
				//-----------------------------------------

				//Need refresh de chaque valeur d'état;
				if (this.LoadingState != eLoadingStateBefore)
				{
					this.DispatchEvent(WebViewEvent.EVT_LOADING_STATE_CHANGED);
					hasChanged = true;
				}

				// A reset countdown is reported even though ACTIVE before and after would
				// otherwise hide it.
				if (this.CountdownState != eCoundownStateBefore || hasBeenResetForGoodActually)
				{
					this.DispatchEvent(WebViewEvent.EVT_COUNTDOWN_STATE_CHANGED);
					hasChanged = true;
				}

				if (this._eventsCount != eventsCountBefore)
				{
					this.DispatchEvent(WebViewEvent.EVT_EVENTS_COUNT_CHANGED);
					hasChanged = true;
				}

				// The summary event fires once after any of the specific change events, and not at
				// all when nothing changed.
				if (hasChanged == true)
				{
					this.DispatchEvent(WebViewEvent.EVT_WEBVIEW_EVENTS_CHANGED);
				}

				//---------------------------------------------
				//Si tout se passe bien on relance l'opération; 
				//Il faut empecher evidemment en chargement 2 fois;
				//Deux solutions => expire countdown de 1 sec pour relancer, ou autre;
				this._startCoroutineGetEventsFromServer(-1); //-1 = frequence simple;
				return;
				//---------------------------------------------
			}
		}

		#endregion

		#endregion

		private void _releaseCountdown()
		{
			if(this._countdown != null)
			{
				// The listener is removed before Dispose so the ended handler cannot run for a
				// released countdown.
				this._countdown.RemoveEventListener("EVENT_ENDED", this._onEndCountdown); ;
				this._countdown.Dispose();
				this._countdown = null;
			}
		}


		#region Dispose

		/// <summary>
		/// Release resources.
		/// </summary>
		override public void Dispose()
		{

			if (this._isInit)
			{
				this._releaseCountdown();

				//EVENT
				this._event = null;

				//Data state
				this._isDataLoaded = false;

				//Loading
				this._stopCoroutineGetEventsFromServer();
				this._caiGetEvents = null;

				//Loading state
				this._eventsCount = 0;

				//---------------------.
				//Data
				this._dateProvider = null;
				this._coroutiner = null;

				//Data common
				this._gameSettingsProvider = null;
			}
			base.Dispose();
		}

		#endregion

		private void _onEndCountdown()
		{
			// Reads the state before release; after release it is always ENDED, so events fire
			// only if it was ACTIVE.
			WebviewEventsCoundownState eCoundownStateBefore = this.CountdownState; 
			this._releaseCountdown();

			if (this.CountdownState != eCoundownStateBefore)
			{
				this.DispatchEvent(WebViewEvent.EVT_COUNTDOWN_STATE_CHANGED);
				this.DispatchEvent(WebViewEvent.EVT_WEBVIEW_EVENTS_CHANGED);
			}

			//Rappel; de l'event; (ns on a "restart" le fait d'avoir la countdown provider nous stocke la date de fin d'origine);
			this._loadEventsFromServer();
		}

		private void _setCountdown(Countdown value)
		{
			// Releasing first keeps a single EVENT_ENDED listener on a single live countdown.
			this._releaseCountdown();

			this._countdown = value;
			if (this._countdown != null)  this._countdown.AddEventListener( "EVENT_ENDED", this._onEndCountdown);
		}

		private WebViewEvent _getEvent(CallError error = null)
		{
			// One WebViewEvent instance is reused for every dispatch; listeners should not hold it
			// past the call.
			if (this._event == null) this._event = new WebViewEvent();
			this._event.Error = error;
			return this._event;
		}

		#region GESTION INTERNE ET EXTERNE

		private void _checkReady()
		{
			this._build(); //Pas de test de condition; le premier appel se fait normalement dans OnGameInit;
		}

		private void _build()
		{
			//On fige ici pour pas les appeler deux fois;
			this._refreshFrequencySeconds = this._gameSettingsProvider.DelaySecondsBetweenTwoCallsGetEvents;
			this._refreshFrequencySecondsWhenError = this._gameSettingsProvider.DelaySecondsBetweenTwoCallsGetEventsWhenError; //exemple serveur HS
			//__________________________________
			this._setReadyForGameInit();
		}

		#endregion
	}
}
