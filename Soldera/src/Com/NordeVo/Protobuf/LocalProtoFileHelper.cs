using System;
using System.Collections;
using System.IO;

using Com.NordeVo.Coroutine ;
using Com.NordeVo.Core.Event ;
using Com.NordeVo.Threading ;
using Com.NordeVo.Utility ;

using UnityEngine;

using Object = UnityEngine.Object ;

namespace Com.NordeVo.Protobuf
{
	///<summary>
	/// Provides a tool for reading and writing local saves.
	/// The IO operations are triggered by a bg thread, and is carried in two steps:
	/// - serialization / deserialization, parallelized by a side thread ;
	/// - continuation of file IO operations (read / write), run by main thread.
	/// Databases/serialization results are not needed to remain monitored by a member
	/// variable - as long as we monitor the File IO. So, to prevent the garbage collector
	/// from mindlessly removing our precious work, we have to listen EVT_COMPLETE event, and
	/// store its content in a member variable.
	/// Said otherwise, you have to listen EVT_COMPLETE event to get reliable data.
	/// <!> uses ICoroutiner, for File IO operations</summary>
	public class LocalProtoFileHelper<T> : EventDispatcher
	{

		//------------------------------------------ CONSTRUCTOR

		///<summary>
		/// Simple constructor
		/// @param filePath: the path of the file to save-to / read-from
		/// @param coroutiner: in charge to execute File IO operations
		///</summary>
		public LocalProtoFileHelper(string filePath, ICoroutiner coroutiner, bool useDoubleFile = false)
		:base()
		{
			_filePath = filePath ;
			_coroutiner = coroutiner;
			_useDoubleFile = useDoubleFile;
			if(_useDoubleFile){
				// filePath must contain a dot: everything from the last dot on is replaced, so
				// "save.dat" gives "save_bis_mt.soldera" as the fallback file.
				_filePathMainThread = _filePath.Substring(0, _filePath.LastIndexOf(".")) + "_bis_mt.soldera";
			}

			_buildSerializer();
			_buildDeserializer();
		}

		//------------------------------------------ PUBLIC METHODS
		public void ClearDoubleFile(){
			if(!_useDoubleFile || _filePathMainThread == null || !File.Exists(_filePathMainThread)){
				return;
			}
			File.Delete(_filePathMainThread);
		}

		//------------------------------------------ PUBLIC GET / SET
		public bool IsSaving
		{
			get
			{
				return _isSaving;
			}
		}

		public bool IsLoading
		{
			get
			{
				return _isLoading;
			}
		}

		public T Data
		{
			get
			{
				return _data;
			}
		}

		///<summary>
		/// Serialize and save data in a file
		/// @param data: data to save in this file
		///</summary>
		public bool Save(T data)
		{
			return Save(data, true);
		}

		///<summary>
		/// Serialize and save data in a file
		/// @param data: data to save in this file
		/// @param useBgThread: if false, will block the main thread with all
		/// the serialization and file IO operations
		///</summary>
		public bool Save(T data, bool useBgThread)
		{
			if(data == null)
			{
				Debug.LogError("LocalProtoFileHelper::Save:: data to save cant be null!");
				return false;
			}
			
			if(IsLoading)
			{
				Debug.LogError("LocalProtoFileHelper::Save("+data+"):: cant save now, because is currently loading!");
				return false;   
			}

			if(IsSaving)
			{
				// While a save is running, only a blocking save with the double file enabled goes
				// through. It writes to the fallback file so it never competes with the background
				// write to the main file. _isSaving and _data stay untouched.
				if(!_useDoubleFile || useBgThread){
					Debug.LogError("LocalProtoFileHelper::Save("+data+"):: cant save now, because is currently saving!");
					return false;  
				}
				_dataMainThread = data;
				_runSerializerMainThread();
				// Read before _onSerializedMainThread, whose reset clears Success.
				bool success = _serializerMainThread.Success;
				_onSerializedMainThread();
				return success;
			}

			// Set before the serializer runs, so any save or load started meanwhile is refused.
			_isSaving = true;
			_data = data;
			
			_runSerializer(useBgThread);

			bool synchroSuccess = true;
			// For a blocking save the completion handler is called here directly. A background
			// save reaches it through the EVT_COMPLETE listener.
			if(!useBgThread)
			{
				synchroSuccess = _serializer.Success;
				_onSerialized();
			}
			// A background save returns true once started; its outcome arrives later as
			// EVT_COMPLETE or EVT_ERROR.
			return synchroSuccess;
		}

		///<summary>
		/// Load and deserialize data of a file
		///</summary>
		public bool Load()
		{
			if(IsLoading)
			{
				Debug.LogError("LocalProtoFileHelper::Load():: cant load now, because is currently loading!");
				return false;
			}

			// A successful Save also sets _data, so Load is refused after any save. Load can run
			// again only while Data is still null.
			if(_data != null)
			{
				Debug.LogError("LocalProtoFileHelper::Load():: will not load now, because data is already loaded!");
				return false;
			}

			_isLoading = true;

			// _coroutineId is shared by saving, loading and deserializing; only the latest
			// coroutine is tracked.
			if(_coroutineId != null)
			{
				_coroutiner.UnstackCoroutine(_coroutineId);
			}
			// With the double file on, the fallback file is tried first and the main file second.
			_coroutineId = _coroutiner.StackCoroutine(_loadFile(_useDoubleFile), CoroutineChannel.LOCAL_FILES_LOADING);

			return true;
		}

		//------------------------------------------ INHERITANCE

		public override void Dispose()
		{
			if(_disposed){
				return;
			}
			
			if(_coroutineId != null)
			{
				_coroutiner.UnstackCoroutine(_coroutineId);
			}
			_coroutineId = null;

			_disposeSerializer();
			_disposeDeserializer();
			_data = default(T);

			base.Dispose();
		}

		//------------------------------------------ MAIN METHODS


		private void _buildSerializer()
		{
			_serializer = new ThreadedSerializer();
			// Only the background serializer gets a listener; the main-thread one is finished
			// synchronously inside Save.
			_serializer.AddEventListener(ThreadedJob.EVT_COMPLETE, _onSerialized);

			if(_useDoubleFile){
				_serializerMainThread = new ThreadedSerializer();
			}
		}

		private void _buildDeserializer()
		{
			_deserializer = new ThreadedDeserializer();
			_deserializer.AddEventListener(ThreadedJob.EVT_COMPLETE, _onDeserialized);
		}

		private void _disposeSerializer()
		{
			if(_serializer != null)
			{
				_serializer.RemoveEventListener(ThreadedJob.EVT_COMPLETE, _onSerialized);
				_serializer.Dispose();
				_serializer = null;
			}

			if(_serializerMainThread!=null){
				_serializerMainThread.Dispose();
				_serializerMainThread = null;
			}
		}

		private void _disposeDeserializer()
		{
			if(_deserializer != null)
			{
				_deserializer.RemoveEventListener(ThreadedJob.EVT_COMPLETE, _onDeserialized);
				_deserializer.Dispose();
				_deserializer = null;
			}
		}

		private void _runSerializer(bool useBgThread)
		{
			_resetSerializer();

			_serializer.FilePath = _filePath ;
			_serializer.In = _data;
			if(useBgThread)
			{
				_coroutineId = _coroutiner.StackCoroutine( _serializer.Run(), CoroutineChannel.LOCAL_FILES_SAVING) ;
			}
			else
			{
				_serializer.Process();
			}
		}

		private void _runSerializerMainThread()
		{
			_resetSerializerMainThread();

			_serializerMainThread.FilePath = _filePathMainThread ;
			_serializerMainThread.In = _dataMainThread;
			_serializerMainThread.Process();
		}

		private void _runDeserializer(byte[] bytes)
		{
			_resetDeserializer();

			_deserializer.In = bytes;
			_coroutineId = _coroutiner.StackCoroutine( _deserializer.Run(), CoroutineChannel.PROTO_SER) ;
		}

		private void _resetSerializer()
		{
			_serializer.Reset();
		}

		private void _resetSerializerMainThread()
		{
			_serializerMainThread.Reset();
		}

		private void _resetDeserializer()
		{
			_deserializer.Reset();
		}

		private IEnumerator _loadFile(bool loadDoubleFile = false)
		{
			// The body runs only on a later step, after StackCoroutine has returned and
			// _coroutineId holds this coroutine's id.
			yield return null;

			if(loadDoubleFile){
				if(!_useDoubleFile || _filePathMainThread == null){
					loadDoubleFile = false;
				}
			}

			string filePath = loadDoubleFile ? _filePathMainThread : _filePath;

			if(!File.Exists(filePath)){
				// A missing fallback file restarts loading on the main file.
				if(loadDoubleFile){
					_coroutiner.UnstackCoroutine(_coroutineId);
					_coroutineId = _coroutiner.StackCoroutine(_loadFile(false), CoroutineChannel.LOCAL_FILES_LOADING);
					yield break;
				}
				// A missing main file is reported as EVT_ERROR, not as empty data.
				_onEndLoadFile(false, null);
				yield break ;
			}

			yield return new WaitForEndOfFrame();

			//http://docs.unity3d.com/ScriptReference/WWW-error.html
			WWW www = new WWW(_checkFilePath(filePath)) ;
			float time = 0f ;
			// Time.deltaTime follows Time.timeScale, so this counts scaled frame time; at a time
			// scale of 0 the limit is never reached.
			while(!www.isDone && time <= _LOAD_TIMEOUT_SECONDS)
			{
				time += Time.deltaTime ;
				yield return null ;
			}
			
			// Disposed while waiting: the result is dropped and no event is sent.
			if(_disposed)
			{
				www.Dispose();
				yield break;
			}
			
			bool err = time > _LOAD_TIMEOUT_SECONDS || www.error != null ;

			// A failed or timed-out fallback read retries with the main file before reporting an
			// error.
			if(err && loadDoubleFile){
				www.Dispose();
				_coroutiner.UnstackCoroutine(_coroutineId);
				_coroutineId = _coroutiner.StackCoroutine(_loadFile(false), CoroutineChannel.LOCAL_FILES_LOADING);
				yield break;
			}
			// Bytes are taken before the WWW is disposed.
			_onEndLoadFile(!err, www.bytes) ;
			www.Dispose() ;
		}

		private string _checkFilePath(string filePath)
		{
			return FileUtility.CheckFilePathForWWWLoading(filePath) ;
		}

		//------------------------------------------ EVENT HANDLER

		private void _onEndLoadFile(bool success, byte[] bytes)
		{
			_coroutineId = null;

			if(!success)
			{
				// The event fires before _isLoading is cleared, so a Load called from an error
				// listener is refused.
				DispatchEvent(BasicEventTypes.ERROR);
				_isLoading = false ;
				return ;
			}
			_runDeserializer(bytes) ;
		}

		private void _onDeserialized()
		{
			_coroutineId = null;

			// A failed deserialization still ends here with Out at default(T), so EVT_COMPLETE can
			// arrive with Data null.
			_data = _deserializer.Out ;
			_resetDeserializer();
			DispatchEvent(BasicEventTypes.COMPLETE) ;
			_isLoading = false ;
		}

		protected void _onSerialized()
		{
			_coroutineId = null;
			
			// Read before the reset, which sets Success back to false.
			bool success = _serializer.Success;
			_resetSerializer();

			DispatchEvent(success ? BasicEventTypes.COMPLETE : BasicEventTypes.ERROR) ;
			// Cleared after dispatch, so a background save started from a completion listener is
			// refused.
			_isSaving = false ;
		}

		protected void _onSerializedMainThread()
		{
			bool success = _serializerMainThread.Success;
			_resetSerializerMainThread();

			// Leaves _isSaving alone. It sends the same events as the background save, so
			// listeners cannot tell which save finished.
			DispatchEvent(success ? BasicEventTypes.COMPLETE : BasicEventTypes.ERROR) ;
		}
		//------------------------------------------ INTERNAL STRUCTURE
		private class ThreadedDeserializer : ThreadedJob
		{

			public byte[] In;
			public T Out;

			public ThreadedDeserializer()
			:base()
			{
			}
			
			/// <summary>
			/// Runs on the side thread; null input leaves Out at default(T).
			/// </summary>
			protected override void _threadedFunction()
			{
				if(In == null){
					return;
				}

				try{
					Out = ProtoLoader.deserializeProtoObject<T>(In) ;
				} catch(Exception){
					Out = default(T) ;
				}
			}
			
			public override ThreadedJob Reset()
			{
				ThreadedJob result = base.Reset();
				// Fields are cleared only when the base reset returns a job.
				if(result == null)
				{
					return null;
				}

				In = null;
				Out = default(T) ;
				return this;
			}
			
			public override void Dispose()
			{
				if(_disposed)
				{
					return;
				}
				
				In = null;
				Out = default(T) ;
				base.Dispose();
			}

		}

		private class ThreadedSerializer : ThreadedJob
		{

			public string FilePath;
			public T In;
			public bool Success;

			public ThreadedSerializer()
			:base()
			{
			}
			/// <summary>
			/// Public so a blocking save can run it on the calling thread. A null input or path
			/// leaves Success false.
			/// </summary>
			public void Process(){
				if(In == null || FilePath == null)
				{
					return;
				}
				try{
					ProtoLoader.saveObjectToPath<T>(FilePath, In) ;
					Success = true ;
				} catch (Exception){
					Success = false ;
				}
			}
	
			
			protected override void _threadedFunction()
			{
				Process();
			}
			
			public override ThreadedJob Reset()
			{
				ThreadedJob result = base.Reset();
				if(result == null)
				{
					return null;
				}

				FilePath = null ;
				In = default(T);
				Success = false ;
				return this;
			}
			
			public override void Dispose()
			{
				if(_disposed)
				{
					return;
				}
				
				FilePath = null ;
				In = default(T);
				Success = false ;
				
				base.Dispose();
			}

		}

		//------------------------------------------ ATTRIBUTS

		private const float _LOAD_TIMEOUT_SECONDS = 10f ;
		private bool _isSaving;
		private bool _isLoading;

		private string _filePath;
		private string _coroutineId; //required to cancel a running coroutine
		private ICoroutiner _coroutiner; //our beloved File IO operations

		private T _data; //our precious serialization result... or deserialization input
		private ThreadedSerializer _serializer;
		private ThreadedDeserializer _deserializer; //our two laboring threads

		private bool _useDoubleFile;

		private ThreadedSerializer _serializerMainThread;
		private string _filePathMainThread;
		private T _dataMainThread;

	}
}
