/*
 * A scroll list row that shows a country's name and reports touches through OnSelect.
 */
using Faction;
using SOLDERA.Map;
using SOLDERA.Utility;
using UnityEngine;



namespace SOLDERA.UI
{
	public class PopupCountrySelectorItem : UIScrollViewContainerChild
	{
		
		public delegate void Callback(PopupCountrySelectorItem item);
		public Callback OnSelect;

		private Transform root;
		private Transform countryTransform;
		private UILabel countryLabel;

		/// <summary>
		/// The selector reads these values for row height and vertical offsets.
		/// </summary>
		public static int HEIGHT = 54;
		public static int OFFSET_SOMEHWERE = 30;
		public static int OFFSET_COUNTRY = 10;
	

		public void Awake ()
		{
			root = gameObject.transform;
			countryTransform = root.FindChild ("Country");
			// SetData writes to this label, so Awake must run before SetData.
			countryLabel = countryTransform.GetComponent<UILabel> ();
				
		}
		
		public override void SetData (object data)
		{
			base.SetData (data);
			// Data must be a Country; any other type fails the cast.
			Country country = (Country)data;
		
			countryLabel.text = country.CountryName;


		}

		public void OnTouch (Transform transform)
		{
			if (OnSelect != null) {
				OnSelect (this);
			}
		}

		public void OnDestroy ()
		{
			OnSelect = null;
		}

	}
}
