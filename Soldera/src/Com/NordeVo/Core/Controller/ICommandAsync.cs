using System;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Controller
{
	/// <summary>
	/// An asynchronous command which is also a controller.
	/// </summary>
	public interface ICommandAsync : IDisposable, IController, IEventDispatcher
	{
		/// <summary>
		/// Gets a value indicating whether the command is running.
		/// </summary>
		bool IsRunning { get; }

		/// <summary>
		/// Gets the weight of the command.
		/// </summary>
		double Weight { get; }
	}
}
