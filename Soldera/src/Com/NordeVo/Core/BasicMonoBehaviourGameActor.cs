/*
 * Does for a Unity component what the plain actor does for an ordinary object: it holds init and
 * ready flags plus a front dispatcher link, raising its own events through the inherited component
 * dispatcher and controller events through the front one. Teardown happens in OnDestroy, where
 * this class clears its state before the base class disposes the inner dispatcher.
 */
using UnityEngine;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core 
{
	public class BasicMonoBehaviourGameActor : MonoBehaviourDispatcher, IGameActor
	{
		#region Properties

		protected bool _isInit = false;
		protected bool _isReadyForGameInit = false;
		protected IEventDispatcher _frontDispatcher;
		#endregion

		#region Methods

		public BasicMonoBehaviourGameActor()
		{
		}

		public virtual void InitGameActor()
		{
			if (_isInit)
			{
				return;
			}

			_isInit = true;
		}

		#endregion

		#region IGameActor

		public virtual IEventDispatcher FrontDispatcher
		{
			get { return _frontDispatcher; }
			set { _frontDispatcher = value; }
		}

		public bool IsReadyForGameInit 
		{
			get { return _isReadyForGameInit; }
		}

		public virtual int OnGameInitHandlingRank
		{
			get
			{
				return 999999;
			}
		}

		public virtual void OnGameInit()
		{
		}

		public virtual void DispatchEventToController(string eventType)
		{
			DispatchEventToController(eventType, null);
		}

		public virtual void DispatchEventToController(string eventType, IEventData data)
		{
			if (_frontDispatcher == null)
			{
				return;
			}

			_frontDispatcher.DispatchEvent(eventType, data);
		}

		#endregion
		

		#region Helpers

		protected void _setReadyForGameInit ()
		{
			if ( _isReadyForGameInit )
			{
				return;
			}
			
			_isReadyForGameInit = true;
			
			// This only reaches listeners if Awake has already created the inner dispatcher;
			// otherwise the event is dropped while the flag stays set.
			DispatchEvent ( "EVT_READY_FOR_GAME_INIT" );
		}

		#endregion

		public override void OnDestroy()
		{
			if (_isInit)
			{
				_frontDispatcher = null;
				_isInit = false;
				_isReadyForGameInit = false;
			}

			base.OnDestroy();
		}
	}
}
