/*
 * Gives an ordinary object an event dispatcher of its own plus a link to a shared front
 * dispatcher, so it can raise events locally, toward the controller side, or both. InitGameActor
 * and _setReadyForGameInit each flip a one-way flag. If the actor was initialised, Dispose resets
 * both flags and the link before the base class clears its listeners.
 */
using System;
using UnityEngine;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core 
{
	public class BasicGameActor : EventDispatcher, IGameActor
	{
		#region Properties

		protected bool _isInit = false;
		protected bool _isReadyForGameInit = false;
		protected IEventDispatcher _frontDispatcher;
		#endregion

		#region Methods

		public BasicGameActor()
		{
		}

		/// <summary>
		/// Idempotent: calls after the first do nothing until Dispose clears the flag.
		/// </summary>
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

		public IEventDispatcher FrontDispatcher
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
			// With no front dispatcher assigned, the event is dropped.
			if (_frontDispatcher == null)
			{
				return;
			}

			_frontDispatcher.DispatchEvent(eventType, data);
		}

		public virtual void DispatchEventToControllerAndFromHere(string eventType)
		{
			DispatchEventToControllerAndFromHere(eventType, null);
		}

		public virtual void DispatchEventToControllerAndFromHere(string eventType, IEventData data)
		{
			// Local listeners run before the controller side sees the event.
			DispatchEvent(eventType, data);
			DispatchEventToController(eventType, data);
		}
		#endregion
		

		#region Helpers

		protected void _setReadyForGameInit ()
		{
			// This guard makes EVT_READY_FOR_GAME_INIT go out at most once until Dispose resets
			// the flag.
			if ( _isReadyForGameInit )
			{
				return;
			}
			
			_isReadyForGameInit = true;
			
			DispatchEvent ( "EVT_READY_FOR_GAME_INIT" );
		}

		#endregion

		#region IDisposable

		public override void Dispose()
		{
			if (_isInit)
			{
				_frontDispatcher = null;
				_isInit = false;
				_isReadyForGameInit = false;
			}

			base.Dispose();
		}
		#endregion
	}
}
