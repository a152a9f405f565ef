/*
 * Touch-only map input with an inertial glide. update follows one finger as a drag and two fingers
 * as a pinch whose center is also dragged, and it records the last nonzero per-frame step. When
 * the single finger lifts, the last touch's speed becomes swipeVelocity and deceleration mode
 * starts. processInputs either moves the map along the recorded step at a speed that shrinks each
 * frame, or applies the per-frame drag offset; in both cases it then applies the pinch ratio to
 * the camera. init scales the speed factors by screen dpi and registers four console commands that
 * show or set the tuning values.
 */
using System;
using UnityEngine;

namespace SOLDERA.Map.Input
{
	public class MapInputTouch : MapInput
	{
		private Touch previousTouch;
		/// <summary>
		/// Set when a new touch lands during a glide, so that touch is never reported as a tap.
		/// </summary>
		private bool touchStoppedSlide;
		/// <summary>
		/// Set while two fingers are down and cleared only when a single touch begins, so lifting a
		/// finger after a pinch is never a tap.
		/// </summary>
		private bool touchWasPinch;
		private float swipeVelocity;
		/// <summary>
		/// The last nonzero step between drag positions; its direction steers the glide.
		/// </summary>
		private Vector3 swipeDifference;
		
		//==== Decelaration ====
		private bool descelarationMode;
		public float descelerationCoeff = 800;
		private float descelerationStartTime;
		private int frameCount;
		private float swipeMagTot;
		public float maxSwipeVelocity = 3000;
		
		//==== END ====
        private float velocityDpiFactor = 1;
        private float descelerationDpiFactor = 1;
		public override void init (EventDispatchCallback eventDispatchCallback)
		{
			base.init (eventDispatchCallback);
			RegisterCommands();
            
            // The deceleration factor is kept at 50 times the velocity factor.
            velocityDpiFactor = Screen.dpi * 0.006557f;
            descelerationDpiFactor = velocityDpiFactor*50;
		}

		
		public override void InitCurve (AnimationCurve curve, float speed)
		{
			
		}
		
		public override void update()
		{
			if(UnityEngine.Input.touchCount > 0)
			{
				UnityEngine.Touch t = UnityEngine.Input.GetTouch(0);			
				lastValidTouchPosition = t.position;
				
				if(UnityEngine.Input.touches[0].phase == TouchPhase.Began)
				{
					eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapTouchGeneric);
				}
			}

			// While the finger is over UI or the level is loading, ends the drag and glide and
			// sends release.
			if(UICamera.hoveredObject != UICamera.fallThrough 
			   || !SceneManager.Instance.LevelHasLoaded)
			{
				if(isDragging)
				{
					FinaliseDrag();
				}
				
				FinaliseSwipe();
				ResetSwipeDiff();
				eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapRelease);//Patch: release to stop autoscroll
				return;
			}
			manageConsoleCode();
			
			if(UnityEngine.Input.touchCount == 2)
			{
				touchWasPinch = true;
				// Going from one finger to two ends the single-finger drag and glide, so the pinch
				// starts from fresh state.
				if(previousTouchCount == 1)
				{
					FinaliseDrag();
					FinaliseSwipe();
					ResetSwipeDiff();
				}
				
				Touch touch0 = UnityEngine.Input.GetTouch(0);
				Touch touch1 = UnityEngine.Input.GetTouch(1);
				zoomPositionA = touch0.position;
				zoomPositionB = touch1.position;
				zoomPositionCenter = (zoomPositionA + zoomPositionB) * 0.5f;
				
				float currentZoomDistance = Vector2.Distance(zoomPositionA, zoomPositionB);
				
				if(touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved)
				{
					if(!hasDispatchedBeginZoom)
					{
						eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapBeginZoom);
						hasDispatchedBeginZoom = true;
					}
					
					if(!isZooming)
					{
						zoomDistanceFromStart = previousDistance = currentZoomDistance;
						zoomPositionStartCenter = zoomPositionCenter = (zoomPositionA + zoomPositionB)*0.5f;
					}
					
					isZooming = true;
					zoomValueFromStart = (currentZoomDistance/zoomDistanceFromStart);
					zoomValueFromPreviousFrame = (currentZoomDistance/previousDistance);
					
					previousDistance = currentZoomDistance;
					UpdateDrag(zoomPositionCenter);
				}
				else if(touch0.phase == TouchPhase.Stationary && touch1.phase == TouchPhase.Stationary)
				{
					FinalizeAll();
				}
			}
			else
			{
				if(UnityEngine.Input.touchCount == 1)
				{
					UnityEngine.Touch touch = UnityEngine.Input.GetTouch(0);
					if(touch.phase == TouchPhase.Began)
					{
						// Records whether this touch interrupted a glide; the lines below then
						// stop the glide.
						touchStoppedSlide = descelarationMode;
						touchWasPinch = false;
						eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapPress);
						FinaliseSwipe();
						FinaliseDrag();
						ResetSwipeDiff();
					}
					
					// A tap needs one finger lifting with a tap count of one, no second finger on
					// the previous frame, and no pinch since the touch began.
					if(touch.phase == TouchPhase.Ended && touch.tapCount == 1 && previousTouchCount < 2 && !touchWasPinch)
					{
						if(dragOffsetFromStart.magnitude < clickToDragThreshold && !descelarationMode && !touchStoppedSlide && EnableTouch)
						{
							// Release is sent for every qualifying tap; the touch event is sent
							// only if no swipe step was recorded.
							if(swipeDifference == Vector3.zero)
								eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapTouch);
							
							eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapRelease);
						}
					}
					else
					{
						if(touch.phase == TouchPhase.Moved)
						{
							FinaliseSwipe();
							UpdateDrag(touch.position);
						}
						else if(touch.phase == TouchPhase.Stationary)
						{
							// Without this, processInputs would keep panning by the last frame's
							// offset while the finger rests.
							dragOffsetFromPreviousFrame = Vector3.zero;
						}
						
						// Kept so the swipe speed can still be read on the frame after the finger
						// has lifted, when no touch exists.
						previousTouch = touch;
					}
				}
				
				else if(UnityEngine.Input.touchCount == 0 && previousTouchCount == 1)
				{
					eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapEndDrag);
					eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapRelease);
					CalculateSwipeSpeed(previousTouch);
					FinaliseDrag();
					
					if(swipeVelocity != 0)
					{
						descelarationMode = true;
					}
					else
					{
						descelarationMode = false;
					}
				}
				
				// Leaving a pinch ends the zoom and any glide.
				if(previousTouchCount == 2)
				{
					FinalizeZoom();
					FinaliseSwipe();
				}
			}

			previousTouchCount = UnityEngine.Input.touchCount;
		}
		
		public override void processInputs(Map map)
		{
			if(UICamera.hoveredObject != UICamera.fallThrough 
			   || !SceneManager.Instance.LevelHasLoaded)
				return;
			
			if(!EnableDragAndZoom)
				return;
			
			Vector3 mapOffset = Vector3.zero;
			
			if(descelarationMode)
			{
				mapOffset = swipeDifference.normalized;
				mapOffset.z = mapOffset.y;
				mapOffset.y = 0;
				
				// The slowdown grows with the square of elapsed time. With coefficient 800, 0.5 s
				// elapsed and a factor of 2, time is 1, so 801 per second is subtracted, about
				// 13.4 per frame at 60 frames per second.
				var time = (Time.time - descelerationStartTime) * descelerationDpiFactor;
				var multiply = 0f;
				multiply = descelerationCoeff + ((time * time));

				swipeVelocity = Mathf.Clamp(swipeVelocity - multiply * Time.deltaTime, 0, 4000);
					
				// Velocity is in screen pixels per second; screenPixelsToWorld converts it to
				// world units.
				Map.Instance.offsetFromInitialLocation += mapOffset*swipeVelocity*Time.deltaTime * map.screenPixelsToWorld;

				if(swipeVelocity == 0)
				{
					FinaliseSwipe();
					ResetSwipeDiff();
				}
			}
			else
			{
				mapOffset = dragOffsetFromPreviousFrame * map.screenPixelsToWorld;
				mapOffset.z = mapOffset.y;
				mapOffset.y = 0;
				Map.Instance.offsetFromInitialLocation += mapOffset;
			}

			// Zoom applies both during a glide and during a drag.
			manageZoomOffset(map, 1/zoomValueFromPreviousFrame, SOLDERA.Map.Utils.ScreenBounds.touch2World(zoomPositionCenter));
		}
		
		
		/// <summary>
		/// Returns without change during a glide. Example: a 30 pixel delta over 0.016 s is 1875
		/// per second, under the 3000 cap; divided by a velocity factor of 2 it becomes 937.5.
		/// </summary>
		private void CalculateSwipeSpeed(Touch touch)
		{
			if(descelarationMode) //if we are still in swipe mode
				return;
			
			float mag = touch.deltaPosition.magnitude;
			if(mag > 0.2f)
			{
				swipeVelocity = Mathf.Clamp(mag/touch.deltaTime, 0, maxSwipeVelocity)/velocityDpiFactor;
				descelerationStartTime = Time.time;
			}
		}
		
		private void ResetSwipeDiff()
		{
			swipeDifference	= Vector3.zero;
			frameCount		= 0;
			swipeMagTot		= 0;
		}
		
		/// <summary>
		/// Besides the drag offsets, tracks the step between the two positions before the current
		/// one. That step is stored only when it is nonzero, so a pause keeps the last direction.
		/// Begin drag and drag are sent once past the threshold, whether or not drag and zoom are
		/// enabled.
		/// </summary>
		private void UpdateDrag(Vector3 current)
		{
			if(!isDragging)
			{
				dragStartPosition = dragPenultimatePosition = dragPreviousPosition = current;
			}
			else if(dragOffsetFromStart.magnitude > clickToDragThreshold)
			{
				if(!hasDispatchedBeginDrag)
				{
					eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapBeginDrag);
					hasDispatchedBeginDrag = true;
				}
				
				eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapDrag);
			}
			
			dragPosition = current;
			dragOffsetFromStart = dragPosition - dragStartPosition;
			dragOffsetFromPreviousFrame = dragPosition - dragPreviousPosition;
			
			//For Swipe Velocity
			if(dragPenultimatePosition != dragPreviousPosition)
			{
				swipeDifference = dragPreviousPosition - dragPenultimatePosition;
				frameCount++;
				swipeMagTot += swipeDifference.magnitude;
			}
			
			dragPenultimatePosition = dragPreviousPosition;
			dragPreviousPosition = dragPosition;
			isDragging = true;
		}
		
		/// <summary>
		/// Clears drag state and rearms begin drag without sending any event; update sends end drag
		/// itself.
		/// </summary>
		private void FinaliseDrag()
		{
			if(isDragging)
			{
				hasDispatchedBeginDrag = false;
				dragPosition = dragOffsetFromPreviousFrame = dragOffsetFromStart = Vector3.zero;
				isDragging = false;
			}
		}
		
		private void FinaliseSwipe()
		{
			descelarationMode = false;
			swipeVelocity = 0;
		}
		
		/// <summary>
		/// Resets the ratios to 1 so processInputs stops zooming, then clears the drag and the
		/// swipe step.
		/// </summary>
		private void FinalizeZoom()
		{
			if(isZooming)
			{	
				eventDispatchManager.DispatchEvent(MapInputEvents.EVENT_MapEndZoom);
				
				hasDispatchedBeginZoom = false;
				zoomValueFromStart = zoomValueFromPreviousFrame = 1;
				zoomPositionCenter = zoomPositionStartCenter = Vector3.zero;
				isZooming = false;
				
				FinaliseDrag();
				ResetSwipeDiff();
			}
		}
		
		private void FinalizeAll()
		{
			FinalizeZoom();
			FinaliseDrag();
			FinaliseSwipe();
			ResetSwipeDiff();
		}
		
		#region Console Commands
		private void RegisterCommands()
		{
			Soldera.Console.SolderaConsole.registerConsoleCommand(new ChangeSwipeDpiDescFactor(this));
			Soldera.Console.SolderaConsole.registerConsoleCommand(new ChangeSwipeDpiVelocityFactor(this));
			Soldera.Console.SolderaConsole.registerConsoleCommand(new ChangeSwipeDownSpeed(this));
			Soldera.Console.SolderaConsole.registerConsoleCommand(new ChangeSwipeMaxSpeed(this));
		}

		class ChangeSwipeDpiDescFactor : Soldera.Console.SolderaConsoleCommand
		{
			MapInputTouch MyInputs;
			
			public ChangeSwipeDpiDescFactor(MapInputTouch inputs)
				:base("swspeed_dpidfact", "Use this command to change swipe parameters")
			{
				MyInputs = inputs;
			}
			
			/// <summary>
			/// With no argument, prints the current value. Otherwise an integer argument is clamped
			/// between a tiny positive value and ten times the screen width; anything that is not
			/// an integer is ignored.
			/// </summary>
			public override void command (string[] args)
			{
				if(args.Length == 0)
				{
					Soldera.Console.SolderaConsole.write(MyInputs.descelerationDpiFactor.ToString());
					return;
				}
				
				int val = 0;
				
				if(int.TryParse(args[0], out val))
				{
					MyInputs.descelerationDpiFactor = 
						Mathf.Clamp(val, Mathf.Epsilon, Screen.width * 10f);
				}
			}
		}

		class ChangeSwipeDpiVelocityFactor : Soldera.Console.SolderaConsoleCommand
		{
			MapInputTouch MyInputs;
			
			public ChangeSwipeDpiVelocityFactor(MapInputTouch inputs)
				:base("swspeed_dpivfact", "Use this command to change swipe parameters")
			{
				MyInputs = inputs;
			}
			
			/// <summary>
			/// The velocity factor divides the swipe speed, so the positive lower bound keeps that
			/// division defined.
			/// </summary>
			public override void command (string[] args)
			{
				if(args.Length == 0)
				{
					Soldera.Console.SolderaConsole.write(MyInputs.velocityDpiFactor.ToString());
					return;
				}
				
				int val = 0;
				
				if(int.TryParse(args[0], out val))
				{
					MyInputs.velocityDpiFactor = 
						Mathf.Clamp(val, Mathf.Epsilon, Screen.width * 10f);
				}
			}
		}

		
		class ChangeSwipeMaxSpeed : Soldera.Console.SolderaConsoleCommand
		{
			MapInputTouch MyInputs;
			
			public ChangeSwipeMaxSpeed(MapInputTouch inputs)
				:base("swspeed_max", "Use this command to change swipe parameters")
			{
				MyInputs = inputs;
			}
			
			/// <summary>
			/// Example: "swspeed_max 5000" on a screen 1080 pixels wide sets 5000, since the limit
			/// is 10800; negative values become 0.
			/// </summary>
			public override void command (string[] args)
			{
				if(args.Length == 0)
				{
					Soldera.Console.SolderaConsole.write(MyInputs.maxSwipeVelocity.ToString());
					return;
				}
				
				int val = 0;
				
				if(int.TryParse(args[0], out val))
				{
					MyInputs.maxSwipeVelocity = 
						Mathf.Clamp(val, 0f, Screen.width * 10f);
				}
			}
		}
		
		class ChangeSwipeDownSpeed : Soldera.Console.SolderaConsoleCommand
		{
			MapInputTouch MyInputs;
			
			public ChangeSwipeDownSpeed(MapInputTouch inputs)
				:base("swspeed_desc", "Use this command to change swipe desceleration parameter")
			{
				MyInputs = inputs;
			}
			
			/// <summary>
			/// Sets the coefficient within the range 0 to ten times the screen width.
			/// </summary>
			public override void command (string[] args)
			{
				if(args.Length == 0)
				{
					Soldera.Console.SolderaConsole.write(MyInputs.descelerationCoeff.ToString());
					return;
				}
				
				int val = 0;
				
				if(int.TryParse(args[0], out val))
				{
					MyInputs.descelerationCoeff = 
						Mathf.Clamp(val, 0f, Screen.width * 10f);
				}
			}
		}//end class
		#endregion
	}
}
