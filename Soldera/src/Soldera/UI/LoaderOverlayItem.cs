/*
 * Loading overlay that starts almost transparent and becomes visible only after a delay. Setting
 * Duration starts a countdown that Update reduces by frame time. Once it drops below zero, Show
 * makes the background opaque, enables its collider and shows the loader animation. Hide cancels
 * any countdown and returns to the near-transparent state; Dispose destroys the object.
 */
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;

namespace SOLDERA.UI
{
	public class LoaderOverlayItem : MonoBehaviour
	{
		private Plugin plugin;
		private Transform root;
		private Transform backgroundTransform;
		private UIWidget background;
		private BoxCollider myCollider;
		private UILabel message;
		private SOLDERA.Loader.UILoaderHexagonal loader;

		private bool isRunning;

		private float duration;
		public float Duration
		{
			set
			{
				duration	= value;
				isRunning	= true;
			}
		}

		private Com.NordeVo.Localization.ILocalizer __localizer;

		private Com.NordeVo.Localization.ILocalizer _localizer
		{
			get
			{
				if (__localizer != null)
				{
					return __localizer;
				}
				
				// Fetched from the plugin on first use and cached after that.
				return __localizer = plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
			}
		}
		
		public void Awake ()
		{
			plugin = Plugin.Instance;
			root = gameObject.transform;
			// Moves this object's parent under the UI root, so Awake requires a parent to exist.
			root.parent.parent = SOLDERA.Utility.NGUIUtility.GetInstance().GetRoot().transform;
			root.parent.localScale = Vector3.one;
			backgroundTransform = root.FindChild("WidgetContainer");
			background = backgroundTransform.GetComponent<UIWidget>();
			myCollider = backgroundTransform.FindChild("Button").GetComponent<BoxCollider>();
			message = backgroundTransform.FindChild("Message").GetComponent<UILabel>();
			loader = backgroundTransform.FindChild("Loader").FindChild("Animation").GetComponent<SOLDERA.Loader.UILoaderHexagonal>();

			message.text = _localizer.GetLocalizedText("LABEL_LOADER_OVERLAY_MESSAGE", "please wait a second...");
			
			background.GetComponent<UIWidget>().alpha = 0.01f;
			
			loader.Hide();
		}   
		
		
		private void Update ()
		{
			if (isRunning)
			{
				duration -= Time.deltaTime;
				
				// Example: setting Duration to 0.5 shows the overlay after about half a second of
				// frames.
				if (duration < 0)
				{
					Show();
					isRunning = false;
					duration = 0;
				}
				
			}

		}

		

		public void Show ()
		{
			background.alpha = 1.0f;
			myCollider.enabled = true;
			loader.Show();
		}
		
		public void Hide ()
		{
			isRunning = false;
			duration = 0;
			background.alpha = 0.01f;  //hack! this is to force UIPanel to regenerate collider for NGUI
			myCollider.enabled = false;
			loader.Hide();
		}

		public void Dispose ()
		{
			Destroy(gameObject);
		}
	}
}
