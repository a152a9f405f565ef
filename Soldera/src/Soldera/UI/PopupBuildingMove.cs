/*
 * Shows a confirmation popup for moving an owned building. Load casts the popup data to
 * IBuildingOwned, shows the same sprite on the from and to images, localizes the text, and shows
 * the STRONG_CURRENCY moving cost. The Cancel and Move buttons only forward to OnLater and OnMove.
 */
using UnityEngine;
using System;
using Com.NordeVo.Localization;
using Com.NordeVo.Core;
using SOLDERA.Map;
using SOLDERA.Map.Sprite;
using Shop;

namespace SOLDERA.UI
{
	public class PopupBuildingMove : PopupMessage
	{
		public Transform fromBuildingTransform;
		public Transform toBuildingTransform;
		public Transform priceTransform;
		public UIButton laterButton;
		public UIButton moveButton;

		public delegate void LaterCallback(Popup popup);
		public PopupBasic.CancelCallback OnLater;

		public delegate void MoveCallback(Popup popup);
		public MoveCallback OnMove;

		private Plugin plugin;
		private IBuildingOwned building;

		private ILocalizer __localizer;

		private ILocalizer _localizer { get { return __localizer ?? (__localizer = plugin.GetGameActor<ILocalizer>()); } }

		public override void Awake ()
		{
			base.Awake ();
			plugin = Plugin.Instance;
		}

		public override void Load ()
		{
			base.Load ();

			object data = GetData ();

			if (data == null) {
				return;
			}

			// Data that is non-null but not an IBuildingOwned makes this cast throw
			// InvalidCastException.
			building = (IBuildingOwned)GetData ();

			string building_sprite = null;

			// A null ActiveLevel selects the construction sprite instead of the description's
			// asset.
			if(building.ActiveLevel == null) {
				building_sprite = MapSpriteTerritoryUtils.TEX_MAIN_BUILDING_OWNED_CONSTRUCTION;
			} else {
				building_sprite = building.Description.Asset.Id;
			}			

			fromBuildingTransform.GetComponent<UISprite> ().spriteName = building_sprite;
		
			toBuildingTransform.GetComponent<UISprite> ().spriteName = building_sprite;

			string title = _localizer.GetLocalizedText ("POPUP_BUILDING_MOVE_TITLE", "MOVE A BUILDING");

			SetTitle (title);

			string message = _localizer.GetLocalizedText ("POPUP_BUILDING_MOVE_MESSAGE", "Move your building from one of your zone to another will cost you some fuel. Proceed?");

			SetMessage (message);

			laterButton.GetComponentInChildren<UILabel> ().text = _localizer.GetLocalizedText ("BUTTON_CANCEL", "CANCEL");
			moveButton.GetComponentInChildren<UILabel> ().text = _localizer.GetLocalizedText ("BUTTON_MOVE", "MOVE");

			OnLoadPrice (building);
		}

		public void OnLoadPrice(IBuildingOwned building) {
			// The building's own MovingPrice is the fallback; the active level's price replaces it
			// whenever a level exists. A null or zero price hides the label, and Math.Abs shows
			// -50 as 50.
			Transaction price = building.MovingPrice;

			if(building.ActiveLevel != null) {
				price = building.ActiveLevel.MovingPrice;
			}

			if(price != null && price.GetItemValue(CurrencyType.STRONG_CURRENCY) != 0) {
				priceTransform.GetComponentInChildren<UILabel> ().text = Math.Abs (price.GetItemValue(CurrencyType.STRONG_CURRENCY)).ToString ();
			} else {
				priceTransform.gameObject.SetActive(false);
			}
		}

		public void OnTouchLater(Transform transform) {
			if (OnLater != null) {
				OnLater(this);
			}
		}
		
		public void OnTouchMove(Transform transform) {
			if (OnMove != null) {
				OnMove(this);
			}
		}

		/// <summary>
		/// Clears both callbacks before the base teardown.
		/// </summary>
		public override void OnDestroy ()
		{
			OnLater = null;
			OnMove = null;

			base.OnDestroy ();
		}
	}
}
