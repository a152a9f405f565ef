/*
 * Makes a Unity component an event dispatcher by holding a plain EventDispatcher, created in Awake
 * with the component as target, and forwarding every dispatcher call to it. Until Awake runs, and
 * after OnDestroy, that inner dispatcher is null, so adds and removes return false and dispatches
 * do nothing. Dispose destroys the whole game object, and the resulting OnDestroy call from Unity
 * disposes the inner dispatcher and drops it.
 */
using System;
using UnityEngine;

namespace Com.NordeVo.Core.Event
{
	public class MonoBehaviourDispatcher : MonoBehaviour, IDisposable, IEventDispatcher
	{
		/// <summary>
		/// Null outside the span between Awake and OnDestroy; every forwarding member checks it
		/// first.
		/// </summary>
		protected IEventDispatcher _thisDispatcher;

		#region MonoBehaviour
		
		/// <summary>
		/// Subclasses that override Awake must call this base version, or the inner dispatcher is
		/// never created and the component stays silent.
		/// </summary>
		public virtual void Awake()
		{
			// Passing this makes target-taking listeners receive the component rather than the
			// inner dispatcher.
			_thisDispatcher = new EventDispatcher(this);
		}

		#endregion

		#region IEventDispatcher

		/// <summary>
		/// Each add and remove below returns the inner dispatcher's result, so de-duplication, lazy
		/// storage and the false after disposal all come from EventDispatcher.
		/// </summary>
		public virtual bool AddEventListener(string eventType, EventListener listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.AddEventListener(eventType, listener);
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithType listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.AddEventListener(eventType, listener);
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithTarget listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.AddEventListener(eventType, listener);
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithData listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.AddEventListener(eventType, listener);
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithTypeAndTarget listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.AddEventListener(eventType, listener);
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithTypeAndData listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.AddEventListener(eventType, listener);
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithTargetAndData listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.AddEventListener(eventType, listener);
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithTypeAndTargetAndData listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.AddEventListener(eventType, listener);
		}

		public virtual bool AddListener(EventListenerWithTypeAndTargetAndData listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return _thisDispatcher.AddListener(listener);
		}

		public virtual bool RemoveEventListener(string eventType, EventListener listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.RemoveEventListener(eventType, listener);
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithType listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.RemoveEventListener(eventType, listener);
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithTarget listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.RemoveEventListener(eventType, listener);
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithData listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.RemoveEventListener(eventType, listener);
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithTypeAndTarget listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.RemoveEventListener(eventType, listener);
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithTypeAndData listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.RemoveEventListener(eventType, listener);
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithTargetAndData listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.RemoveEventListener(eventType, listener);
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithTypeAndTargetAndData listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.RemoveEventListener(eventType, listener);
		}

		public virtual bool RemoveListener(EventListenerWithTypeAndTargetAndData listener)
		{
			if (_thisDispatcher == null)
			{
				return false;
			}

			return this._thisDispatcher.RemoveListener(listener);
		}

		/// <summary>
		/// Clears listeners of all signatures and the global handlers on the inner dispatcher; the
		/// per-type overload below leaves global handlers in place.
		/// </summary>
		public virtual void RemoveAllListeners()
		{
			if (_thisDispatcher == null)
			{
				return;
			}

			this._thisDispatcher.RemoveAllListeners();
		}

		public virtual void RemoveAllListeners(string eventType)
		{
			if (_thisDispatcher == null)
			{
				return;
			}

			this._thisDispatcher.RemoveAllListeners(eventType);
		}

		/// <summary>
		/// Forwards the form without data, so data-taking listeners receive null.
		/// </summary>
		public virtual void DispatchEvent(string eventType)
		{
			if (_thisDispatcher == null)
			{
				return;
			}

			this._thisDispatcher.DispatchEvent(eventType);
		}

		public virtual void DispatchEvent(string eventType, IEventData data)
		{
			if (_thisDispatcher == null)
			{
				return;
			}

			this._thisDispatcher.DispatchEvent(eventType, data);
		}

		#endregion

		#region IDisposable
		
		/// <summary>
		/// Destroys the whole game object, not just this component, so any other components on it
		/// go too.
		/// </summary>
		public virtual void Dispose()
		{
			// Unity overrides equality so that an already destroyed object compares equal to null,
			// which skips Destroy in that case.
			if (null != this.gameObject)
			{
				// Unity destroys objects at the end of the frame, so listeners keep receiving
				// events until then; OnDestroy then disposes the inner dispatcher.
				Destroy(this.gameObject);
			}
		}
		
		#endregion

		public virtual void OnDestroy()
		{
			// Disposing clears every listener, and nulling the field turns later calls into no-ops
			// instead of calls on a disposed dispatcher.
			if (null != _thisDispatcher)
			{
				_thisDispatcher.Dispose();
				_thisDispatcher = null;
			}
		}
	}
}
