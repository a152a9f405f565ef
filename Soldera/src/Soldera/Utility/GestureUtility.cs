using System.Collections.Generic;
using UnityEngine;

namespace SOLDERA.Utility
{
	/// <summary>
	/// Copy of one tracked gesture, returned by GestureUtility.GetGesture. Later input does not
	/// change it.
	/// </summary>
	public struct Gesture
	{
		// Front or delta position of gesture depending on phase
		//
		public Vector3 position;
		
		// Phase of the first touch of gestures - A new gestures start with phase None
		//
		public GesturePhase phase;
		
		// Delta position from last delta position, only for fast and drag gestures
		//
		public Vector3 deltaPosition;
		
		// Delta time from last delta position, only for fast and drag gestures
		//
		public float deltaTime;

		public bool isEqual(Gesture gesture)
		{
			// Compares phase and position only. deltaPosition and deltaTime are ignored.
			if (phase == gesture.phase
			    && position.x == gesture.position.x && position.y == gesture.position.y && position.z == gesture.position.z)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Return a gesture with default value : position to Vector3.zero, phase to GesturePhase.None and deltaPosition to Vector3.zero.
		/// </summary>
		public static Gesture Zero()
		{
			Gesture gesture = new Gesture();
			gesture.position = Vector3.zero;
			gesture.phase = GesturePhase.None;
			gesture.deltaPosition = Vector3.zero;
			return gesture;
		}
	}
	
	/// <summary>
	/// Tracks up to maxGestureCount gestures, one per touch index or mouse button. A gesture that
	/// starts over a non-interactive object keeps phase None until a new press.
	/// </summary>
	public class GestureUtility : MonoBehaviour
	{
		// Internal reference of GestureUtility
		//
		private static GestureUtility instance;

		// Internal reference of gestures
		//
		private List<GestureReference> gestureReferences;
		
		// List of non interactive game object tags
		//
		private List<string> nonInteractiveTags;
		
		//List of non interactive game object layers
		//
		private List<int> nonInteractiveLayers;
		
		// True when the application is quitting
		//
		private static bool isApplicationQuit;
		
		// Number of max gestures
		//
		private int maxGestureCount = 2;
		
		//Singleton
		//
		public GestureUtility()
		{
			nonInteractiveTags = new List<string>();
			nonInteractiveLayers = new List<int>();
			
			// Default non-interactive layers; callers can add or remove layers at runtime.
			nonInteractiveLayers.Add(5);
			nonInteractiveLayers.Add(12);
			nonInteractiveLayers.Add(13);
			nonInteractiveLayers.Add(14);
			nonInteractiveLayers.Add(15);
			nonInteractiveLayers.Add(16);
			
			gestureReferences = new List<GestureReference>();
			// One reference per index, so GetGesture accepts only 0 to maxGestureCount - 1.
			for (int i = 0; i < maxGestureCount; i++)
				gestureReferences.Add(new GestureReference());
		}

		private static Camera cameraReference = null;

		/// <summary>
		/// Return an instance of GestureUtility as a singleton
		/// </summary>
		public static GestureUtility GetInstance()
		{
			// Returns null once the application is quitting, so no component is added during
			// shutdown.
			if (isApplicationQuit)
				return null;

			if (cameraReference == null) 
			{
				// The component lives on the NGUI camera. The same camera is used by
				// IsNonInteractive for its raycasts.
				cameraReference = NGUIUtility.GetInstance().GetCamera();
				cameraReference.gameObject.AddComponent<GestureUtility>();
				instance = cameraReference.gameObject.GetComponent<GestureUtility>();
			}
			
			return instance; 
		}
		
		public static void ReleaseInstance()
		{
			instance = null;
		}

		void Awake()
		{
		}

		void Start()
		{

		}

		// Used to do events treatment on mobile platform
		void OnGUI()
		{
			// OnGUI and Update both read input, so OnReadGesture can run several times in one
			// frame. It relies on Input values staying fixed within a frame.
			OnReadGesture();
		}

		// Used to do events treatment on emulated platform
		void Update()
		{
			OnReadGesture();
		}
		
		/// <summary>
		/// Return list of non interactive game object tags.
		/// </summary>
		public List<string> GetNonInteractiveTags()
		{
			return nonInteractiveTags;
		}
		
		/// <summary>
		/// Add a non interactive game object tag.
		/// </summary>
		public void AddNonInteractiveTag(string tag)
		{
			nonInteractiveTags.Add(tag);
		}

		/// <summary>
		/// Remove a non interactive game object tag.
		/// </summary>
		public void RemoveNonInteractiveTag(string tag)
		{
			nonInteractiveTags.Remove(tag);
		}
		
		/// <summary>
		/// Remove all non interactive tags.
		/// </summary>
		public void RemoveAllNonInteractiveTags()
		{
			nonInteractiveTags.Clear();
		}
		
		/// <summary>
		/// Return list of non interactive game object layers.
		/// </summary>
		public List<int> GetNonInteractiveLayers()
		{
			return nonInteractiveLayers;
		}
		
		/// <summary>
		/// Add a non interactive game object layer.
		/// </summary>
		public void AddNonInteractiveLayer(int layer)
		{
			nonInteractiveLayers.Add(layer);
		}
		
		/// <summary>
		/// Remove a non interactive game object layer.
		/// </summary>
		public void RemoveNonInteractiveLayer(int layer)
		{
			nonInteractiveLayers.Remove(layer);
		}
		
		/// <summary>
		/// Remove all non interactive layers.
		/// </summary>
		public void RemoveAllNonInteractiveLayers()
		{
			nonInteractiveLayers.Clear();
		}
		
		/// <summary>
		/// Return the current number of gestures.
		/// </summary>
		public int GetGestureCount()
		{
			int count = 0;  
			for (int i = 0; i < maxGestureCount; i++)
			{
				// Uses mouse button state on every platform. An index counts only if its button is
				// held, pressed or released this frame and its gesture was not rejected.
				if (Input.GetMouseButton(i) || Input.GetMouseButtonUp(i) || Input.GetMouseButtonDown(i))
				{
					GestureReference gestureReference = gestureReferences[i];
					if (gestureReference.phase != GesturePhase.None)
					{
						count++;
					}
				}
			}
			
			return count;
		}
		
		private void OnReadGesture()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				// Loop on gesture references
				//
				for (int i = 0; i < gestureReferences.Count; i++)
				{
					// Check if touch count is over
					//
					if (i >= Input.touchCount)
					{
						return;
					}
					
					Touch touch = Input.GetTouch(i);
					
					GestureReference gestureReference = gestureReferences[i];
					
					gestureReference.position = touch.position;
					
					// Begin 
					//
					if (touch.phase == TouchPhase.Began)
					{
						// Need to determine if the gesture is on an interactive gameObject
						gestureReference.phase = (this.IsNonInteractive(touch.position) ? GesturePhase.None : GesturePhase.Began);
					}
					else if(gestureReference.phase != GesturePhase.None)
					{
						// Move
						//
						if (touch.phase == TouchPhase.Moved)
						{
							gestureReference.phase = GesturePhase.Moved;
						}
							// End
							//
						else if (touch.phase == TouchPhase.Ended)
						{
							gestureReference.phase = GesturePhase.Ended;
						}
					}
					
					gestureReference.deltaPosition = touch.deltaPosition;
					gestureReference.deltaTime = touch.deltaTime;
				}
			}
			else
			{
				for (int i = 0; i < gestureReferences.Count; i++)
				{
					GestureReference gestureReference = gestureReferences[i];
					
					// Index 1 follows the second mouse button and stores the mouse position
					// negated.
					Vector3 mousePosition = Input.mousePosition * (i == 0 ? 1 : -1);
					// Did a mouse button go down this frame? indeed, GetMouseButtonDown(0) = 0 and GetMouseButtonDown(0) = 1
					//
					if (Input.GetMouseButtonDown(i))
					{
						// Need to determine if the gesture is on an interactive gameObject	
						gestureReference.phase = (this.IsNonInteractive(mousePosition) ? GesturePhase.None : GesturePhase.Began);
						gestureReference.deltaPosition = Vector3.zero;
						gestureReference.position = mousePosition;
						gestureReference.deltaTime = 0;
					}
					else if (gestureReference.phase != GesturePhase.None)
					{
						// Detect gesture up
						if (Input.GetMouseButtonUp(i))
						{
							gestureReference.phase = GesturePhase.Ended;
							// deltaPosition is previous minus current, the reverse sign of
							// Touch.deltaPosition. Moving from (100,50) to (110,50) gives
							// (-10,0,0). deltaTime stays 0 on this path.
							gestureReference.deltaPosition = gestureReference.position - mousePosition;
							gestureReference.position = mousePosition;
							gestureReference.deltaTime = 0;
						}
						// Detect gesture drag
						else if (Input.GetMouseButton(i) && Vector3.Distance(Input.mousePosition, gestureReference.position) != 0)
						{
							gestureReference.phase = GesturePhase.Moved;
							gestureReference.deltaPosition = gestureReference.position - mousePosition;
							gestureReference.position = mousePosition;
							gestureReference.deltaTime = 0;
						}
						
					}
				}
			}
		}
		
		/// <summary>
		/// index must be 0 or 1, or the list indexer throws. The result is a copy, not a live view.
		/// </summary>
		public Gesture GetGesture(int index)
		{
			Gesture gesture = new Gesture();
			GestureReference gestureReference = gestureReferences[index];
			gesture.phase = gestureReference.phase;
			gesture.position = gestureReference.position;
			gesture.deltaPosition = gestureReference.deltaPosition;
			gesture.deltaTime = gestureReference.deltaTime;
			return gesture;
		}
		
		/// <summary>
		/// Puts every reference back to None, so no gesture stays active until a new press.
		/// </summary>
		public void Reset()
		{
			if (gestureReferences!=null)
			{
				for (int i = 0; i < gestureReferences.Count; i++)
				{
					GestureReference gestureReference = gestureReferences[i];
					gestureReference.Reset();
				}
			}
		}
		
		/// <summary>
		/// Checks the physics raycast hit first, then NGUI's hovered object. A listed tag or layer
		/// on either makes the point non-interactive. Inactive objects and UICamera.fallThrough are
		/// not checked.
		/// </summary>
		private bool IsNonInteractive(Vector3 position)
		{
			RaycastHit hit = new RaycastHit();
        	Ray ray = cameraReference.ScreenPointToRay(position);
			
			GameObject gameObject = null;
			
			if (Physics.Raycast(ray, out hit))
			{
				gameObject = hit.collider.transform.gameObject;
				if (gameObject != null && gameObject.activeSelf)
				{
					foreach (string tag in this.nonInteractiveTags)
					{
						if (gameObject.tag == tag)
						{
							return true;
						}
					}

					foreach (int layer in this.nonInteractiveLayers)
					{
						if (gameObject.layer == layer)
						{
							return true;
						}
					}
				}
			}
			
			gameObject = UICamera.hoveredObject;

			if(gameObject != null && gameObject.activeSelf && gameObject != UICamera.fallThrough)
			{
				foreach (string tag in this.nonInteractiveTags)
				{
					if (gameObject.tag == tag)
					{
						return true;
					}
				}
				
				foreach (int layer in this.nonInteractiveLayers)
				{
					if (gameObject.layer == layer)
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		public void OnApplicationQuit()
		{
			// Never cleared, so GetInstance returns null for the rest of the run.
			isApplicationQuit = true;
		}
		
		public void OnDestroy()
		{
			ReleaseInstance();
		}
		
		/// <summary>
		/// Mutable per-index state, rewritten as input is read. GetGesture copies it out.
		/// </summary>
		private class GestureReference
		{
			public Vector3 position;    		// front or delta position of touch depending on touch phase
			public GesturePhase phase;			// phase of touch
			public Vector3 deltaPosition;		// delta position from last delta position, only for fast and drag gesture
			public float deltaTime;				// delta time from last delta position, only for fast and drag gesture
			
			public GestureReference()
			{
				this.position = Vector3.zero;
				this.phase = GesturePhase.None;
				this.deltaPosition = Vector3.zero;
				this.deltaTime = 0;
			}
			
			public void Reset()
			{
				this.position = Vector3.zero;
				this.phase = GesturePhase.None;
				this.deltaPosition = Vector3.zero;
				this.deltaTime = 0;
			}
		}
	}
}
