/*
 * Animates a loading indicator by turning its Foreground sprite in whole steps. A float
 * interpolator ramps linearly from 0 to edgeCount over duration seconds, and Update turns the
 * floored value into a rotation of 60 degrees per step. The ramp restarts once it reaches
 * edgeCount. Awake must run before Reset because Reset writes to the foreground sprite.
 */
using UnityEngine;

using SOLDERA.Map.Sprite;

namespace SOLDERA.Loader
{
	public class UILoaderHexagonal : MonoBehaviour
	{
		private Transform root;
		private UISprite foreground;
		private UISprite background;

		public int edgeCount = 6;
		public Color color = Color.white;
		public float duration = 1.0f;

		/// <summary>
		/// Step counter; its floored value picks the current rotation step.
		/// </summary>
		private FloatInterpolator frameInterpolator = new FloatInterpolator(0);

		private Vector3 localRotation = Vector3.zero;

		//----------------------------------------------
		// Unity API
		//----------------------------------------------
	
		/// <summary>
		/// MonoBehavior Awake()
		/// </summary>
		public void Awake()
		{
			root = this.gameObject.transform;
			foreground = root.FindChild("Foreground").GetComponent<UISprite>();
			foreground.color = color;
			background = root.FindChild("Background").GetComponent<UISprite>();
			background.color = color;

			Reset();
		}
	
		/// <summary>
		/// MonoBehavior Update()
		/// </summary>
		public void Update()
		{
			if (!this.gameObject.activeSelf)
			{
				return;
			}

			// Example with edgeCount 6: a value of 3.7 floors to 3, giving z = -180 degrees. Once
			// the floor reaches 6, the else branch restarts the ramp with the same two calls Reset
			// uses.
			if (Mathf.Floor(frameInterpolator.value) < edgeCount)
			{
				localRotation.z = -(60 * Mathf.Floor(frameInterpolator.value));
				foreground.transform.localRotation = Quaternion.Euler(localRotation);
			}
			else
			{
				frameInterpolator.setTarget(0);
				frameInterpolator.setTarget(edgeCount, duration, AnimatedInterpolationMode.Linear);
			}
			
			AnimatedInterpolatorManager.update(Time.time);
		}

		public void Reset()
		{
			localRotation.z = 0;
			foreground.transform.localRotation = Quaternion.Euler(localRotation);
			frameInterpolator.setTarget(0);
			frameInterpolator.setTarget(edgeCount, duration, AnimatedInterpolationMode.Linear);
		}

		public void Show()
		{
			this.gameObject.SetActive(true);
		}
	
		public void Hide()
		{
			this.gameObject.SetActive(false);
		}
	
		//----------------------------------------------
		// Listeners
		//----------------------------------------------
		public void OnDestroy()
		{
			frameInterpolator = null;
		}
	}
}
