/*
 * Scrolls the credits text upward and closes the popup when the scroll ends or the player touches
 * it. Awake finds the Credits container and sets its localized text. Start sizes the widget to its
 * content, records the start and end positions, and schedules StartScrolling after START_DELAY
 * seconds. StartScrolling creates a linear interpolator. Update then moves the container to the
 * interpolated y each frame until the value reaches the destination, and then hides the popup.
 */
using Com.NordeVo;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.UI;
using SOLDERA.Utility;
using UnityEngine;
using Com.NordeVo.Core;





namespace SOLDERA.UI
{
	public class PopupCredits : PopupBasic
	{
		private Transform root;

		private Transform creditsTransform;

		private UIWidget creditsWidget;
		private UIAlignContent creditsAlignContent;
		

		private Transform textTransform;
		private UILabel textLabel;

		/// <summary>
		/// This is seconds per unit of height, so a 400-unit-tall text scrolls for 10 seconds.
		/// </summary>
		private float DURATION_PER_HEIGHT_UNIT = 0.025f;
		private float START_DELAY = 1.0f;

		private float source;
		private float destination;

		FloatInterpolator valueInterpolator;

		private Plugin plugin;

		public override void Awake ()
		{
			base.Awake ();
			

			plugin = Plugin.Instance;

		
			root = gameObject.transform;
			
			// Get popup container.
			
			creditsTransform = NGUIUtility.GetInstance ().Find (root, "Credits");
			creditsWidget = creditsTransform.GetComponent<UIWidget> ();
			creditsAlignContent = creditsTransform.GetComponent<UIAlignContent> ();
			
			// Get label.
			
			textTransform = creditsTransform.FindChild ("Text");
			textLabel = textTransform.GetComponent<UILabel> ();


			textLabel.text = _localizer.GetLocalizedText ("POPUP_CREDITS_TEXT", "Zombie Zone\nCreated By\nMob In Life");


		}



		ILocalizer __localizer;
		ILocalizer _localizer {
			get {
				return __localizer != null ? __localizer : __localizer = plugin.GetGameActor<ILocalizer> ();
			}
		}

		public void Start ()
		{
			
			// Sizing the widget to its content makes both the duration and the destination follow
			// the text length.
			creditsWidget.height = (int)creditsAlignContent.GetContentSize ().height;

			source = creditsTransform.localPosition.y;
			// The scroll runs from the current y up to the widget height plus 10.
			destination = creditsWidget.height + 10;

			// Invoke looks the method up by name, so StartScrolling must keep that name.
			Invoke ("StartScrolling", START_DELAY);
		}

		public void StartScrolling ()
		{
			valueInterpolator = new FloatInterpolator (source);
			float duration = creditsWidget.height * DURATION_PER_HEIGHT_UNIT;
			valueInterpolator.setTarget (destination, duration, AnimatedInterpolationMode.Linear);
		}

		private void EndScrolling ()
		{
			Hide ();
		}

		public void OnTouch (Transform transform)
		{
			Hide ();
		}

		public override void Update ()
		{
			// Until StartScrolling runs, the credits stay where they are.
			if (valueInterpolator == null) {
				return;
			}
			
			Vector3 localPosition = creditsTransform.localPosition;
			
			localPosition.y = valueInterpolator.value;
			
			creditsTransform.localPosition = localPosition;
			
			if (valueInterpolator.value >= destination) {
				EndScrolling ();
				// Clearing the interpolator stops further movement and prevents Hide from being
				// called again.
				valueInterpolator = null;
			}
		}
	
		public override void OnDestroy ()
		{
			base.OnDestroy ();
		}
	}
}
