using System;
using System.Collections;

namespace Com.NordeVo.Coroutine
{
	/// <summary>
	/// The types of channels a coorutine can use.
	/// Think about it as if there were various coroutiner, ins such a way the developper could avoid into dispatching all coroutines in a single process.
	/// As each channel has its own routine, a coroutine will be paired with its other onesin a more efficient way.
	/// </summary>
	public enum CoroutineChannel
	{
		/// <summary>
		/// Each channel runs its own routine, so coroutines on one channel never hold up those on
		/// another.
		/// </summary>
		DEFAULT				= 0,	// The standard channel. Most coroutines don't need other one.
		/// <summary>
		/// Server calls get their own channel so slow file or tile work cannot delay them.
		/// </summary>
		SERVER_CALLS		= 1,	// Intensive channel for server call has it requires reactivity
		/// <summary>
		/// Loading and saving use separate channels so a save never waits behind a load.
		/// </summary>
		LOCAL_FILES_LOADING	= 2,	// IO bound for local json reading
		LOCAL_FILES_SAVING	= 3,	// IO bound for local json writting
		ANIMATION			= 4,	// For flow animation
		/// <summary>
		/// Protobuf serialisation has its own channel because it can take several frames.
		/// </summary>
		PROTO_SER			= 5,	// For serialisation/unserialisation tasks
		/// <summary>
		/// Looping coroutines stacked through StackLoopingCoroutine go here.
		/// </summary>
		LOOPS				= 6,	// For conditional loops
		/// <summary>
		/// Tile requests are frequent while the map is shown, so they are kept apart.
		/// </summary>
		TILE_REQUEST		= 7		// For intensive tile requesting, mainly in map zone  
	};

	/// <summary>
	/// This interface represents looping routines.
	/// Rustling the routine it traverses a condition check, then a routine it given to be looped over, and eventually a sleep time from the iterations.
	/// </summary>
	public delegate System.Collections.IEnumerator LoopingRoutine ();

	/// <summary>
	/// This interface provides methods to give traces over standard and conditionnal coroutines (aka looping coroutines).
	/// It allows in a very simple way to dispatch unity coroutines in various channels.
	/// A UUID is generated every time client call the provider to stack a coroutine in a channel, that way the tream of work can be commited everywhen somewhere else in the code.
	/// </summary>
	public interface ICoroutiner
	{
		/// <summary>
		/// Stacks the given coroutine to the provided channel.
		/// </summary>
		/// <returns>The coroutine.</returns>
		/// <param name="routine">Optional routine or routine's loop.</param>
		/// <param name="channel">Channel's name holding.</param>
		String StackCoroutine (System.Collections.IEnumerator routine, CoroutineChannel channel);

		/// <summary>
		/// Adds a looping coroutine.
		/// </summary>
		/// <returns>The looping coroutine.</returns>
		/// <param name="loopingRoutine">Looping routine to process indenpendently.</param>
		String StackLoopingCoroutine (LoopingRoutine loopingRoutine);
		
		/// <summary>
		/// Unstack the coroutine given its unique identifier.
		/// </summary>
		/// <param name="coroutineId">Coroutine unique identifier.</param>
		bool UnstackCoroutine (String coroutineId);
	}
}
