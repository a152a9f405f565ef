/*
 * Applies a setting to every UICamera that FindObjectsOfType returns. One method turns touch on
 * with collider events off, or the reverse; the other enables or disables the cameras.
 */
using SOLDERA.Map.Managers;

namespace SOLDERA.Map.Utils
{
	public class NGUIUtils
	{
		public static void ActivateAllNguiInputs(bool active)
		{
			ApplyAllNguiCamera(uiCamera =>
			{
				uiCamera.eventsGoToColliders = !active;
				uiCamera.useTouch = active;
			});
		}
		
		public static void ActivateAllNguiCameras(bool active)
		{
			ApplyAllNguiCamera(uiCamera =>
			{
				uiCamera.enabled = active;
			});
		}
		
		private static void ApplyAllNguiCamera(Loop.ForEachFunction<UICamera> action)
		{
			Loop.forEach(UnityEngine.GameObject.FindObjectsOfType<UICamera>(), action);
		}
		
	}
}
