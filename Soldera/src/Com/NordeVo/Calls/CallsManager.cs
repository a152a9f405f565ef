/*
 * Batches outgoing server actions, sends them as one protobuf request at a time and routes each
 * response back to the handlers that asked for it. AddCallAction puts actions in a signed or
 * unsigned stack and arms a 0.2-second delay coroutine. CallNow then moves one stack into
 * _callingCollection, which also serves as the in-flight flag. The query passes through
 * ThreadedSerializer, a WWW post in _enumCall and ThreadedDeserializer, and each stage is started
 * by the previous stage's completion event and tracked through the shared _coroutineId. After
 * results or errors reach the handlers, the collection and its actions go back to pools and
 * CallNow runs again to send whatever was stacked in the meantime.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Threading;
using Com.NordeVo.Error;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Protobuf;
using Com.NordeVo.App;
using Com.NordeVo.Core.Model;
using Com.NordeVo.LifeCycle;

namespace Com.NordeVo.Calls
{
	public class CallsManager:BasicModel, ICallsMaker, ILifeCycleAware
	{
		/// <summary>
		/// Delay before a stacked batch is sent, so actions added within a few frames of each other
		/// share one request; at 60 fps this is about 12 frames.
		/// </summary>
		private const float _SHORTLY_CALL_DELAY_SECONDS = 0.2f;
		/// <summary>
		/// Limit on accumulated frame time while waiting for a response; past it the batch is
		/// failed with GetError(2002).
		/// </summary>
		private const float _CALL_TIMEOUT_SECONDS = 10f;
		private const string ENV_URL_PLAYER_PREFERENCE_KEY = "EnvUrl";
		
		protected string __url;
		
		protected Dictionary<string, string> _headers;
		
		protected ICallActionsUtility _actionsUtility;
		
        /// <summary>
        /// Signed actions waiting to be sent; null until the first signed add after a send, then
        /// handed over whole to CallNow.
        /// </summary>
        private CallActionsCollection _stackingCollectionSigned;
		
        private CallActionsCollection _stackingCollectionUnsigned;
		
        /// <summary>
        /// Batch currently in flight; non-null exactly while a request is pending (see _isCalling),
        /// which blocks both CallNow and _callShortly.
        /// </summary>
        private CallActionsCollection _callingCollection;
		
        /// <summary>
        /// Emptied collections and actions kept for reuse, filled by
        /// _disposeCollection/_disposeAction and taken from the front.
        /// </summary>
        private List<CallActionsCollection> _pooledCollections;
		
        private List<CallAction> _pooledActions;
		
        private ThreadedDeserializer _deserializer;
		
        private ThreadedSerializer _serializer;
		
        private IAppTokenProvider _tokenProvider;
		
        /// <summary>
        /// True while a delay coroutine from _callShortly is pending, so repeated adds do not
        /// restart the timer.
        /// </summary>
        private bool _willCallShorlty;
		
        private CallQueryInjectParams _queryInjectParams;
		
        private GameSettings.IGameSettingsProvider _mGameSettings;
		
        private IDateProvider _mDate;
		
		/// <summary>
		/// One event instance reused for every server timestamp dispatch.
		/// </summary>
		private DateEvent _evtDate = new DateEvent ();
		
        private ICoroutiner _coroutiner;
		
		/// <summary>
		/// Id of the latest coroutine stacked by any stage; each stage overwrites it, so
		/// UnstackCoroutine in CallNow and Dispose reaches only the most recent one.
		/// </summary>
		private string _coroutineId;
		
		private ILifeCycleEventsProvider _lifeCycleEventsProvider;
		
		/// <summary>
		/// Set by OnGameInit; until then the delay coroutine re-arms itself instead of sending.
		/// </summary>
		private bool _isMvcSystemReady;
		
        private Environment _environment;
		
		public CallsManager ()
		{
		}
		
		public virtual void InitGameActor(ICallActionsUtility actionsUtility,
			Com.NordeVo.Coroutine.ICoroutiner coroutiner,
			ILifeCycleEventsProvider lifeCycleEventsProvider,
			GameSettings.IGameSettingsProvider mGameSettings,
			IDateProvider mDate)
		{
			// An early return skips everything below, including lifecycle registration and the
			// settings listener.
			if (_isInit)
				return;
			if (actionsUtility == null)
				return;
			if (coroutiner == null)
				return;
			// mGameSettings and lifeCycleEventsProvider are used without a null check, so callers
			// must pass both.
			_mGameSettings = mGameSettings;
			_coroutiner = coroutiner;
			_actionsUtility = actionsUtility;
			_mDate = mDate;
			_lifeCycleEventsProvider = lifeCycleEventsProvider;
            _lifeCycleEventsProvider.RegisterLifeCycleAware(this);
			
			InitGameActor();
			
			// The listener is added before the direct call, so settings that are already ready are
			// handled now and settings that are not yet ready trigger _checkReady later.
			_mGameSettings.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			
			_checkReady();
		}
		
		public override int OnGameInitHandlingRank {
			get {
				return 100;
			}
		}
		
		public override void OnGameInit ()
		{
			_isMvcSystemReady = true;
			
			base.OnGameInit ();
		}
		
		public IAppTokenProvider TokenProvider {
			get {
				return _tokenProvider;
			}
		}
		
		/// <summary>
		/// Runs on each ready event until settings report IsReady, then removes its own listener so
		/// this setup happens once. It builds the pools, headers, URL, token provider and both
		/// jobs, wiring each job's completion event to the next step of the send pipeline.
		/// </summary>
		private void _checkReady()
		{
            if (!_mGameSettings.IsReady) {
                return;
            }
			
			_mGameSettings.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			_mGameSettings.AddEventListener("EVT_CHANGE", _onGameSettingsChanged);
			
			_pooledCollections = new List<CallActionsCollection>();
			_pooledActions = new List<CallAction>();
			
			_headers = new Dictionary<string, string>();
            // The request body is raw protobuf, or the signed frame around it, not form data.
            _headers.Add("Content-Type", "application/octet-stream");
			
			_environment = Environment.PROD;
			
			// A non-empty PlayerPrefs URL overrides this PROD default.
			_url = ServerCallsConf.GetServerCallsUrlFromEnv(_environment);

			_tokenProvider = new AppTokenProvider (this);
			_tokenProvider.AddEventListener("EVT_COMPLETE", _onTokenProviderResult);
			_tokenProvider.AddEventListener ("EVT_ERROR", _onTokenProviderResult);

			_queryInjectParams = new CallQueryInjectParams();

			_deserializer = new ThreadedDeserializer ();
			_deserializer.AddEventListener ("EVT_COMPLETE", _onServerResponseDeserialized);
			
			_serializer = new ThreadedSerializer ();
			// Copied once here and refreshed by _onGameSettingsChanged.
			_serializer.IsSigningOn = _mGameSettings.IsCallSigningOn;
			_serializer.DateProvider = _mDate;
			_serializer.AddEventListener ("EVT_COMPLETE", _onCallQuerySerialized);
			
			_setReadyForGameInit();
		}
		
		/// <summary>
		/// A settings change can toggle signing and the PlayerPrefs URL override, so both are
		/// re-read; the new URL applies to the next WWW created.
		/// </summary>
		private void _onGameSettingsChanged()
		{
			if (_serializer != null && _mGameSettings != null) {
				_serializer.IsSigningOn = _mGameSettings.IsCallSigningOn;
			}
			
			_url = ServerCallsConf.GetServerCallsUrlFromEnv(_environment);
		}
		
		public Environment CurrentEnvironment {
			get {
				return _environment;
			}
		}
		
		public virtual CallActionIn AddCallAction (CallActionIn cai)
		{
			return AddCallAction (cai, null);
		}
		
		public virtual CallActionIn AddCallAction (CallActionIn cai, ICallActionHandler handler)
		{
			return AddCallAction (cai, handler, true);
		}
		
		/// <summary>
		/// Actions are merged per action_type: if the chosen stack already holds that type,
		/// _actionsUtility.Merge combines the new and stacked inputs and the handler is appended.
		/// Callers should therefore use the returned CallActionIn, which is the one that will be
		/// sent. The signed and unsigned stacks are separate, so the same type can wait in both.
		/// </summary>
		public virtual CallActionIn AddCallAction (CallActionIn cai, ICallActionHandler handler, bool isSigned)
		{
			if (!_isInit) {
				Debug.LogError ("CallsManager::AddCallAction => model not initialized!");
				return null;
			}
			
			if (cai == null) {
				Debug.LogError ("CallsManager::AddCallAction => invalid action!");
				return null;
			}
			
			CallActionsCollection stackingCollection = null;
			
			if (isSigned) {
				if (_stackingCollectionSigned == null) {
					_stackingCollectionSigned = _getNewCollectionFromPool ();
				}
				stackingCollection = _stackingCollectionSigned;
			} else {
				if (_stackingCollectionUnsigned == null) {
					_stackingCollectionUnsigned = _getNewCollectionFromPool ();
				}
				stackingCollection = _stackingCollectionUnsigned;
			}
			
			//try to find existing action
			CallAction ca = stackingCollection.GetAction (cai.action_type);
			
			if (ca != null) {
				ca.CAI = _actionsUtility.Merge (cai, ca.CAI);
				ca.AddHandler (handler);
			} else {
				ca = _getNewCallActionFromPool (cai, handler);
				
				stackingCollection.AddCallAction (ca);
			}
			
			// Does nothing if a delay is already armed or a request is in flight; in the latter
			// case the CallNow that follows the current response picks this action up.
			_callShortly ();
			
			return ca.CAI;
		}
		
		/// <summary>
		/// Searches the signed stack first, then the unsigned one; actions already in flight are
		/// not found.
		/// </summary>
		public virtual CallActionIn GetCallActionShortlyCalled(ActionType actionType)
		{
			CallAction ca = null;
			
			if (_stackingCollectionSigned != null) {
				ca = _stackingCollectionSigned.GetAction (actionType);
			}
			
			if (ca == null && _stackingCollectionUnsigned != null) {
				ca = _stackingCollectionUnsigned.GetAction (actionType);
			}
			
			return ca == null ? null : ca.CAI;
		}

        /// <summary>
        /// Sends at most one stack per call. The signed stack goes first, but only when it has
        /// actions and a token is available; otherwise the unsigned stack is sent. With neither,
        /// _callingCollection stays null and the method returns after cancelling the delay
        /// coroutine.
        /// </summary>
        public virtual void CallNow ()
		{
			// Before OnGameInit this schedules a retry through the delay coroutine.
			if (!_isMvcSystemReady) {
				_callShortly ();
			}
			
			if (!_isInit || _isCalling) {
				return;
			}
			
            string token = null;

			#region stacked calls

			// A signed stack without a token stays stacked; _onTokenProviderResult fails it if the
			// provider reports an error or completes without a token.
			if (_stackingCollectionSigned != null && _stackingCollectionSigned.Count > 0 && _tokenProvider.GetToken (true) != null) {
                _callingCollection = _stackingCollectionSigned;
                _stackingCollectionSigned = null;
                token = _tokenProvider.GetToken();
            }
            else if (_stackingCollectionUnsigned != null && _stackingCollectionUnsigned.Count > 0) {
                _callingCollection = _stackingCollectionUnsigned;
                _stackingCollectionUnsigned = null;
            }

			#endregion

			// Cleared before unstacking so that a later AddCallAction can arm a new delay.
			_willCallShorlty = false;

			// Cancels any pending delay coroutine, because its batch is being sent now.
			_coroutiner.UnstackCoroutine (_coroutineId);

			// True only if one of the branches above moved a stack into _callingCollection.
			if (!_isCalling)
				return;

			#region apply call

            // Sorting must happen before GetCallQuery, which copies actions in list order.
            _callingCollection.SortActions ();

            _serializer.In = _callingCollection.GetCallQuery ();
            _serializer.SigningToken = token;

			// Serializer completion fires _onCallQuerySerialized, which continues the pipeline.
			_coroutineId = _coroutiner.StackCoroutine (_serializer.Run (), CoroutineChannel.PROTO_SER);

			#endregion
		}
		
		public virtual ICallActionsUtility CallActionsUtility {
			get {
				return _actionsUtility;
			}
		}
		
		#region ILifeCycleAware implementation
		
		public void OnAppDidBecomeActive ()
		{
		}
		
		public void OnAppWillResignActive ()
		{
			// Sends stacked actions right away when the app is about to go inactive, instead of
			// waiting for the delay.
			CallNow ();
		}
		
		public int DidBecomActiveCycleRank {
			get {
				return 999999;
			}
		}
		
		public int WillResignActiveCycleRank {
			get {
				return 700;
			}
		}
		
		#endregion
		
		private string _url {
			get {
				return __url;
			}
			set {				
				__url = value;
			}
		}
		
		
		/// <summary>
		/// Pools are emptied, the latest coroutine is cancelled and listeners are removed. Stacked
		/// actions are dropped without their handlers being called.
		/// </summary>
		public override void Dispose ()
		{
			if (!_isInit)
				return;
			
			_pooledCollections.Clear ();
			_pooledActions.Clear ();
			
			_coroutiner.UnstackCoroutine (_coroutineId);
			_coroutiner = null;
			_coroutineId = null;
			
			_stackingCollectionSigned = null;
			_stackingCollectionUnsigned = null;
			_callingCollection = null;
			_actionsUtility = null;

			if (_tokenProvider != null) {
				_tokenProvider.RemoveEventListener("EVT_COMPLETE", _onTokenProviderResult);
				_tokenProvider.RemoveEventListener ("EVT_ERROR", _onTokenProviderResult);
				_tokenProvider = null;
			}

			if (_mGameSettings != null) {
				_mGameSettings.RemoveEventListener ("EVT_CHANGE", _onGameSettingsChanged);
				_mGameSettings.RemoveEventListener ("EVT_READY_FOR_GAME_INIT", _checkReady);
				_mGameSettings = null;
			}
			
			_mDate = null;
			
			_willCallShorlty = false;
			
			_queryInjectParams = null;
			
			_lifeCycleEventsProvider.UnregisterLifeCycleAware(this);
			_lifeCycleEventsProvider = null;
			
			base.Dispose ();
		}
		
		/// <summary>
		/// Arms a single delayed CallNow on the SERVER_CALLS channel; the guards keep at most one
		/// timer pending and none while a request is in flight.
		/// </summary>
		private void _callShortly ()
		{
			if (!_isInit || _willCallShorlty || _isCalling)
				return;
			
			_coroutiner.UnstackCoroutine (_coroutineId);
			
			_willCallShorlty = true;
			
			_coroutineId = _coroutiner.StackCoroutine (_enumCallShortly (), CoroutineChannel.SERVER_CALLS);
		}

		/// <summary>
		/// Counts frame time (Time.deltaTime), not wall time, so the delay stretches when frames
		/// are slow.
		/// </summary>
		private IEnumerator _enumCallShortly ()
		{
			float timer = 0f;
			
			while (timer < _SHORTLY_CALL_DELAY_SECONDS) {
				yield return null;
				timer += Time.deltaTime;
			}
			
			// The flag must be cleared first, or _callShortly would stop at its guard and nothing
			// would re-arm.
			if (!_isMvcSystemReady) {
				_willCallShorlty = false;
				_callShortly();
				yield break;
			}
			
			CallNow ();
		}
		
		/// <summary>
		/// Polls isDone once per frame and uses summed Time.deltaTime as the timeout clock. A null
		/// body, which is what the serializer leaves after a failure, skips the wait and is
		/// reported as GetError(2001).
		/// </summary>
		private IEnumerator _enumCall(byte[] postData)
		{
			// Waits one frame and then the end of a frame before the request is created.
			yield return null;
			yield return new WaitForEndOfFrame ();
			
			WWW www = new WWW (__url, postData, _headers);
			
			CallError err = null;
			
			float time = 0f;
			
			if (postData == null) {
				err = ErrorsUtils.GetError(2001);
			} else {
				bool isDone = false;
				
				isDone = www.isDone;
				
				while (!isDone && time <= _CALL_TIMEOUT_SECONDS) {
					time += Time.deltaTime;
					yield return null;
                    isDone = www.isDone;
                }				
			}
			
			// If Dispose ran during the wait, the collections are gone, so the request is only
			// released.
			if (!_isInit) {
				www.Dispose();
				yield break;
			}

			if (time > _CALL_TIMEOUT_SECONDS) {
				Debug.LogWarning("CallsManager::_enumCall => TIMEOUT! => " + time + " elapsed seconds...");
				err = ErrorsUtils.GetError(2002);
			} else if (www.error != null) {
				Debug.LogWarning("CallsManager::_enumCall => www error! => " + www.error);
				err = ErrorsUtils.GetError(2001);
			}
			
			if (err != null) {
				www.Dispose();
				_setResultOrErrorToCollection(err);
				yield break;
			}
			
			// The deserializer's completion event calls _onServerResponseDeserialized.
			_deserializer.In = www.bytes;
            
			_coroutineId = _coroutiner.StackCoroutine (_deserializer.Run (), CoroutineChannel.PROTO_SER);
			
			www.Dispose();
		}
		
		/// <summary>
		/// Single exit for each request: a null err means the deserializer output is read. A
		/// positive server_timestamp is forwarded to the controller through the reused _evtDate.
		/// The result or error is then delivered, the collection is pooled, _callingCollection is
		/// cleared and CallNow sends anything stacked meanwhile.
		/// </summary>
		private void _setResultOrErrorToCollection(CallError err)
		{
			if (err == null) {
				CallResponse cr = _deserializer.Out;
                
				if (cr != null) {
					long time = cr.server_timestamp;

					if (time > 0) {
						_evtDate.ServerTimestamp = time;
						DispatchEventToController("EVT_CTR_DATES_HAS_NEW_TIMESTAMP", _evtDate);
					}
				}

				// The response is already held in cr, so the job can be reset before the handlers
				// run.
				_deserializer.Reset();
				
				if (cr != null) {
					_callingCollection.SetResult(cr);
                } else {
					Debug.LogError("CallsManager::_onServerResponseDeserialized => deserialize error!");
					err = ErrorsUtils.GetError(2001);
				}
			}
			
			if (err != null) {
				_callingCollection.SetError(err);
			}
			
			// _callingCollection must be null before CallNow, because _isCalling reads it.
			_disposeCollection(_callingCollection);
			_callingCollection = null;
			
			CallNow();
		}
		
		private void _onServerResponseDeserialized ()
		{
			_setResultOrErrorToCollection(null);
		}
		
		private void _onCallQuerySerialized()
		{
			// Out is null when serialization threw; _enumCall turns that into an error.
			byte[] postData = _serializer.Out;
			
			_serializer.Reset();
			
			_coroutineId = _coroutiner.StackCoroutine (_enumCall (postData), CoroutineChannel.SERVER_CALLS);
		}
		
		/// <summary>
		/// Handles both token events. A completion that produced a token returns, and the signed
		/// stack waits for the next CallNow. On an error, or a completion without a token, the
		/// whole signed stack fails with GetError(2001) and is pooled; the unsigned stack is
		/// untouched.
		/// </summary>
		private void _onTokenProviderResult(string eventType)
        {
			if (!_isInit)
				return;
			
			if (eventType == "EVT_COMPLETE" && _tokenProvider.GetToken() != null)
				return;
			
			//no token, we don't call...
			if (_stackingCollectionSigned != null) {
				CallActionsCollection ca = _stackingCollectionSigned;
				_stackingCollectionSigned = null;
				ca.SetError(ErrorsUtils.GetError(2001));
				_disposeCollection(ca);
			}
		}
        
        private bool _isCalling {
            get {
                return (null != _callingCollection);
            }
        }
		
		/// <summary>
		/// Actions are disposed before collection.Dispose clears the list they are read from.
		/// Objects are pooled only while initialized, and Contains prevents pooling the same object
		/// twice.
		/// </summary>
		private void _disposeCollection(CallActionsCollection collection)
		{
			if (collection == null)
				return;
			
			int i;
			int length = collection.Count;
			List<CallAction> actions = collection.CallActions;
			
			for (i = 0; i < length; i++) {
				_disposeAction(actions[i]);
			}
			
			collection.Dispose();
			
			if (!_isInit)
				return;
			
			if (!_pooledCollections.Contains(collection)) {
				_pooledCollections.Add(collection);
			}
		}
		
		private void _disposeAction(CallAction action)
		{
			if (action == null)
				return;
				
			action.Dispose();
			
			if (!_isInit)
				return;
			
			if (!_pooledActions.Contains(action)) {
				_pooledActions.Add(action);
			}
		}
		
		/// <summary>
		/// Reuses the oldest pooled collection, or builds one bound to this model's front
		/// dispatcher and the shared inject parameters.
		/// </summary>
		private CallActionsCollection _getNewCollectionFromPool()
		{
			if (!_isInit)
				return null;
			
			CallActionsCollection res = null;
			
			if (_pooledCollections.Count > 0) {
				res = _pooledCollections[0];
				_pooledCollections.RemoveAt(0);
			}
			
			if (res == null) {
				res = new CallActionsCollection(_frontDispatcher, _actionsUtility, _queryInjectParams);
			}
			
			return res;
		}
		
		/// <summary>
		/// A reused action gets a new handler list: setting Handlers to null makes AddHandler
		/// allocate one.
		/// </summary>
		private CallAction _getNewCallActionFromPool(CallActionIn cai, ICallActionHandler handler)
		{
			if (!_isInit)
				return null;
			
			CallAction res = null;
			
			if (_pooledActions.Count > 0) {
				res = _pooledActions[0];
				_pooledActions.RemoveAt(0);
			}
			
			if (res == null) {
				res = new CallAction (cai, handler);
			} else {
				res.CAI = cai;
				res.Handlers = null;
				res.AddHandler(handler);
			}
			
			return res;
		}

		#region ThreadedDeserializer
		
		/// <summary>
		/// Parses In into a CallResponse in Out; a failed parse is logged and leaves Out null,
		/// which _setResultOrErrorToCollection reports as GetError(2001).
		/// </summary>
		protected class ThreadedDeserializer:ThreadedJob {
			public byte[] In;

			public CallResponse Out;
			
			public ThreadedDeserializer ()
			{
				
			}
			
			protected override void _threadedFunction()
			{
				if (In == null)
					return;
				
				try {
					Out = ProtoLoader.deserializeProtoObject<CallResponse>(In);
				} catch (Exception e) {
					if (e != null)
						Debug.LogError(e.ToString());
                    Out = null;
				}
			}
			
			/// <summary>
			/// In and Out are cleared only when the base Reset succeeds; otherwise null is
			/// returned.
			/// </summary>
			public override ThreadedJob Reset ()
			{
				ThreadedJob res = base.Reset ();
				
				if (res == null)
					return null;
				
				In = null;
				Out = null;
				
				return this;
			}
			
			public override void Dispose ()
			{
				if (_disposed)
					return;
				
				In = null;
				Out = null;
				
				base.Dispose ();
			}
		}		

		#endregion
		
		#region ThreadedSerializer
		
		/// <summary>
		/// Serializes a CallQuery into bytes and, when signing is on, wraps them in the frame built
		/// by getSignedCall.
		/// </summary>
		protected class ThreadedSerializer:ThreadedJob
		{
			private const uint SIGNED_CALL_MAGIC_BYTES = 3135097598U;
			private const int MAGIC_BYTES_LENGTH = 4;
			
			public byte[] Out;
			
			public CallQuery In;
			
			public string SigningToken;
			
			public bool IsSigningOn;
			
			public IDateProvider DateProvider;
			
			public ThreadedSerializer () : base()
			{	
			}
			
			protected override void _threadedFunction()
			{
				if (In == null)
					return;

				try {
					Out = ProtoLoader.serializeProtoObject(In);
					
					if (IsSigningOn) {
						long time;
						
						// Uses the synchronized date provider's timestamp when available,
						// otherwise the device UTC clock.
						if (DateProvider != null && DateProvider.IsReady && DateProvider.IsSynchonized) {
							time = DateProvider.SafeNowTimestampUTC;
						} else {
							time = DateUtils.GetTimestampUTC(DateTime.UtcNow);
						}
													
						Out = getSignedCall(Out, SigningToken, time);
					}
				} catch (Exception e) {
					if (e != null)
						Debug.LogError(e.ToString());
					
					Out = null;
				}
			}
			
			public override ThreadedJob Reset ()
			{
				ThreadedJob res = base.Reset ();
				
				if (res == null)
					return null;
				
				In = null;
				Out = null;
				SigningToken = null;
				
				return this;
			}
			
			public override void Dispose ()
			{
				if (_disposed)
					return;
				
				In = null;
				Out = null;
				SigningToken = null;
				
				base.Dispose ();
			}

			/// <summary>
			/// HMAC-SHA256 of data keyed by key; the result is always 32 bytes.
			/// </summary>
			private static byte[] encode(byte[] key, byte[] data)
			{
				HMACSHA256 myhmacsha256 = new HMACSHA256(key);
				myhmacsha256.Initialize();
				byte[] hashValue = myhmacsha256.ComputeHash(data);
				return hashValue;
			}

			/// <summary>
			/// Frame layout: 4 magic bytes, the protobuf payload, an 8-byte big-endian timestamp,
			/// then a 32-byte signature over payload plus timestamp. Example: a 100-byte payload
			/// gives 108 signed bytes and 144 in total, with the payload at 4–103, the timestamp at
			/// 104–111 and the signature at 112–143.
			/// </summary>
			private static byte[] getSignedCall(byte[] call, string token, long timestamp)
			{
				byte[] bsTimestamp = BitConverter.GetBytes(timestamp);
				
				// Reversing on little-endian hosts makes the timestamp big-endian everywhere; the
				// magic bytes below use BitConverter's machine order.
				if (BitConverter.IsLittleEndian) {
					Array.Reverse(bsTimestamp);
				}
				
				//call + timestamp
				byte[] bsSigned = new byte[call.Length + bsTimestamp.Length];
				Buffer.BlockCopy(call, 0, bsSigned, 0, call.Length);
				Buffer.BlockCopy(bsTimestamp, 0, bsSigned, call.Length, bsTimestamp.Length);
				
				byte[] bsStampedCall;
				
				byte[] signature;
				
				if (token != null) {
					byte[] bsToken = System.Text.Encoding.UTF8.GetBytes (token);
					signature = encode(bsToken, bsSigned);
				} else {
					// Without a token the signature is 32 zero bytes, so the frame length stays
					// the same.
					signature = new byte[32]; //sha256
				}
				
				bsStampedCall = new byte[MAGIC_BYTES_LENGTH + bsSigned.Length + signature.Length];
				
				//magic bytes
				Buffer.BlockCopy(BitConverter.GetBytes(SIGNED_CALL_MAGIC_BYTES), 0, bsStampedCall, 0, MAGIC_BYTES_LENGTH);
				
				//signed protobuf message
				Buffer.BlockCopy(bsSigned, 0, bsStampedCall, MAGIC_BYTES_LENGTH, bsSigned.Length);
				
				//sha256 signature
				Buffer.BlockCopy(signature, 0, bsStampedCall, bsSigned.Length + MAGIC_BYTES_LENGTH, signature.Length);
				
				return bsStampedCall;
			}
		}
		
		#endregion

		#region CallActionsCollection
		
		/// <summary>
		/// Indexes one batch three ways: the list keeps send order, _hByType lets the manager merge
		/// by type, and _hById matches responses back.
		/// </summary>
		protected class CallActionsCollection:IDisposable
		{
			private ServerCallEvent _evt = new ServerCallEvent ();
				
			private Com.NordeVo.Core.Event.IEventDispatcher _frontDispatcher;
			
			private List<CallAction> _aActions;
			
			private Dictionary<string, CallAction> _hById;
			
			private Dictionary<ActionType, CallAction> _hByType;
			
			private ICallActionsUtility _actionsUtility;
			
			private CallQueryInjectParams _queryInjectParams;
			
			public CallActionsCollection (Com.NordeVo.Core.Event.IEventDispatcher frontDispatcher,
			                              ICallActionsUtility actionsUtility,
			                              CallQueryInjectParams queryInjectParams)
			{
				_frontDispatcher = frontDispatcher;
				
				_aActions = new List<CallAction> ();
				_hById = new Dictionary<string, CallAction> ();
				_hByType = new Dictionary<ActionType, CallAction> ();
				
				_actionsUtility = actionsUtility;
				_queryInjectParams = queryInjectParams;
			}
			
			public int Count {
				get {
					return _aActions.Count;
				}
			}
			
			public List<CallAction> CallActions {
				get {
					return _aActions;
				}
			}
			
			public CallAction GetAction(ActionType actionType)
			{
				CallAction res = null;
				
				_hByType.TryGetValue(actionType, out res);
				
				return res;
			}
			
			public void AddCallAction (CallAction action)
			{
				if (action == null)
					return;
				
				_aActions.Add (action);
				
				// Dictionary.Add throws on a duplicate key; the manager checks the type first, but
				// action ids must also be unique within a batch.
				_hByType.Add (action.CAI.action_type, action);
				_hById.Add (action.CAI.action_id, action);
			}
			
			public CallQuery GetCallQuery()
			{
				// Listeners of this event can refresh _queryInjectParams before its values are
				// copied below.
				_frontDispatcher.DispatchEvent("EVT_CMD_CALL_QUERY_UPDATE_INJECT_PARAMS",
				                               _queryInjectParams);
				
				Inject inject = new Inject ();
				
                
				inject.app_version = _queryInjectParams.AppVersion;
				inject.build_number = _queryInjectParams.BuildNumber;

				// Country and InstallID are copied only when non-null, leaving the Inject defaults
				// otherwise.
				if (_queryInjectParams.Country != null) {
					inject.country = _queryInjectParams.Country;
				}
                inject.device_model = _queryInjectParams.DeviceModel;
				inject.lang = _queryInjectParams.Lang;

                if (_queryInjectParams.InstallID != null) {
					inject.install_id = _queryInjectParams.InstallID;
				}

				inject.platform = _queryInjectParams.Platform;
				inject.geoloc = _queryInjectParams.Location == null ? null : _queryInjectParams.Location.ToDto();
				inject.device_token = _queryInjectParams.DeviceToken;
				inject.has_enabled_notifs = _queryInjectParams.HasEnabledNotifications;
				inject.show_me_to_others_players = _queryInjectParams.ShowMeToOthers;
				inject.os_version = _queryInjectParams.OsVersion;
				inject.bundle_id = _queryInjectParams.BundleId;
                
				CallQuery res = new CallQuery ();
				

                int i;
				int length = _aActions.Count;
				
				res.actions = new List<CallActionIn>();
				
				for (i = 0; i < length; i++) {
					res.actions.Add(_aActions[i].CAI);
				}
				
				res.inject = inject;
				
				return res;
			}
			
			public void SortActions()
			{
				if (_aActions == null) return;
				
				_aActions.Sort(_actionsSorter);
			}
			
			/// <summary>
			/// A negative result puts a first. DEVICE_STATUS sorts before everything and
			/// DEVICE_INFOS after; among the rest, SETTINGS_SET comes first and SETTINGS_GET last.
			/// Other pairs compare equal, and List.Sort does not keep their original order.
			/// </summary>
			private int _actionsSorter(CallAction a, CallAction b)
			{
				if (b.CAI.action_type == ActionType.DEVICE_INFOS) return -1;
				if (b.CAI.action_type == ActionType.DEVICE_STATUS) return 1;
				if (a.CAI.action_type == ActionType.DEVICE_INFOS) return 1;
				if (a.CAI.action_type == ActionType.DEVICE_STATUS) return -1;

				if (b.CAI.action_type == ActionType.SETTINGS_GET) return -1;
				if (b.CAI.action_type == ActionType.SETTINGS_SET) return 1;
				if (a.CAI.action_type == ActionType.SETTINGS_GET) return 1;
				if (a.CAI.action_type == ActionType.SETTINGS_SET) return -1;

				return 0;
			}
			
			/// <summary>
			/// Builds an error output for each action that has handlers; actions without handlers
			/// get neither handler calls nor controller events.
			/// </summary>
			public void SetError(CallError err) 
			{
				if (err == null) {
					err = ErrorsUtils.GetError(2001);
				}
				
				CallAction ca;
				CallActionOut cao;
				
				int i;
                int j;
				for (i = 0; i < _aActions.Count; i++) {
					ca = _aActions[i];

					if (ca.Handlers == null)
						continue;
					
					cao = _actionsUtility.BuildError(ca.CAI.action_type, ca.CAI.action_id, err);
					
                    for (j = 0; j < ca.Handlers.Count; j++) {
						ca.Handlers[j].OnCallActionError(cao);
					}
					
					_dispatchErrorToController(cao);
				}
			}
			
			private void _dispatchErrorToController(CallActionOut cao)
			{
				_frontDispatcher.DispatchEvent("EVT_CMD_ON_SERVER_CALL_ACTION_ERROR",
				                               _getEvent(cao));
			}
			
			private void _dispatchSuccessToController(CallActionOut cao)
			{
				_frontDispatcher.DispatchEvent("EVT_CMD_ON_SERVER_CALL_ACTION_SUCCESS",
				                               _getEvent(cao));
			}
			
			/// <summary>
			/// The same ServerCallEvent is used for every dispatch and its CallActionOut is
			/// overwritten, so listeners must not keep it.
			/// </summary>
			private ServerCallEvent _getEvent(CallActionOut cao)
			{
				_evt.CallActionOut = cao;
				
				return _evt;
			}
			
			/// <summary>
			/// Responses are matched by action_id and must also match the type, or they are
			/// skipped; unknown ids are ignored. Handlers get a result or an error depending on
			/// cao.success. Any action left unmatched gets GetError(2001); for example, with 3
			/// actions and responses for 2, the third fails. An empty or missing response list
			/// fails the whole batch.
			/// </summary>
			public void SetResult (CallResponse result)
			{
				if (result == null || result.responses == null || result.responses.Count < 1) {
					SetError (ErrorsUtils.GetError (2001));
					return;
				}
				
				CallActionOut cao;
				CallAction ca;
				
				List<CallAction> resolved = new List<CallAction> ();
				
				int i;
				
				for (i = 0; i < result.responses.Count; i++) {
					cao = result.responses [i];
					
                    if (!_hById.TryGetValue(cao.action_id, out ca)) {
						continue;
					}
					
					if (ca.CAI.action_type != cao.action_type) {
						continue;
					}
					
					resolved.Add (ca);
					
					if (ca.Handlers != null) {
                        int j;
						for (j = 0; j < ca.Handlers.Count; j++) {
							ICallActionHandler h = ca.Handlers [j];
							
							if (cao.success) {
								h.OnCallActionResult (cao);
							} else {
								h.OnCallActionError (cao);
							}
						}
						
						
						if (!cao.success) {
							_dispatchErrorToController (cao);
						} else {
							_dispatchSuccessToController (cao);
						}
					}
				}
				
				if (resolved.Count < _aActions.Count) {
					for (i = 0; i < _aActions.Count; i++) {
						ca = _aActions [i];

						if (ca.Handlers == null || resolved.Contains (ca)) continue;
							
						cao = _actionsUtility.BuildError (ca.CAI.action_type, ca.CAI.action_id, ErrorsUtils.GetError (2001));
							
                        int j;
						for (j = 0; j < ca.Handlers.Count; j++) {
							ca.Handlers [j].OnCallActionError (cao);
						}
							
						_dispatchErrorToController (cao);
					}
				}
			}
			
			/// <summary>
			/// Only clears the indexes; the actions themselves are disposed by _disposeCollection.
			/// </summary>
			public void Dispose ()
			{
				_aActions.Clear ();
				_hById.Clear ();
				_hByType.Clear ();
			}
		}
		
		#endregion
		
		#region CallAction
		
		protected class CallAction:IDisposable
		{
			public CallActionIn CAI;
			
			public List<ICallActionHandler> Handlers;
			
			private bool _isDisposed;			
			
			public CallAction(CallActionIn cai, ICallActionHandler handler)
			{
				CAI = cai;
				
				AddHandler(handler);
			}
			
			/// <summary>
			/// Ignores null and duplicate handlers; the list is created on the first non-null
			/// handler, so an action added without one keeps Handlers null.
			/// </summary>
			public void AddHandler(ICallActionHandler handler)
			{
				if (handler == null)
					return;
				
				if (Handlers == null) {
					Handlers = new List<ICallActionHandler>();
				} else if(Handlers.Contains(handler)) {
					return;
				}
				
				Handlers.Add(handler);
			}
			
			public bool IsDisposed
			{
				get {
					return _isDisposed;
				}
			}
			
			/// <summary>
			/// A second call does nothing.
			/// </summary>
			public void Dispose()
			{
				if (_isDisposed) return;
				
				CAI = null;
				if (Handlers != null) Handlers.Clear();
				
				_isDisposed = true;
			}
		}
		
		#endregion
	}
}
