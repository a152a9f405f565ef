using System;
using System.Collections;
using System.Threading;

using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Threading
{
	/// <summary>
	/// Runs _threadedFunction on a worker thread. The Run coroutine waits for it and then calls
	/// _dispatchEndEvent on the thread that runs the coroutine, so listeners hear EVT_COMPLETE (or
	/// EVT_ERROR when _threadedFunction threw) on the frame thread.
	/// </summary>
	public abstract class ThreadedJob : EventDispatcher
	{
		public const string EVT_COMPLETE = BasicEventTypes.COMPLETE;

		private volatile bool _isWorking;
		private Exception _error;

		protected abstract void _threadedFunction();

		public IEnumerator Run()
		{
			if (_disposed || _isWorking)
			{
				yield break;
			}

			_isWorking = true;
			Thread thread = new Thread(_work);
			thread.IsBackground = true;
			thread.Start();

			while (_isWorking)
			{
				yield return null;
			}

			_dispatchEndEvent();
		}

		/// <summary>
		/// Runs the job on the calling thread and dispatches its end event at once.
		/// </summary>
		public void SyncRun()
		{
			if (_disposed || _isWorking)
			{
				return;
			}

			_isWorking = true;
			_work();
			_dispatchEndEvent();
		}

		/// <summary>
		/// Clears the outcome of the last run. Refused (null) once disposed or while the worker runs,
		/// so subclasses then leave their fields untouched.
		/// </summary>
		public virtual ThreadedJob Reset()
		{
			if (_disposed || _isWorking)
			{
				return null;
			}

			_error = null;
			return this;
		}

		protected virtual void _dispatchEndEvent()
		{
			DispatchEvent(_error == null ? EVT_COMPLETE : BasicEventTypes.ERROR);
		}

		private void _work()
		{
			_error = null;
			try
			{
				_threadedFunction();
			}
			catch (Exception e)
			{
				_error = e;
			}
			_isWorking = false;
		}
	}
}
