/*
 * Map input for mouse and touch. update turns mouse-button or one-finger movement into drag state,
 * and a two-finger pinch into zoom ratios plus a drag of the pinch center, dispatching press,
 * release, touch and drag events along the way. processInputs then moves the map by the per-frame
 * drag offset and changes the camera by the per-frame zoom ratio or the scroll wheel. While a
 * mouse button is held, touches are not processed.
 */
using UnityEngine;
using Com.NordeVo.Core.Event;

namespace SOLDERA.Map.Input
{
	public class MapInputMouse : MapInput
	{
		/// <summary>
		/// When true, init logs six events: press, release, touch, drag, end drag and end zoom.
		/// </summary>
		private bool diagnoseEvents	= false;
		private bool DEV_showLog	= false;
		/// <summary>
		/// Set on button press and cleared on release; while it is set, update returns before the
		/// touch code.
		/// </summary>
		private bool usingMouse = false;
		
		#region Event emitters
		public override void processInputs(Map map)
		{
            if (UICamera.hoveredObject != UICamera.fallThrough)
                return;

			if(!EnableDragAndZoom)
				return;

			
			// Screen y becomes world z and world y is zeroed, so a 10 by 20 pixel drag moves the
			// map along x and z only.
			Vector3 mapOffset = dragOffsetFromPreviousFrame * map.screenPixelsToWorld;
			mapOffset.z = mapOffset.y;
			mapOffset.y = 0;
			Map.Instance.offsetFromInitialLocation += mapOffset;
			
			// A pinch that widens the finger distance from 100 to 125 pixels gives a ratio of
			// 1.25, so the camera size is multiplied by 0.8. Outside a pinch the ratio is 1 and
			// nothing changes.
			manageZoomOffset(map, 1/zoomValueFromPreviousFrame, SOLDERA.Map.Utils.ScreenBounds.touch2World(zoomPositionCenter));

            if (UnityEngine.Input.GetAxis("Mouse ScrollWheel") != 0)
            {
                // A scroll of 0.1 multiplies the size by 0.9, centred on the map's own position.
                manageZoomOffset(map, 1-UnityEngine.Input.GetAxis("Mouse ScrollWheel"), map.transform.position);
            }
		}
		#endregion

		public override void init (EventDispatchCallback eventDispatchCallback)
		{
			base.init (eventDispatchCallback);
			if(diagnoseEvents)
			{
				eventDispatchManager.AddEventListener(MapInputEvents.EVENT_MapPress, diagnostic);
				eventDispatchManager.AddEventListener(MapInputEvents.EVENT_MapRelease, diagnostic);
				eventDispatchManager.AddEventListener(MapInputEvents.EVENT_MapTouch, diagnostic);
				eventDispatchManager.AddEventListener(MapInputEvents.EVENT_MapDrag, diagnostic);
				eventDispatchManager.AddEventListener(MapInputEvents.EVENT_MapEndDrag, diagnostic);

				eventDispatchManager.AddEventListener(MapInputEvents.EVENT_MapEndZoom, diagnostic);
			}
		}
		
		private void diagnostic(string eventType, IEventDispatcher eventTarget)
		{
			UnityEngine.Debug.Log("Time [" + Time.time + "] => Event " + eventType +"\nto target: "+eventTarget);
		}
		
		#region InteractionHelpers
		/// <summary>
		/// The first call only records the start position; its frame offset is zero because
		/// previous and current are the same. Later calls dispatch begin drag once and then drag on
		/// each call, but only after the offset stored by the previous call exceeds the threshold.
		/// So the events trail the movement by one call.
		/// </summary>
		private void updateDrag(Vector3 current)
		{
			if(!isDragging)
			{
				if(DEV_showLog)
				{	UnityEngine.Debug.Log("START DRAG: "+Time.time);
				}
				dragStartPosition = dragPreviousPosition = current;
			}
			else if(dragOffsetFromStart.magnitude > clickToDragThreshold)
			{
				if(!hasDispatchedBeginDrag && EnableDragAndZoom)
				{
					eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapBeginDrag);
					hasDispatchedBeginDrag = true;
				}
				
				if(EnableDragAndZoom)
				{	eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapDrag);
				}
			}
			
			dragPosition = current;
			dragOffsetFromStart = dragPosition - dragStartPosition;
			dragOffsetFromPreviousFrame = dragPosition - dragPreviousPosition;
			dragPreviousPosition = dragPosition;
			isDragging = true;
		}
		
		/// <summary>
		/// Movement shorter than the threshold ends as a tap, reported only if touch is enabled and
		/// no pinch is active. Longer movement ends as a drag and rearms begin drag.
		/// </summary>
		private void finaliseDrag()
		{
			if(isDragging)
			{
				if(DEV_showLog)
				{
					UnityEngine.Debug.Log("END DRAG: "+Time.time);
				}
				if(dragOffsetFromStart.magnitude < clickToDragThreshold)
				{
					if(EnableTouch && !isZooming)
					{
						eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapTouch);
					}
				}
				else if(EnableDragAndZoom)
				{
					eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapEndDrag);
					hasDispatchedBeginDrag = false;
				}
				
				resetDrag();
			}
		}
		
		private void resetDrag()
		{
			dragPosition = dragOffsetFromPreviousFrame = dragOffsetFromStart = Vector3.zero;
			isDragging = false;
		}
		#endregion
		
		public override void update()
		{
			MapInput.lastValidTouchPosition = UnityEngine.Input.mousePosition;

			
			if(UnityEngine.Input.touchCount == 0 && UnityEngine.Input.GetMouseButtonDown(0))
			{
				eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapTouchGeneric);
			}
			
			// Over UI, or before the level loads, any running drag is ended so none is left open
			// when input returns.
			if(UICamera.hoveredObject != UICamera.fallThrough 
			   || !SceneManager.Instance.LevelHasLoaded)
			{
				if(isDragging)
				{
					finaliseDrag();
				}
				return;
			}

			manageConsoleCode();

			
			if(UnityEngine.Input.touchCount == 0)
			{
				if(UnityEngine.Input.GetMouseButtonDown(0))
				{
					if(EnableTouch)
					{
						eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapPress);
					}
					usingMouse = true;
					// Clears offsets left over from an earlier gesture so the new press does not
					// pan by them.
					resetDrag();
				}
				if(UnityEngine.Input.GetMouseButton(0))
				{
					updateDrag(UnityEngine.Input.mousePosition);
				}
				if(UnityEngine.Input.GetMouseButtonUp(0))
				{
					finaliseDrag();
					if(EnableTouch)
					{
						eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapRelease);
					}
					usingMouse = false;
				}
			}
			
			if(usingMouse)
			{
				return;
			}
			
			//==== Handling Drag ====
			if(UnityEngine.Input.touchCount == 1)
			{
				// The drag goes on from the remaining finger, so the map does not jump from the
				// pinch center to it.
				if(previousTouchCount == 2)
					dragPreviousPosition = UnityEngine.Input.touches[0].position;
				updateDrag(UnityEngine.Input.touches[0].position);
			}

			else if(UnityEngine.Input.touchCount != 2) //CANCEL Drag for all cases where touchCount != 1||2
			{
				finaliseDrag();
			}
			
			//==== Handling Zoom ====
			if(UnityEngine.Input.touchCount == 2)
			{
				// With drag and zoom off, the pinch is ignored and the frame ends here.
				if(!EnableDragAndZoom)
					return;
				
				zoomPositionA = UnityEngine.Input.touches[0].position;
				zoomPositionB = UnityEngine.Input.touches[1].position;
				zoomPositionCenter = (zoomPositionA + zoomPositionB) * 0.5f;
				float currentZoomDistance = Vector2.Distance(zoomPositionA, zoomPositionB);
				if(!isZooming)
				{
					if(DEV_showLog)
					{	
						UnityEngine.Debug.Log("START ZOOM: "+Time.time);
					}
					// The baselines equal the current distance, so the first zoom ratios are 1.
					zoomDistanceFromStart = previousDistance = currentZoomDistance;
					zoomPositionStartCenter = zoomPositionCenter = (zoomPositionA + zoomPositionB)*0.5f;
					
					// Makes the next updateDrag restart the drag from the pinch center instead of
					// the last single-finger position.
					isDragging = false;
				}
				
				isZooming = true;
				zoomValueFromStart = (currentZoomDistance/zoomDistanceFromStart);
				zoomValueFromPreviousFrame = (currentZoomDistance/previousDistance);
				
				previousDistance = currentZoomDistance;
				// Moving both fingers together pans the map through the pinch center.
				updateDrag(zoomPositionCenter);
			}
			else if(previousTouchCount == 2 && isZooming)
			{
				if(DEV_showLog)
				{
					UnityEngine.Debug.Log("END ZOOM: "+Time.time);
				}
				eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapEndZoom);
				
				zoomValueFromStart = zoomValueFromPreviousFrame = 1;
				zoomPositionCenter = zoomPositionStartCenter = Vector3.zero;
				isZooming = false;
			}
			
			previousTouchCount = UnityEngine.Input.touchCount;
		}
	}
}
