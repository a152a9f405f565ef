using UnityEngine;

namespace SOLDERA.Utility
{
	public class MonoUtility
	{
		public MonoUtility() {}
		
		/// <summary>
		/// Add a component hidden in the inspector.
		/// </summary>
		public static T AddComponentHidden<T>(GameObject go) where T:Component
		{
			if (go == null)
				return null;
			
			T component = go.AddComponent<T>();
			// Hidden from the inspector only. The component still runs as normal.
			component.hideFlags = HideFlags.HideInInspector;
			
			return component;
		}

		/// <summary>
		/// Remove one component from a game object.
		/// </summary>
		public static void RemoveComponent<T>(GameObject go) where T:Component
		{
			if (go == null)
				return;
			
			// Only the first T found on the object is removed.
			T component = go.GetComponent<T>();
			if (component != null)
			{
				// Destroy takes effect at the end of the frame, so GetComponent<T> can still find
				// it this frame.
				GameObject.Destroy(component);
			}
		}
	}
}
