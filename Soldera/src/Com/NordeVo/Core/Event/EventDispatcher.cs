/*
 * Keeps a per-event-type multicast delegate for each of eight listener signatures, which differ by
 * whether the handler receives the event type, the target, the data or some mix of them. It also
 * keeps one global delegate that hears every event. Each dictionary is created lazily on first
 * add, so null means nothing of that signature was ever registered. DispatchEvent looks up the
 * event type in each family in a fixed order and invokes whatever delegate it finds, then the
 * global one. Once Dispose has run, adds and removes return false and dispatch does nothing.
 */
using System.Collections.Generic;
using System;

namespace Com.NordeVo.Core.Event
{
	public class EventDispatcher : IDisposable, IEventDispatcher
	{
		/// <summary>
		/// Set once by Dispose and never cleared; every public member checks it first.
		/// </summary>
		protected bool _disposed = false;

		/// <summary>
		/// Passed to target-taking listeners as the event's source. It defaults to this dispatcher,
		/// while a wrapping component passes itself so that listeners see the component.
		/// </summary>
		protected IEventDispatcher _target;

		protected Dictionary<string, EventListener> _listeners;
		protected Dictionary<string, EventListenerWithType> _listenersWithType;
		protected Dictionary<string, EventListenerWithTarget> _listenersWithTarget;
		protected Dictionary<string, EventListenerWithData> _listenersWithData;
		protected Dictionary<string, EventListenerWithTypeAndTarget> _listenersWithTypeAndTarget;
		protected Dictionary<string, EventListenerWithTypeAndData> _listenersWithTypeAndData;
		protected Dictionary<string, EventListenerWithTargetAndData> _listenersWithTargetAndData;
		protected Dictionary<string, EventListenerWithTypeAndTargetAndData> _listenersWithTypeAndTargetAndData;
		/// <summary>
		/// Not keyed by type: one multicast delegate invoked for every dispatched event after the
		/// typed families.
		/// </summary>
		protected EventListenerWithTypeAndTargetAndData _globalListenersWithTypeAndTargetAndData;

		public EventDispatcher() : this(null)
		{  }

		public EventDispatcher(IEventDispatcher target)
		{
			// For example, new EventDispatcher() gives _target == this, while new
			// EventDispatcher(component) makes listeners receive component.
			_target = (target == null ? this : target);
		}

		#region IEventDispatcher

		public virtual bool AddEventListener(string eventType, EventListener listener)
		{
			if (_disposed)
			{
				return false;
			}

			// Allocated only on first use, so a dispatcher that is never listened to holds no
			// dictionaries.
			if (_listeners == null)
			{
				_listeners = new Dictionary<string, EventListener>();
			}

			EventListener l = null;
			// The first registration for a type stores the delegate as is. eventType must be
			// non-null, because Dictionary throws on a null key.
			if (!_listeners.TryGetValue(eventType, out l))
			{
				_listeners.Add(eventType, l = listener);
			}
			else
			{
				// Removing then re-adding keeps a handler from being listed twice. If it is
				// already present, its one copy moves to the end of the invocation order; if not,
				// it is simply appended. For example, A,B with A added again gives B,A.
				_listeners[eventType] -= listener;
				_listeners[eventType] += listener;
			}
			return true;
		}

		/// <summary>
		/// The remaining overloads follow the same steps, each against its own dictionary, so a
		/// handler registered under two signatures is stored and invoked separately.
		/// </summary>
		public virtual bool AddEventListener(string eventType, EventListenerWithType listener)
		{
			if (_disposed)
			{
				return false;
			}

			if (_listenersWithType == null)
			{
				_listenersWithType = new Dictionary<string, EventListenerWithType>();
			}

			EventListenerWithType l = null;
			if (!_listenersWithType.TryGetValue(eventType, out l))
			{
				_listenersWithType.Add(eventType, l = listener);
			}
			else
			{
				_listenersWithType[eventType] -= listener;
				_listenersWithType[eventType] += listener;
			}
			return true;
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithTarget listener)
		{
			if (_disposed)
			{
				return false;
			}

			if (_listenersWithTarget == null)
			{
				_listenersWithTarget = new Dictionary<string, EventListenerWithTarget>();
			}

			EventListenerWithTarget l = null;
			if (!_listenersWithTarget.TryGetValue(eventType, out l))
			{
				_listenersWithTarget.Add(eventType, l = listener);
			}
			else
			{
				_listenersWithTarget[eventType] -= listener;
				_listenersWithTarget[eventType] += listener;
			}
			return true;
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithData listener)
		{
			if (_disposed)
			{
				return false;
			}

			if (_listenersWithData == null)
			{
				_listenersWithData = new Dictionary<string, EventListenerWithData>();
			}

			EventListenerWithData l = null;
			if (!_listenersWithData.TryGetValue(eventType, out l))
			{
				_listenersWithData.Add(eventType, l = listener);
			}
			else
			{
				_listenersWithData[eventType] -= listener;
				_listenersWithData[eventType] += listener;
			}
			return true;
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithTypeAndTarget listener)
		{
			if (_disposed)
			{
				return false;
			}

			if (_listenersWithTypeAndTarget == null)
			{
				_listenersWithTypeAndTarget = new Dictionary<string, EventListenerWithTypeAndTarget>();
			}

			EventListenerWithTypeAndTarget l = null;
			if (!_listenersWithTypeAndTarget.TryGetValue(eventType, out l))
			{
				_listenersWithTypeAndTarget.Add(eventType, l = listener);
			}
			else
			{
				_listenersWithTypeAndTarget[eventType] -= listener;
				_listenersWithTypeAndTarget[eventType] += listener;
			}
			return true;
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithTypeAndData listener)
		{
			if (_disposed)
			{
				return false;
			}

			if (_listenersWithTypeAndData == null)
			{
				_listenersWithTypeAndData = new Dictionary<string, EventListenerWithTypeAndData>();
			}

			EventListenerWithTypeAndData l = null;
			if (!_listenersWithTypeAndData.TryGetValue(eventType, out l))
			{
				_listenersWithTypeAndData.Add(eventType, l = listener);
			}
			else
			{
				_listenersWithTypeAndData[eventType] -= listener;
				_listenersWithTypeAndData[eventType] += listener;
			}
			return true;
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithTargetAndData listener)
		{
			if (_disposed)
			{
				return false;
			}

			if (_listenersWithTargetAndData == null)
			{
				_listenersWithTargetAndData = new Dictionary<string, EventListenerWithTargetAndData>();
			}

			EventListenerWithTargetAndData l = null;
			if (!_listenersWithTargetAndData.TryGetValue(eventType, out l))
			{
				_listenersWithTargetAndData.Add(eventType, l = listener);
			}
			else
			{
				_listenersWithTargetAndData[eventType] -= listener;
				_listenersWithTargetAndData[eventType] += listener;
			}
			return true;
		}

		public virtual bool AddEventListener(string eventType, EventListenerWithTypeAndTargetAndData listener)
		{
			if (_disposed)
			{
				return false;
			}

			if (_listenersWithTypeAndTargetAndData == null)
			{
				_listenersWithTypeAndTargetAndData = new Dictionary<string, EventListenerWithTypeAndTargetAndData>();
			}

			EventListenerWithTypeAndTargetAndData l = null;
			if (!_listenersWithTypeAndTargetAndData.TryGetValue(eventType, out l))
			{
				_listenersWithTypeAndTargetAndData.Add(eventType, l = listener);
			}
			else
			{
				_listenersWithTypeAndTargetAndData[eventType] -= listener;
				_listenersWithTypeAndTargetAndData[eventType] += listener;
			}
			return true;
		}

		/// <summary>
		/// Global listeners are de-duplicated the same way but need no event type; they receive
		/// every event this dispatcher raises.
		/// </summary>
		public virtual bool AddListener(EventListenerWithTypeAndTargetAndData listener)
		{
			if (_disposed)
			{
				return false;
			}

			if (null == _globalListenersWithTypeAndTargetAndData)
			{
				_globalListenersWithTypeAndTargetAndData = listener;
			}
			else
			{
				_globalListenersWithTypeAndTargetAndData -= listener;
				_globalListenersWithTypeAndTargetAndData += listener;
			}

			return true;
		}
		
		public virtual bool RemoveEventListener(string eventType, EventListener listener)
		{
			// Returns false if nothing of this signature was ever added or the type has no entry.
			// Otherwise it returns true, even when the given handler was not among those
			// registered.
			if (_disposed || _listeners == null)
			{
				return false;
			}

			EventListener l = null;
			if (!_listeners.TryGetValue(eventType, out l))
			{
				return false;
			}

			// Delegate subtraction removes the last matching occurrence; when no handlers remain,
			// the result is null.
			_listeners[eventType] -= listener;

			// Dropping the emptied key keeps DispatchEvent from finding a null delegate and lets a
			// later add take the first-registration path.
			if (_listeners[eventType] == null)
			{
				_listeners.Remove(eventType);
			}

			return true;
		}

		/// <summary>
		/// This and the following removal overloads mirror the one above against their own
		/// dictionaries.
		/// </summary>
		public virtual bool RemoveEventListener(string eventType, EventListenerWithType listener)
		{
			if (_disposed || _listenersWithType == null)
			{
				return false;
			}

			EventListenerWithType l = null;
			if (!_listenersWithType.TryGetValue(eventType, out l))
			{
				return false;
			}

			_listenersWithType[eventType] -= listener;

			if (_listenersWithType[eventType] == null)
			{
				_listenersWithType.Remove(eventType);
			}

			return true;
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithTarget listener)
		{
			if (_disposed || _listenersWithTarget == null)
			{
				return false;
			}

			EventListenerWithTarget l = null;
			if (!_listenersWithTarget.TryGetValue(eventType, out l))
			{
				return false;
			}

			_listenersWithTarget[eventType] -= listener;

			if (_listenersWithTarget[eventType] == null)
			{
				_listenersWithTarget.Remove(eventType);
			}

			return true;
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithData listener)
		{
			if (_disposed || _listenersWithData == null)
			{
				return false;
			}

			EventListenerWithData l = null;
			if (!_listenersWithData.TryGetValue(eventType, out l))
			{
				return false;
			}

			_listenersWithData[eventType] -= listener;

			if (_listenersWithData[eventType] == null)
			{
				_listenersWithData.Remove(eventType);
			}

			return true;
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithTypeAndTarget listener)
		{
			if (_disposed || _listenersWithTypeAndTarget == null)
			{
				return false;
			}

			EventListenerWithTypeAndTarget l = null;
			if (!_listenersWithTypeAndTarget.TryGetValue(eventType, out l))
			{
				return false;
			}

			_listenersWithTypeAndTarget[eventType] -= listener;

			if (_listenersWithTypeAndTarget[eventType] == null)
			{
				_listenersWithTypeAndTarget.Remove(eventType);
			}

			return true;
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithTypeAndData listener)
		{
			if (_disposed || _listenersWithTypeAndData == null)
			{
				return false;
			}

			EventListenerWithTypeAndData l = null;
			if (!_listenersWithTypeAndData.TryGetValue(eventType, out l))
			{
				return false;
			}

			_listenersWithTypeAndData[eventType] -= listener;

			if (_listenersWithTypeAndData[eventType] == null)
			{
				_listenersWithTypeAndData.Remove(eventType);
			}

			return true;
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithTargetAndData listener)
		{
			if (_disposed || _listenersWithTargetAndData == null)
			{
				return false;
			}

			EventListenerWithTargetAndData l = null;
			if (!_listenersWithTargetAndData.TryGetValue(eventType, out l))
			{
				return false;
			}

			_listenersWithTargetAndData[eventType] -= listener;

			if (_listenersWithTargetAndData[eventType] == null)
			{
				_listenersWithTargetAndData.Remove(eventType);
			}

			return true;
		}

		public virtual bool RemoveEventListener(string eventType, EventListenerWithTypeAndTargetAndData listener)
		{
			if (_disposed || _listenersWithTypeAndTargetAndData == null)
			{
				return false;
			}

			EventListenerWithTypeAndTargetAndData l = null;
			if (!_listenersWithTypeAndTargetAndData.TryGetValue(eventType, out l))
			{
				return false;
			}

			_listenersWithTypeAndTargetAndData[eventType] -= listener;

			if (_listenersWithTypeAndTargetAndData[eventType] == null)
			{
				_listenersWithTypeAndTargetAndData.Remove(eventType);
			}

			return true;
		}

		public virtual bool RemoveListener(EventListenerWithTypeAndTargetAndData listener)
		{
			// Unlike typed removal, this returns true whenever any global listener exists, whether
			// or not the given one was among them.
			if (_disposed || null == _globalListenersWithTypeAndTargetAndData)
			{
				return false;
			}
			
			// Removing the last handler leaves the field null, which DispatchEvent checks before
			// invoking.
			_globalListenersWithTypeAndTargetAndData -= listener;
			
			return true;
		}

		/// <summary>
		/// Clears contents but keeps the dictionaries allocated, so later adds reuse them.
		/// </summary>
		public virtual void RemoveAllListeners()
		{
			if (_disposed)
			{
				return;
			}
			
			if (_listeners != null)
			{
				_listeners.Clear();
			}
			
			if (_listenersWithType != null)
			{
				_listenersWithType.Clear();
			}
			
			if (_listenersWithTarget != null)
			{
				_listenersWithTarget.Clear();
			}
			
			if (_listenersWithData != null)
			{
				_listenersWithData.Clear();
			}
			
			if (_listenersWithTypeAndTarget != null)
			{
				_listenersWithTypeAndTarget.Clear();
			}
			
			if (_listenersWithTypeAndData != null)
			{
				_listenersWithTypeAndData.Clear();
			}
			
			if (_listenersWithTargetAndData != null)
			{
				_listenersWithTargetAndData.Clear();
			}
			
			if (_listenersWithTypeAndTargetAndData != null)
			{
				_listenersWithTypeAndTargetAndData.Clear();
			}
			
			// The global delegate is reset too, unlike in the per-type overload below.
			_globalListenersWithTypeAndTargetAndData = null;
			
		}

		/// <summary>
		/// Removes the entry for this type from every typed family. Global listeners are left in
		/// place and will still hear this event.
		/// </summary>
		public virtual void RemoveAllListeners(string eventType)
		{
			if (_disposed)
			{
				return;
			}
			
			if (_listeners != null)
			{
				_listeners.Remove(eventType);
			}
			
			if (_listenersWithType != null)
			{
				_listenersWithType.Remove(eventType);
			}
			
			if (_listenersWithTarget != null)
			{
				_listenersWithTarget.Remove(eventType);
			}
			
			if (_listenersWithData != null)
			{
				_listenersWithData.Remove(eventType);
			}
			
			if (_listenersWithTypeAndTarget != null)
			{
				_listenersWithTypeAndTarget.Remove(eventType);
			}
			
			if (_listenersWithTypeAndData != null)
			{
				_listenersWithTypeAndData.Remove(eventType);
			}
			
			if (_listenersWithTargetAndData != null)
			{
				_listenersWithTargetAndData.Remove(eventType);
			}
			
			if (_listenersWithTypeAndTargetAndData != null)
			{
				_listenersWithTypeAndTargetAndData.Remove(eventType);
			}
		}
		
		/// <summary>
		/// Listeners that take data receive null through this overload.
		/// </summary>
		public virtual void DispatchEvent(string eventType)
		{
			DispatchEvent(eventType, null);
		}

		/// <summary>
		/// Every handler registered for eventType across the eight families, plus every global
		/// handler, runs once per call.
		/// </summary>
		public virtual void DispatchEvent(string eventType, IEventData data)
		{
			if (_disposed)
			{
				return;
			}

			// Families run in a fixed order: no arguments, type, target, data, type and target,
			// type and data, target and data, all three, then global. Within one family, handlers
			// run in the order they were last added.
			if (_listeners != null)
			{
				EventListener l = null;
				// A fetched delegate is immutable, so handlers added or removed by a listener
				// during this call do not change the list already running. Families looked up
				// later in the same call do see such changes.
				if (_listeners.TryGetValue(eventType, out l))
				{
					// An exception from any handler propagates out of DispatchEvent and skips
					// every handler and family after it.
					l();
				}
			}

			if (_listenersWithType != null)
			{
				EventListenerWithType l = null;
				if (_listenersWithType.TryGetValue(eventType, out l))
				{
					l(eventType);
				}
			}

			if (_listenersWithTarget != null)
			{
				EventListenerWithTarget l = null;
				if (_listenersWithTarget.TryGetValue(eventType, out l))
				{
					l(_target);
				}
			}

			if (_listenersWithData != null)
			{
				EventListenerWithData l = null;
				if (_listenersWithData.TryGetValue(eventType, out l))
				{
					l(data);
				}
			}

			if (_listenersWithTypeAndTarget != null)
			{
				EventListenerWithTypeAndTarget l = null;
				if (_listenersWithTypeAndTarget.TryGetValue(eventType, out l))
				{
					l(eventType, _target);
				}
			}

			if (_listenersWithTypeAndData != null)
			{
				EventListenerWithTypeAndData l = null;
				if (_listenersWithTypeAndData.TryGetValue(eventType, out l))
				{
					l(eventType, data);
				}
			}

			if (_listenersWithTargetAndData != null)
			{
				EventListenerWithTargetAndData l = null;
				if (_listenersWithTargetAndData.TryGetValue(eventType, out l))
				{
					l(_target, data);
				}
			}

			if (_listenersWithTypeAndTargetAndData != null)
			{
				EventListenerWithTypeAndTargetAndData l = null;
				if (_listenersWithTypeAndTargetAndData.TryGetValue(eventType, out l))
				{
					l(eventType, _target, data);
				}
			}

			if (null != _globalListenersWithTypeAndTargetAndData)
			{
				// The global delegate gets the same three arguments as the last typed family.
				_globalListenersWithTypeAndTargetAndData(eventType, _target, data);
			}
		}

		#endregion

		#region IDisposable
		
		/// <summary>
		/// Calling Dispose twice is harmless; the second call returns at once.
		/// </summary>
		public virtual void Dispose()
		{
			if (_disposed)
			{
				return;
			}

			// Listeners are removed before the flag is set, since RemoveAllListeners returns early
			// once disposed.
			RemoveAllListeners();
			_disposed = true;
		}
		
		#endregion
	}
}
