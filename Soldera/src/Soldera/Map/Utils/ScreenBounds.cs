/*
 * Converts between screen and world positions for an orthographic camera, treating its view as a
 * rectangle on the x–z plane centered on the camera. getBounds builds that rectangle from
 * orthographicSize and aspect, and touch2World places a screen point in it by the point's fraction
 * of the screen size.
 */
using UnityEngine;

namespace SOLDERA.Map.Utils
{
	public class ScreenBounds
	{
		static float defaultDpi = 72;
		
		public static float dpi
		{
			get
			{
				// Uses 72 when Screen.dpi reports 0.
				return Screen.dpi == 0 ? defaultDpi : Screen.dpi;
			}
		}
		
		public static Rect getBounds()
		{
			return getBounds(Camera.main);
		}
		
		public static Rect getBounds(Camera cameraChecked)
		{
			if (cameraChecked == null)
			{
				// A null camera yields an empty rectangle, so touch2World then returns the origin.
				return new Rect(0, 0 ,0, 0);
			}
			
			// A camera at x 100, z 50 with size 10 and aspect 2 gives the rectangle x 80, y 40,
			// width 40, height 20.
			return new Rect(cameraChecked.transform.position.x - cameraChecked.orthographicSize * cameraChecked.aspect,
							cameraChecked.transform.position.z - cameraChecked.orthographicSize,
							cameraChecked.orthographicSize * cameraChecked.aspect * 2,
							cameraChecked.orthographicSize * 2);
		}
		
		public static Vector3 touch2World(Vector2 touchPosition)
		{
			return touch2World(touchPosition, Camera.main);
		}
		
		public static Vector3 touch2World(Vector2 touchPosition, Camera cameraChecked)
		{
			Rect rect = getBounds(cameraChecked);
			
			Vector3 world = new Vector3(rect.x, 0, rect.y);

			// The screen center of that example maps to (100, 0, 50).
			world.x += rect.width * (touchPosition.x / Screen.width);
			world.z += rect.height * (touchPosition.y / Screen.height);

			return world;
		}
		
		public static Vector3 mouse2World()
		{
			return mouse2World(Camera.main);
		}
		
		public static Vector3 mouse2World(Camera cameraChecked)
		{
			return touch2World(SOLDERA.Map.Input.MapInput.lastValidTouchPosition, cameraChecked);
		}
	}
}
