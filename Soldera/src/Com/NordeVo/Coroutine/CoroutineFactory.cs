/*
 * Runs coroutines on persistent, pooled GameObjects and queues them per channel, with a
 * concurrency limit for each channel. A stack call builds an id, takes a CoroutinerScript from the
 * pool or creates one, and hands it to that channel's ChannelCoroutineFactory. That factory starts
 * scripts while its running count is under the limit; a negative limit means no limit. When a
 * script ends or is cancelled, it first raises EVT_WILL_DISPOSE, which drops its id and lets its
 * channel start another waiting script, and then EVT_ON_DISPOSED, which returns it to the pool.
 * Stack and unstack calls return null or false until InitGameActor has run.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.NordeVo.Coroutine {

	public class CoroutineFactory : BasicMonoBehaviourModel, ICoroutiner {

		/// <summary>
		/// Scripts that have finished and wait to be reused; _getNewScript takes from the front of
		/// this list.
		/// </summary>
		private List<CoroutinerScript> _pooledScripts;
		/// <summary>
		/// Every script ever created, pooled or not, so that Dispose can detach from each of them
		/// and dispose it.
		/// </summary>
		private List<CoroutinerScript> _allScripts;
		/// <summary>
		/// Maps ids to scripts that are still stacked; an entry is removed as soon as its script is
		/// about to dispose.
		/// </summary>
		private Dictionary<string, CoroutinerScript> _allScriptsById;

		private Dictionary<CoroutineChannel, ChannelCoroutineFactory> _factoriesByChannel;
		private List<ChannelCoroutineFactory> _factoriesList;

		/// <summary>
		/// Counter used in ids; it wraps back to 1 after 999999.
		/// </summary>
		private int _uidHelper;

		// CONSTRUCTOR //

		public CoroutineFactory () {}

		// OVERRIDEN METHODS: MONO BEHAVIOUR MODEL //

		override public void Awake () {
			base.Awake ();
			// Keeps the factory, and with it the parented script objects, alive across scene
			// loads.
			DontDestroyOnLoad ( gameObject );
		}
		
		override public void InitGameActor () {

			// A second call does nothing, so collections already in use are not replaced.
			if ( _isInit ) return;

			_pooledScripts = new List<CoroutinerScript>();
			_allScripts = new List<CoroutinerScript>();
			_allScriptsById = new Dictionary<string, CoroutinerScript>();

			_factoriesByChannel = new Dictionary<CoroutineChannel, ChannelCoroutineFactory>();
			_factoriesList = new List<ChannelCoroutineFactory>();

			base.InitGameActor();
			_setReadyForGameInit();
		}

		// PUBLIC METHODS //

		public string StackLoopingCoroutine ( LoopingRoutine loopingRoutine ) {
			return _stackCoroutine ( loopingRoutine );
		}

		public string StackCoroutine ( IEnumerator routine, CoroutineChannel channel ) {
			return _stackCoroutine ( routine, channel );
		}

		public bool UnstackCoroutine ( string coroutineId ) {

			// Unknown ids return false, including ids of scripts that have already finished.
			if ( !_isInit || coroutineId == null || _allScriptsById == null ) return false;

			CoroutinerScript script = null;
			if ( !_allScriptsById.TryGetValue ( coroutineId, out script ) ) return false;

			int l = _factoriesList.Count;
			ChannelCoroutineFactory factory;
			// The id is not used to look up its channel; each channel is asked in turn and the
			// first one holding the script handles it.
			for ( int i = 0; i < l; i++ ) {

				factory = _factoriesList[i];
				if ( factory.UnstackCoroutine ( script ) ) return true;

			}

			return false;

		}

		override public void Dispose () {

			// Calling Dispose before InitGameActor does nothing.
			if ( !_isInit ) return;

			int l = _allScripts.Count;
			CoroutinerScript script;
			for ( int i = 0; i < l; i++ ) {
				script = _allScripts[i];
				// Listeners are removed before each script is disposed, so any dispose events no
				// longer call back into this factory while its collections are being cleared.
				script.RemoveEventListener ( CoroutinerScript.EVT_ON_DISPOSED,_onScriptDisposed );
				script.RemoveEventListener ( CoroutinerScript.EVT_WILL_DISPOSE,_onScriptWillDispose );
				script.Dispose();
			}

			_allScripts.Clear();
			_allScripts = null;

			_pooledScripts.Clear();
			_pooledScripts = null;

			_allScriptsById.Clear();
			_allScriptsById = null;

			l = _factoriesList.Count;
			for ( int i = 0; i < l; i++ ) {
				ChannelCoroutineFactory factory = _factoriesList[i];
				factory.Dispose();
			}

			_factoriesList.Clear();
			_factoriesList = null;
			_factoriesByChannel.Clear();
			_factoriesByChannel = null;

			_uidHelper = 0;

			base.Dispose();

		}

		// PRIVATE METHODS //

		private string _stackCoroutine ( LoopingRoutine routine ) {
			if ( !_isInit || routine == null ) return null;
			// Looping routines always use the LOOPS channel, which has no concurrency limit.
			ChannelCoroutineFactory factory = _getChannelFactory( CoroutineChannel.LOOPS );
			string id = _newUID ( CoroutineChannel.LOOPS );
			CoroutinerScript script = _getNewScript ( id );
			script.LoopingRoutine = routine;
			factory.StackCoroutine ( script );
			return id;
		}

		private string _stackCoroutine ( IEnumerator routine, CoroutineChannel channel ) {
			if ( !_isInit || routine == null ) return null;
			ChannelCoroutineFactory factory = _getChannelFactory( channel );
			string id = _newUID ( channel );
			CoroutinerScript script = _getNewScript ( id );
			script.Routine = routine;
			factory.StackCoroutine ( script );
			return id;
		}

		private string _newUID ( CoroutineChannel channel ) {
			_uidHelper++;
			// Example: after id number 999999, the next id uses 1 again, such as
			// "Coroutine.LOOPS_1".
			if ( _uidHelper > 999999 ) _uidHelper = 1;
			return "Coroutine."+channel.ToString() +"_" + _uidHelper;
		}

		private ChannelCoroutineFactory _getChannelFactory ( CoroutineChannel channel ) {

			ChannelCoroutineFactory factory = null;
			if ( !_factoriesByChannel.TryGetValue ( channel,out factory ) ) {
				// A channel's factory is created on first use, with the limit taken from
				// _getMaxSimultaneousCoroutines. It is also added to the list so that
				// UnstackCoroutine and Dispose can iterate over it.
				_factoriesByChannel.Add ( channel,factory = new ChannelCoroutineFactory(_getMaxSimultaneousCoroutines(channel)) );
				_factoriesList.Add(factory);
			}

			return factory;

		}

		private int _getMaxSimultaneousCoroutines ( CoroutineChannel channel ) {

			// A value of -1 means unlimited and 1 runs the channel's coroutines one at a time.
			// Channels not listed here are unlimited.
			switch ( channel ) {
				case CoroutineChannel.ANIMATION:					return -1;
				case CoroutineChannel.LOCAL_FILES_LOADING:			return 1;
				case CoroutineChannel.LOCAL_FILES_SAVING:			return 1;
				case CoroutineChannel.SERVER_CALLS:					return 1;
				case CoroutineChannel.PROTO_SER:					return 10;
				case CoroutineChannel.LOOPS:						return -1;
				case CoroutineChannel.TILE_REQUEST:					return 5;
				default:											return -1;
			}

		}

		private CoroutinerScript _getNewScript ( string id ) {
			CoroutinerScript script = null;
			// Clearing IsDisposed on a reused script lets _dispose run again when it finishes. Its
			// listeners stay attached from when it was created.
			if ( _pooledScripts.Count > 0 ) {
				script = _pooledScripts[0];
				_pooledScripts.RemoveAt ( 0 );
				script.IsDisposed = false;
			} else {
				// A new script gets its own child object, and the two listeners are attached only
				// here, once for the script's whole life.
				GameObject go = new GameObject(id);
				go.transform.parent = this.gameObject.transform;
				go.AddComponent<CoroutinerScript>();
				script = (CoroutinerScript)go.GetComponent(typeof(CoroutinerScript));
				script.AddEventListener ( CoroutinerScript.EVT_ON_DISPOSED,_onScriptDisposed );
				script.AddEventListener ( CoroutinerScript.EVT_WILL_DISPOSE,_onScriptWillDispose );
				UnityEngine.Object.DontDestroyOnLoad(go);
				_allScripts.Add ( script );
			}
			script.gameObject.name = id;
			script.CoroutineId = id;
			_allScriptsById.Add ( id,script );
			return script;
		}

		private void _onScriptDisposed ( IEventDispatcher target ) {
			// This is raised last in _dispose, after the script's fields are cleared, so the pool
			// only receives reset scripts.
			_pooledScripts.Add ( (CoroutinerScript) target );
		}

		private void _onScriptWillDispose ( IEventDispatcher target ) {
			// This runs before _dispose clears CoroutineId, so the id can still be read here.
			_allScriptsById.Remove ( ((CoroutinerScript) target).CoroutineId );
		}

		// INNER CLASSES //

		private class ChannelCoroutineFactory : IDisposable {

			private int _maxSimultaneousCoroutines;

			private List<CoroutinerScript> _running;
			private List<CoroutinerScript> _waiting;

			// CONSTRUCTOR //

			public ChannelCoroutineFactory ( int maxSimultaneousCoroutines ) {
				_maxSimultaneousCoroutines = maxSimultaneousCoroutines;
				_running = new List<CoroutinerScript>();
				_waiting = new List<CoroutinerScript>();
			}

			// PUBLIC METHODS //

			public void StackCoroutine ( CoroutinerScript coroutiner ) {
				_waiting.Add ( coroutiner );
				_check();
			}

			public bool UnstackCoroutine ( CoroutinerScript coroutiner ) {

				// A waiting script has no channel listener yet, so cancelling it only sends it
				// back to the pool. Cancelling a running script raises EVT_WILL_DISPOSE, and
				// _onCoroutinerDisposed then frees its slot and starts the next one.
				if ( _waiting.Contains ( coroutiner ) ) {
					_waiting.Remove ( coroutiner );
					coroutiner.Cancel();
					return true;
				} else if ( !_running.Contains ( coroutiner ) ) return false;

				coroutiner.Cancel();
				return true;

			}

			public void Dispose () {

				int l = _running.Count;
				CoroutinerScript script;
				for ( int i = 0; i < l; i++ ) {

					script = _running[i];
					// Detaching before Cancel keeps the cancellation from starting waiting
					// scripts. Waiting scripts are only dropped from the list, not cancelled.
					script.RemoveEventListener ( CoroutinerScript.EVT_WILL_DISPOSE,_onCoroutinerDisposed );
					script.Cancel();

				}

				_running.Clear();
				_waiting.Clear();

			}

			// PRIVATE METHODS //

			private void _check () {

				// Each call starts at most one script and runs again whenever a running script
				// ends.
				if ( ( _maxSimultaneousCoroutines >= 0 && _running.Count >= _maxSimultaneousCoroutines ) || _waiting.Count < 1 ) return;

				// The most recently stacked script runs first. Example: if A, B and C are stacked
				// on SERVER_CALLS (limit 1), A starts at once; when A ends, C starts before B.
				CoroutinerScript script = _waiting[ _waiting.Count - 1 ];
				_waiting.Remove(script);
				_running.Add ( script );
				// The listener is attached before StartNow because a routine that finishes without
				// yielding disposes inside StartNow, and its end must still be reported.
				script.AddEventListener ( CoroutinerScript.EVT_WILL_DISPOSE,_onCoroutinerDisposed );
				script.StartNow();

			}

			private void _onCoroutinerDisposed ( IEventDispatcher target ) {

				CoroutinerScript script = (CoroutinerScript)target;
				script.RemoveEventListener ( CoroutinerScript.EVT_WILL_DISPOSE,_onCoroutinerDisposed );

				_running.Remove ( script );

				// Removing the script frees a slot, so a waiting script can start.
				_check();

			}

		}

		/// <summary>
		/// The MonoBehaviour that runs one routine, or repeats one looping routine, and raises
		/// events when it stops.
		/// </summary>
		private class CoroutinerScript : MonoBehaviourDispatcher {

			public const string EVT_WILL_DISPOSE = "EVT_WILL_DISPOSE";
			public const string EVT_ON_DISPOSED = "EVT_ON_DISPOSED";

			public string CoroutineId;

			public IEnumerator Routine;
			public LoopingRoutine LoopingRoutine;
			
			/// <summary>
			/// Guards _dispose against running twice; _getNewScript resets it when the script is
			/// reused.
			/// </summary>
			public bool IsDisposed;

			// PUBLIC METHODS //

			public void StartNow () {
				StartCoroutine(_process());
			}

			public void Cancel () {
				_dispose();
			}

			// PRIVATE METHODS //

			private IEnumerator _process() {

				// Waits for the nested coroutine to finish. The looping delegate is called on each
				// pass, so each pass gets a fresh enumerator.
				yield return StartCoroutine ( LoopingRoutine == null ? Routine : LoopingRoutine() );

				if ( LoopingRoutine != null ) {
					// A looping script restarts until it is cancelled, so it never frees itself.
					StartNow();
					yield break;
				}

				_dispose();

			}

			private void _dispose () {
				if ( IsDisposed ) return;
				// Stops the routine before any listener reacts to the events below.
				StopAllCoroutines ( );
				// This is dispatched while CoroutineId is still set, so the factory can remove the
				// script by id. EVT_ON_DISPOSED follows after the reset.
				DispatchEvent ( EVT_WILL_DISPOSE );
				IsDisposed = true;
				LoopingRoutine = null;
				CoroutineId = null;
				gameObject.name = "Com.NordeVo.Coroutine.Pooled";
				Routine = null;
				DispatchEvent ( EVT_ON_DISPOSED );
			}

		}

	}

}
