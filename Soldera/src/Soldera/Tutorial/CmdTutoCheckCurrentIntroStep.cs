/*
 * Decides the next intro step each time it is handled, from three facts: whether the user has a
 * name, whether the comm-room intro steps were seen, and whether a location was obtained at least
 * once. It takes the INTRO lifecycle lock at entry and releases it only on the paths that leave
 * the intro: opening the map when no scene is loaded, or the intro being complete. The comm-room,
 * name and geolocation paths end with the lock still held. The name and geolocation prompts each
 * log an analytics event through the front dispatcher, and the tutorial state is read from the
 * plugin on each access.
 */
namespace SOLDERA.Tutorial
{
	using Analytics;
	using Com.NordeVo.Calls.Dto;
	using Com.NordeVo.Core;
	using Com.NordeVo.Core.Controller;
	using Com.NordeVo.Core.Event;
	using Com.NordeVo.LifeCycle;
	using Launch;
	using SOLDERA.Map;
	using SOLDERA.Map.Location;
	using UnityEngine;
	using Users;
	using AnalyticsEvent = Analytics.AnalyticsEvent;

	public class CmdTutoCheckCurrentIntroStep : BasicController
	{

		private IUserLogicManager			_mUser;
		
		private ILocationProvider _mLocation;
		
		/// <summary>
		/// One instance reused for every analytics dispatch; its EventData is overwritten each
		/// time.
		/// </summary>
		private  AnalyticsEvent				_evtAnalytics = new AnalyticsEvent();
		
		private IEventDispatcher			_frontDispatcher;

		private Plugin						_plugin;
		
		private SceneManager _mScenes;

		public CmdTutoCheckCurrentIntroStep( Plugin plugin
		                                   , IUserLogicManager userLogicProvider
		                                   , ILocationProvider locationProvider
		                                   , IEventDispatcher frontDispatcher)
		{
			_plugin = plugin;
			_mUser = userLogicProvider;
			_mLocation = locationProvider;
			_frontDispatcher = frontDispatcher;
			// Scene manager singleton taken once, at construction.
			_mScenes = SceneManager.GetInstance();
		}
		
		/// <summary>
		/// Raccourci d'accès au contrôlleur de mapping global
		/// </summary>
		/// <value>
		/// The map controller.
		/// </value>
		private MapController _mapController
		{
			get
			{
				return MapController.Instance;
			}
		}

		/**
		 * @see Controller.handleEvent
		 */
		public override void HandleEvent(string eventType, IEventData data)
		{
			// The lock is taken before any branch; only the map launch and intro-complete paths
			// release it.
			LifeCycleUtility.Lock(true, LifeCycleLockerType.INTRO);
			// First step: a user with no name who has not seen the comm-room steps is sent there.
			// When those steps complete, CmdOnIntroStepsComplete sets the flag and requests this
			// check again.
			if (!_mUser.HasUserName && !_hasSeenIntroCommroomSteps)
			{
				_mScenes.LaunchCommroomIntroSteps();
				return;
			}
			
			// A missing name or a missing first location means the intro is not finished.
			if (!_mUser.HasUserName || !_mLocation.HasBeenLocatedOnce )
			{
				// il faut lancer la map
				if( SceneType.SceneTypeNone ==  _mScenes.GetCurrentScene())
				{
					LifeCycleUtility.Lock(false, LifeCycleLockerType.INTRO);
					_mScenes.GoToScene(SceneType.SceneTypeMap);
					return;
				}
				
				// on verifie le profil du joueur

				AnalyticsEventData evt;
				
				// The name is asked for before geolocation; the geolocation prompt appears only
				// once a name exists.
				if (!_mUser.HasUserName)
				{
					// On demande a l'utilisateur de renseigner son profil
					// illustre par le 1er tuto TUTOSTEP
					if (null != _mapController)
					{
						_mapController.EnableMapUsername();
					}
					
					evt = AnalyticsEventData.Create(AnalyticsClientTutoLinEventType.INTRO_SCIENTIST.ToString());
					_evtAnalytics.EventData = evt;
					_evtAnalytics.SenderType = AnalyticsSenderType.Unity;
					_frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
					return;
				}
				else
				{
					//recuperation des coordonnées gps
					if( null != _mapController)
					{
						_mapController.EnableMapGeolocation();
					}
					
					evt = AnalyticsEventData.Create(AnalyticsClientTutoLinEventType.INTRO_GEOLOCATION.ToString());
					_evtAnalytics.EventData = evt;
					_evtAnalytics.SenderType = AnalyticsSenderType.Unity;
					_frontDispatcher.DispatchEvent("LOG_EVENT", _evtAnalytics);
				}
				
			} else {
				// Name and location are both known, so the intro is over and the lock is released.
				LifeCycleUtility.Lock(false, LifeCycleLockerType.INTRO);
				
				if ( _mScenes.GetCurrentScene() == SceneType.SceneTypeMap )
				{
					// Social sign-in is tried only when the user is not signed in and has not
					// refused progression recovery.
					if (!_mUser.IsSocialSignedIn && !_mUser.IsProgressionRecoveryRefused)
					{
						_mUser.SocialSignIn();
					}

					if (null != _mapController){
						_mapController.EnableMapNormal();
					}
				} else {
					// we send the launch event for the game notification
					LaunchEvent launchEvent = new LaunchEvent(LaunchStep.NONE);
					launchEvent.LaunchStep = LaunchStep.OPEN_VIEW;
					_frontDispatcher.DispatchEvent( "EVT_CTRL_START_LAUNCH_FLOW", launchEvent );
				}
			}
		}
		
		
		

		/**
		 * @see Controller.dispose
		 */
		override public void Dispose()
		{		
			_mUser = null;
			_mLocation = null;
			_frontDispatcher = null;
			_mScenes = null;
			_plugin = null;
			
			base.Dispose();
		}
		
		private bool					    _hasSeenIntroCommroomSteps
		{
			get
			{
				var tuto = _mTuto;
				// A missing tutorial manager counts as not seen, so a user with no name is then
				// sent to the comm-room steps.
				return tuto != null && tuto.HasSeenIntroCommroomSteps;
			}
		}
		
		private ITutorialManager _mTuto
		{
			get
			{
				return _plugin.GetGameActor<ITutorialManager>();
			}
		}
	}
}
