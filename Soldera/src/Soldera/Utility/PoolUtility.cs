/*
 * Keeps per-filename pools of instantiated Resources prefabs under an inactive container. Preload
 * queues batches of filenames and counts, and one coroutine drains the queue, instantiating one
 * object per frame and recording each batch ID once all its objects exist. Listeners are told when
 * a queue run starts and ends. Pool hands out a pooled object, instantiating one synchronously
 * when the pool for that file is empty, and Push puts an object back under the container.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SOLDERA.Utility
{
	public class PoolUtility : MonoBehaviour
	{	
		private static PoolUtility instance = null;
		private static Transform container = null;
		private static bool isApplicationQuit;
		/// <summary>
		/// The key is the Resources path; each list holds idle objects, taken from the front.
		/// </summary>
		private IDictionary<string, IList<GameObject>> objectsByFilenames = new Dictionary<string, IList<GameObject>>();
		/// <summary>
		/// Non-null while the queue coroutine runs; Preload starts a new run only when this is
		/// null.
		/// </summary>
		private Coroutine coroutineQueue = null;
		private IList<int> loadedBatchIDs = new List<int>();
		private IList<PoolUtilityBatch> objectsBatch = new List<PoolUtilityBatch>();
		private List<IPoolUtilityListener> listeners = new List<IPoolUtilityListener>();

		public void Awake()
		{
		}
			
		/// <summary>
		/// GameObject instance
		/// Assume to be singleton
		/// </summary>
		public static PoolUtility GetInstance()
		{
			if (isApplicationQuit) {
				return null;
			}

			// Create instance if not exist
			if (instance == null) {
				GameObject instanceGameObject = new GameObject("[Pool Utility]");
				instance = instanceGameObject.AddComponent<PoolUtility>();

				GameObject containerObject = new GameObject("[Container]");
				container = containerObject.transform;
				container.parent = instanceGameObject.transform;
				// Objects parented to this inactive container are inactive in the hierarchy while
				// pooled.
				containerObject.SetActive(false);
			}
			
			return instance;
		}

		public int Preload(string filename, int count)
		{
			return Preload (new string[]{filename}, new int[]{ count });
		}

		public int Preload(string[] filenames, int[] counts)
		{
			if (filenames == null || counts == null) {
				// Null arrays queue nothing and return int.MinValue, which no batch ID takes
				// because IDs start at 1.
				return int.MinValue;
			}

			// A length mismatch is only logged; the batch is still queued.
			if (filenames.Length != counts.Length) {
				Debug.LogError ("PoolUtility: Filenames length and counts length should be same.");
			}

			PoolUtilityBatch objectBatch = new PoolUtilityBatch (filenames, counts);
			objectsBatch.Add (objectBatch);

			// A batch added during a run is picked up by the running loop, which rechecks the
			// queue count after each batch.
			if (coroutineQueue == null) {
				coroutineQueue = StartCoroutine (OnCoroutineQueue ());
			}

			return objectBatch.GetID ();


		}

		public bool IsPreloading()
		{
			return !(coroutineQueue == null);
		}

		public bool IsPreloading(int batch)
		{
			return !(coroutineQueue == null);
		}

		public bool IsPreloaded(int batch)
		{
			return loadedBatchIDs.Contains (batch);
		}
		
		public bool IsFileExists(string filename)
		{
			return objectsByFilenames.ContainsKey (filename);
		}

		/// <summary>
		/// Takes the oldest idle object for the file. If there is none, it instantiates one
		/// synchronously through OnLoadObject and takes that one, so the caller may wait on a full
		/// load.
		/// </summary>
		public GameObject Pool(string filename)
		{
			IList<GameObject> objects = null;
			objectsByFilenames.TryGetValue (filename, out objects);
			GameObject poolObject = null;
			if (objects != null && objects.Count > 0) {
				poolObject = objects[0];
				objects.RemoveAt(0);
			}

			else {
				OnLoadObject(filename);

				objects = null;
				objectsByFilenames.TryGetValue (filename, out objects);
				if (objects != null && objects.Count > 0) {
					poolObject = objects [0];
					objects.RemoveAt (0);
				}
			}
			return poolObject;
		}

		/// <summary>
		/// Accepts any object for any filename, creating the list on first use; reparenting under
		/// the container deactivates it in the hierarchy.
		/// </summary>
		public void Push(string filename, GameObject gameObject)
		{
			if (!objectsByFilenames.ContainsKey (filename)) {
				objectsByFilenames.Add (filename, new List<GameObject> ());
			}
			gameObject.transform.parent = container;

			IList<GameObject> objects = null;
			objectsByFilenames.TryGetValue (filename, out objects);
			objects.Add (gameObject);

		}

		public static void ReleaseInstance()
		{
			instance = null;
		}

		public void OnApplicationQuit()
		{
			isApplicationQuit = true;
		}

		private void OnLoadObject(string filename)
		{
			if (!objectsByFilenames.ContainsKey (filename)) {
				objectsByFilenames.Add (filename, new List<GameObject> ());
			}
			
			// The PoolUtilityObject records the filename so the instance can later push itself
			// back to the right list.
			GameObject poolObject = GameObject.Instantiate (Resources.Load (filename)) as GameObject;
			poolObject.transform.parent = container;
			PoolUtilityObject poolUtilityObject = poolObject.AddComponent<PoolUtilityObject> ();
			poolUtilityObject.Filename = filename;
			
			IList<GameObject> objects = null;
			objectsByFilenames.TryGetValue (filename, out objects);
			objects.Add (poolObject);
		}

		private IEnumerator OnCoroutineQueue()
		{
			foreach (IPoolUtilityListener listener in listeners) {
				if (listener != null) {
					listener.OnStartPreload(this);
				}
			}
			
			// Every object is followed by a one-frame yield, so a batch with counts 3 and 2 takes
			// five frames to finish.
			while (objectsBatch.Count != 0) {
				PoolUtilityBatch batch = objectsBatch[0];
				int length = batch.GetFilenames().Length;
				for (int i = 0; i < length; i ++) {
					string filename = batch.GetFilenames()[i];
					int count = batch.GetCounts()[i];
					for(int  j = 0;j < count;j++) {
						OnLoadObject(filename);						
						yield return null;
					}
				}

				objectsBatch.Remove(batch);
				loadedBatchIDs.Add(batch.GetID());
			}
			
			// Cleared before OnEndPreload so that listeners see IsPreloading return false.
			coroutineQueue = null;
			
			foreach (IPoolUtilityListener listener in listeners) {
				if (listener != null) {
					listener.OnEndPreload(this);
				}
			}
		}
		
		public void OnDestroy()
		{
			StopCoroutine("OnCoroutineQueue");
			coroutineQueue = null;
			
			ReleaseInstance();
		}

		/// <summary>
		/// Returns the live list, so changes made by callers affect notification.
		/// </summary>
		public List<IPoolUtilityListener> GetListeners()
		{
			return listeners;
		}
		
		public void AddListener(IPoolUtilityListener listener)
		{
			// Duplicates are ignored, so a listener is notified once per event.
			if (!listeners.Contains(listener)) {
				listeners.Add(listener);
			}
		}
		
		public void RemoveListener(IPoolUtilityListener listener)
		{
			listeners.Remove(listener);
		}
		
		public void RemoveAllListeners()
		{
			listeners.Clear ();
		}
	}
}
