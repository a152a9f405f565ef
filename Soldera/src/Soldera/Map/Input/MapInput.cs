/*
 * Base class for map input handlers. Subclasses fill the drag and pinch fields during their
 * per-frame update and read them back in processInputs. It sends map events to registered
 * listeners and to one optional callback. It watches for a sequence of finger counts, or the C
 * key, to open the console. It turns a zoom ratio into a clamped camera size change plus a
 * matching map offset. init must run before any dispatch, because it creates the dispatch manager.
 */
using System;
using UnityEngine;
using Com.NordeVo.Core.Event;

namespace SOLDERA.Map.Input
{
	public class MapInput:IMapInputProvider
	{		
		/// <summary>
		/// Static, so every handler instance writes and reads the same value; subclasses set it
		/// from the mouse or the first touch.
		/// </summary>
		public static Vector3 lastValidTouchPosition;
		
		#region Events
		protected EventDispatchManager eventDispatchManager;
		protected class EventDispatchManager
		{
			EventDispatcher eventDispatcher;
			EventDispatchCallback eventDispatchCallback;
			
			public EventDispatchManager(EventDispatchCallback eventDispatchCallback)
			{
				eventDispatcher = new EventDispatcher();
				this.eventDispatchCallback = eventDispatchCallback;
			}
			
			/// <summary>
			/// Listeners registered on the inner dispatcher get the event first, then the callback
			/// passed to init, when one was given.
			/// </summary>
			public void DispatchEvent(string eventType)
			{
				eventDispatcher.DispatchEvent(eventType);
				
				if(eventDispatchCallback != null)
				{
					eventDispatchCallback(eventType);
				}
			}
			
			public void AddEventListener(string eventType, EventListenerWithTypeAndTarget listener)
			{
				eventDispatcher.AddEventListener(eventType, listener);
			}
			
			public void RemoveEventListener(string eventType, EventListenerWithTypeAndTarget listener)
			{
				eventDispatcher.RemoveEventListener(eventType, listener);
			}
		}
		#endregion
		
		
		#region Interactions
		public bool EnableDragAndZoom;
		public bool EnableTouch;
		
		protected bool isDragging;
		protected Vector3 dragPosition;
		protected Vector3 dragPenultimatePosition;
		protected Vector3 dragPreviousPosition;
		protected Vector3 dragStartPosition;
		protected Vector3 dragOffsetFromStart;
		protected Vector3 dragOffsetFromPreviousFrame;
		
		protected float clickToDragThreshold = 10; //in pixel
		protected bool hasDispatchedBeginDrag = false;
		
		
		protected bool isZooming;
		protected Vector3 zoomPositionA;
		protected Vector3 zoomPositionB;
		protected Vector3 zoomPositionCenter;
		protected Vector3 zoomPositionStartCenter;
		protected float zoomDistanceFromStart;
		protected float zoomDistanceFromPreviousFrame;
		protected float zoomValueFromStart;
		protected float zoomValueFromPreviousFrame;
		protected float previousDistance;
		protected bool hasDispatchedBeginZoom = false;
		
		protected int previousTouchCount = 0;
		
		
		
		public virtual void init(EventDispatchCallback eventDispatchCallback)
		{
			eventDispatchManager = new EventDispatchManager(eventDispatchCallback);

			// The zoom ratios start at 1 so that processInputs, which divides by
			// zoomValueFromPreviousFrame, leaves the camera size unchanged until a pinch updates
			// them.
			dragPosition = dragOffsetFromPreviousFrame = dragOffsetFromStart = Vector3.zero;
			zoomValueFromStart = zoomValueFromPreviousFrame = 1f;
		
		}

		public virtual void InitCurve(AnimationCurve curve, float speed)
		{
		}
		
		
		public virtual void update()
		{
		}

		public virtual void processInputs(Map map)
		{
		}
		#endregion



		#region Code Console

		static int currentCodeTouchCount = 0;
		/// <summary>
		/// Finger counts that must appear in this order, each one as a change in touch count,
		/// before the console opens.
		/// </summary>
		static int[] touchCode = { 4, 3, 4, 5, 4 };
		static int[] touchCurrent = new int[touchCode.Length];
		static int codeIndex = 0;
		static bool consoleTouch = false;

		protected void endConsoleCode(bool showConsole)
		{
			consoleTouch = false;
			codeIndex = 0;
			currentCodeTouchCount = 0;

			if (showConsole)
			{
				if (Soldera.Console.SolderaConsole.instance == null)
					Com.NordeVo.Core.Plugin.Instance.gameObject.AddComponent<Soldera.Console.SolderaConsole>();

				Soldera.Console.SolderaConsole.showConsole = true;
			}
		}

		/// <summary>
		/// Trace: four fingers arm the sequence and match its first entry. After that, only frames
		/// where the count changes are checked. So 4, 3, 4, 5, 4 reaches the end and shows the
		/// console, while any other count, such as 2 after 4, resets everything to the start.
		/// </summary>
		protected void manageConsoleCode()
		{
			if (Soldera.Console.SolderaConsole.showConsole)
				return;

			if (UnityEngine.Input.GetKeyUp(KeyCode.C))
			{
				endConsoleCode(true);
				return;
			}

			if (!consoleTouch)
			{
				if (UnityEngine.Input.touchCount == touchCode[0])
					consoleTouch = true;
				else
					return;
			}
			else if (UnityEngine.Input.touchCount == currentCodeTouchCount)
				return;

			currentCodeTouchCount = UnityEngine.Input.touchCount;

			if (currentCodeTouchCount == touchCode[codeIndex])
			{
				touchCurrent[codeIndex] = currentCodeTouchCount;
				codeIndex++;
			}
			else
			{
				endConsoleCode(false);
			}

			if (codeIndex == touchCode.Length || UnityEngine.Input.GetKeyUp(KeyCode.C))
			{
				endConsoleCode(true);
			}
		}
		#endregion
		
		/// <summary>
		/// Trace: size 10 with zoomChange 0.5 becomes 5 and is then clamped to the map's range.
		/// scaleChange is 0.5, so the offset moves by half of -zoomCenter. If clamping keeps the
		/// size at 10, scaleChange is 1 and the offset is unchanged.
		/// </summary>
		protected void manageZoomOffset(Map map, float zoomChange, Vector3 zoomCenter)
		{
            float prevzoom = Camera.main.orthographicSize;
            Camera.main.orthographicSize *= zoomChange;
            Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, map.orthoMin, map.orthoMax);

            float scaleChange = Camera.main.orthographicSize / prevzoom;
			map.offsetFromInitialLocation += zoomCenter*scaleChange - zoomCenter;
		}
	}
}
