/*
 * Registers controllers as listeners on the one dispatcher it is handed, so an event raised there
 * reaches each controller's HandleEvent with its type and data. After Dispose, every call is a
 * no-op.
 */
using System;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Controller
{
	public class FrontController : IDisposable
	{
		#region Properties

		private IEventDispatcher _frontDispatcher;
		private bool _disposed = false;

		#endregion

		#region Methods

		public FrontController(IEventDispatcher frontDispatcher)
		{
			_frontDispatcher = frontDispatcher;
		}

		public bool AddController(string eventType, IController controller)
		{
			if (_disposed)
			{
				return false;
			}

			EventListenerWithTypeAndData listener = controller.HandleEvent;

			return _frontDispatcher.AddEventListener(eventType, listener);
		}

		public bool RemoveController(string eventType, IController controller)
		{
			if (_disposed)
			{
				return false;
			}

			// A fresh delegate over the same instance method compares equal to the one that was
			// added, so removal matches it.
			EventListenerWithTypeAndData listener = controller.HandleEvent;

			return _frontDispatcher.RemoveEventListener(eventType, listener);
		}

		public bool RemoveController(string eventType)
		{
			if (_disposed)
			{
				return false;
			}

			// Drops listeners of every signature for this type, not only controllers.
			_frontDispatcher.RemoveAllListeners(eventType);

			return true;
		}

		public void Clear()
		{
			if (_disposed)
			{
				return;
			}

			_frontDispatcher.RemoveAllListeners();
		}

		#endregion

		#region IDisposable

		public void Dispose()
		{
			if (_disposed)
			{
				return;
			}

			// Clear runs before _disposed is set, since it returns early afterwards.
			Clear();

			_frontDispatcher = null;

			_disposed = true;
		}

		#endregion
	}
}
