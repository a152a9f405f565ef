using System;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Core.Controller
{
	/// <summary>
	/// An asynchronous command made of several asynchronous commands.
	/// </summary>
	public interface IMacroCommandAsync : IDisposable, ICommandAsync, IController, IEventDispatcher
	{
		/// <summary>
		/// Adds a command.
		/// </summary>
		/// <param name="cmd">The command to add.</param>
		void AddCommand(ICommandAsync cmd);
	}
}
