using System;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Event
{	

	/// <summary>
	/// Eight delegate shapes take every combination of type, target and data.
	/// </summary>
	public delegate void EventListener();
	/// <summary>
	/// A listener of this shape can tell which dispatcher fired the event when it is registered on
	/// several.
	/// </summary>
	public delegate void EventListenerWithTarget(IEventDispatcher target);
	public delegate void EventListenerWithType(string eventType);
	public delegate void EventListenerWithData(IEventData data);

	/// <summary>
	/// Only the forms that take IEventData receive a payload. The others drop any data given to
	/// DispatchEvent.
	/// </summary>
	public delegate void EventListenerWithTypeAndData(string eventType, IEventData data);
	public delegate void EventListenerWithTypeAndTarget(string eventType, IEventDispatcher target);
	public delegate void EventListenerWithTargetAndData(IEventDispatcher target, IEventData data);
	/// <summary>
	/// This is the only shape accepted by AddListener without an event type, so a listener
	/// registered that way hears every event.
	/// </summary>
	public delegate void EventListenerWithTypeAndTargetAndData(string eventType, IEventDispatcher target, IEventData data);


	/// <summary>
	/// This interface provides a basic skeleton for application event-based comunications.
	/// It is implemented by the BasicEventDispatcher.
	/// </summary>
	public interface IEventDispatcher : IDisposable
	{
		/// <summary>
		/// Called to let client use EventListener of type type IEventListenerWithTypeAndTargetAndData 
		/// This is called from BasicEventDispatcher
		/// </summary>
		/// <param name="listener">The listener list.</param>
		bool AddListener(EventListenerWithTypeAndTargetAndData listener);

		/// <summary>
		/// Called from IEventDispatcher to delete listenner
		/// </summary>
		bool RemoveListener(EventListenerWithTypeAndTargetAndData listener);

		/// <summary>
		/// Adds the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool AddEventListener(string eventType, EventListener listener);
		
		/// <summary>
		/// Adds the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool AddEventListener(string eventType, EventListenerWithType listener);

		/// <summary>
		/// Adds the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool AddEventListener(string eventType, EventListenerWithTarget listener);

		/// <summary>
		/// Adds the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool AddEventListener(string eventType, EventListenerWithData listener);

		/// <summary>
		/// Adds the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool AddEventListener(string eventType, EventListenerWithTypeAndTarget listener);

		/// <summary>
		/// Adds the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool AddEventListener(string eventType, EventListenerWithTypeAndData listener);

		/// <summary>
		/// Adds the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool AddEventListener(string eventType, EventListenerWithTargetAndData listener);

		/// <summary>
		/// Adds the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool AddEventListener(string eventType, EventListenerWithTypeAndTargetAndData listener);
		
		/// <summary>
		/// Removes the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool RemoveEventListener(string eventType, EventListener listener);
		
		/// <summary>
		/// Removes the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool RemoveEventListener(string eventType, EventListenerWithType listener);

		/// <summary>
		/// Removes the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool RemoveEventListener(string eventType, EventListenerWithTarget listener);

		/// <summary>
		/// Removes the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool RemoveEventListener(string eventType, EventListenerWithData listener);

		/// <summary>
		/// Removes the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool RemoveEventListener(string eventType, EventListenerWithTypeAndTarget listener);

		/// <summary>
		/// Removes the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool RemoveEventListener(string eventType, EventListenerWithTypeAndData listener);

		/// <summary>
		/// Removes the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool RemoveEventListener(string eventType, EventListenerWithTargetAndData listener);

		/// <summary>
		/// Removes the event listener.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='listener'>
		/// Listener.
		/// </param>
		bool RemoveEventListener(string eventType, EventListenerWithTypeAndTargetAndData listener);
		
		/// <summary>
		/// Removes all listeners.
		/// </summary>
		void RemoveAllListeners();
		
		/// <summary>
		/// Removes all listeners.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		void RemoveAllListeners(string eventType);

		/// <summary>
		/// Dispatchs the specified event.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		void DispatchEvent(string eventType);
	
		/// <summary>
		/// Dispatchs the specified event.
		/// </summary>
		/// <param name='eventType'>
		/// Event type.
		/// </param>
		/// <param name='data'>
		/// Data.
		/// </param>
		void DispatchEvent(string eventType, IEventData data);
	}
}
