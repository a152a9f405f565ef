/*
 * Lets the player build a faction emblem from three layers (background, frame and icon), each
 * picked on its own list slider with its own color, and shows the result on large, medium and
 * small previews. Awake finds the scene objects and builds the slider entries. Load sets the
 * localized labels and fills the sliders. SetDataBlazon must then supply the current selection and
 * the faction, because confirm and cancel both use that faction. Each slider move updates the
 * previews, the color indexes and the confirm button state. Confirming turns the selection into an
 * emblem id and passes it to the faction with this popup as purchase listener, and a successful
 * purchase raises OnConfirm.
 */
using System;
using System.Collections.Generic;

namespace SOLDERA.UI
{
	
	using Com.NordeVo.Core;
	using Com.NordeVo.Localization;
	using Debug = UnityEngine.Debug;
	using Faction;
	using Soldera.Map.Blazon;
	using Shop;
	using Utility;
	using UnityEngine;

    public class PopupBlazonEditor : PopupBasic, IPurchaseListener
    {
        public delegate void Callback(Popup popup);

        Plugin plugin;

		Transform root;

		public Callback OnConfirm;

		/// <summary>
		/// Slider entries for each layer. Each sprite name appears once per palette color, so
		/// dividing an entry index by that layer's palette length gives the sprite index.
		/// </summary>
		IList<string> framesNameList = new List<string>();
		IList<string> backgroundsNameList = new List<string>();
		IList<string> iconsNameList = new List<string>();

		Transform previewsTransform;

		Transform framesTransform;
		Transform backgrounsTransform;
		Transform iconsTransform;

		UILabel framesTitleLabel;
		UILabel framesCountLabel;
		UIListSlider framesListSlider;

		UILabel backgroundsTitleLabel;
		UILabel backgroundsCountLabel;
		UIListSlider backgroundsListSlider;

		UILabel iconsTitleLabel;
		UILabel iconsCountLabel;
		UIListSlider iconsListSlider;

		Transform previewsLargeTransform;
		Transform previewsMediumTransform;
		Transform previewsSmallTransform;

		UISprite previewsLargeBackgroundSprite;
		UISprite previewsMediumBackgroundSprite;
		UISprite previewsSmallBackgroundSprite;

		UISprite previewsLargeFrameSprite;
		UISprite previewsMediumFrameSprite;
		UISprite previewsSmallFrameSprite;

		UISprite previewsLargeIconSprite;
		UISprite previewsMediumIconSprite;
		UISprite previewsSmallIconSprite;

		Transform cancelButtonTransform;

		UIButton confirmButton;
		UILabel confirmLabel;
		UILabel priceLabel;
		UISprite priceIcon;


		/// <summary>
		/// Color palettes in layer order: background, frame, icon. indexColor, currentIndexes and
		/// needChangeStateButtonConfirm use the same slot order.
		/// </summary>
		List<Color[]> palettes = new List<Color[]>();

		/// <summary>
		/// Selected color index for each layer. It steps by one with the sign of each slider move
		/// and wraps within the layer's palette.
		/// </summary>
		List<int> indexColor = new List<int>();

		/// <summary>
		/// Slider entry indexes of the selection supplied by SetDataBlazon. New selections are
		/// compared against them to tell whether anything changed.
		/// </summary>
		int[] currentIndexes;
		/// <summary>
		/// Per-layer flag, true while that layer's slider index differs from currentIndexes.
		/// Confirm is enabled while any flag is true.
		/// </summary>
		bool[] needChangeStateButtonConfirm;

		IEditableFaction faction;


		public PopupBlazonEditor() : base() {
		}

		#region Shop

		/// <summary>
		/// Raises OnConfirm only when the blazon purchase started in OnTouchConfirm succeeds. Any
		/// other result leaves the popup as it is.
		/// </summary>
		void IPurchaseListener.OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated) {
			if (state == TransactionResult.SUCCESS && OnConfirm != null) {
				OnConfirm(this);
			}
		}

		#endregion

		#region Life cycle

		override public void Awake() {
			base.Awake();

			// Stored here because the lazy _localizer getter reads it, so Awake must run before
			// Load.
			plugin = Plugin.Instance;

			root = base.gameObject.transform;

			previewsTransform = NGUIUtility.GetInstance().Find(root, "Previews");

			previewsLargeTransform = previewsTransform.FindChild("Large");
			previewsMediumTransform = previewsTransform.FindChild("Medium");
			previewsSmallTransform = previewsTransform.FindChild("Small");

			previewsLargeBackgroundSprite = previewsLargeTransform.FindChild("Background").GetComponent<UISprite>();
			previewsMediumBackgroundSprite = previewsMediumTransform.FindChild("Background").GetComponent<UISprite>();
			previewsSmallBackgroundSprite = previewsSmallTransform.FindChild("Background").GetComponent<UISprite>();

			previewsLargeFrameSprite = previewsLargeTransform.FindChild("Frame").GetComponent<UISprite>();
			previewsMediumFrameSprite = previewsMediumTransform.FindChild("Frame").GetComponent<UISprite>();
			previewsSmallFrameSprite = previewsSmallTransform.FindChild("Frame").GetComponent<UISprite>();

			previewsLargeIconSprite = previewsLargeTransform.FindChild("Icon").GetComponent<UISprite>();
			previewsMediumIconSprite = previewsMediumTransform.FindChild("Icon").GetComponent<UISprite>();
			previewsSmallIconSprite = previewsSmallTransform.FindChild("Icon").GetComponent<UISprite>();

		    backgrounsTransform = NGUIUtility.GetInstance().Find(root, "Backgrounds");
		    backgroundsTitleLabel = backgrounsTransform.FindChild("Title").GetComponent<UILabel>();
		    backgroundsCountLabel = backgrounsTransform.FindChild("Count").GetComponent<UILabel>();
		    backgroundsListSlider = backgrounsTransform.GetComponentInChildren<UIListSlider>();
		    backgroundsListSlider.OnChangeValue = new UIListSlider.Callback(OnChangeValueListSlider);

		    framesTransform = NGUIUtility.GetInstance().Find(root, "Frames");
			 framesTitleLabel = framesTransform.FindChild("Title").GetComponent<UILabel>();
		    framesCountLabel = framesTransform.FindChild("Count").GetComponent<UILabel>();
			framesListSlider = framesTransform.GetComponentInChildren<UIListSlider>();
			framesListSlider.OnChangeValue = new UIListSlider.Callback(OnChangeValueListSlider);

		    iconsTransform = NGUIUtility.GetInstance().Find(root, "Icons");
		    iconsTitleLabel = iconsTransform.FindChild("Title").GetComponent<UILabel>();
		    iconsCountLabel = iconsTransform.FindChild("Count").GetComponent<UILabel>();
		    iconsListSlider = iconsTransform.GetComponentInChildren<UIListSlider>();
		    iconsListSlider.OnChangeValue = new UIListSlider.Callback(OnChangeValueListSlider);

			cancelButtonTransform = NGUIUtility.GetInstance().Find(root, "CancelButton");
			// Cancel goes through the base popup's OnCancel hook. It resets the faction's blazon
			// and hides the popup.
			OnCancel = new CancelCallback(OnCancelTouch);

		    confirmButton = NGUIUtility.GetInstance().Find(root, "ConfirmButton").GetComponent<UIButton>();
		    confirmLabel = NGUIUtility.GetInstance().Find(confirmButton.transform, "Label").GetComponent<UILabel>();
		    priceLabel = NGUIUtility.GetInstance().Find(confirmButton.transform, "Price").GetComponent<UILabel>();
		    priceIcon = NGUIUtility.GetInstance().Find(confirmButton.transform, "Icon").GetComponent<UISprite>();


			
			indexColor.Add (0);
			indexColor.Add(0);
			indexColor.Add(0);

			// Palettes are initialized before they are read. The three are added in layer order so
			// that palettes[i] matches Blazon.Layers[i] in the loop below.
			Blazon.InitPalettes();
			palettes.Add(Blazon.ColorPalette.Get("bg"));
			palettes.Add(Blazon.ColorPalette.Get("frame"));
			palettes.Add(Blazon.ColorPalette.Get("icon"));

			// Repeats each sprite name once per color of its layer's palette. Example: a
			// background layer with 3 sprites and a 4-color palette yields 12 entries, and entries
			// 4 to 7 all name the second sprite. Layers past index 2 add no entries.
			for (int i = 0; i < Blazon.LayersCount; i++) {
				Blazon.BlazonLayer layer = Blazon.Layers[i];
				for (int j = 0; j < layer.Sprites.Length; j++) {
					string spriteName = layer.Sprites[j].Name;
					if (i == 0) {
						for (int k = 0; k < palettes[i].Length; k++) {
							backgroundsNameList.Add(spriteName);
						}
					} else if (i == 1) {
						for (int k = 0; k < palettes[i].Length; k++) {
							framesNameList.Add(spriteName);
						}
					} else if (i == 2) {
						for (int k = 0; k < palettes[i].Length; k++) {
							iconsNameList.Add(spriteName);
						}
					}
				}
			}

			currentIndexes = new int[3];
			currentIndexes[0] = 0;
			currentIndexes[1] = 0;
			currentIndexes[2] = 0;

			needChangeStateButtonConfirm = new bool[3];
			needChangeStateButtonConfirm[0] = false;
			needChangeStateButtonConfirm[1] = false;
			needChangeStateButtonConfirm[2] = false;

		}

		/// <summary>
		/// Fetched from plugin on first use and reused for later calls.
		/// </summary>
		ILocalizer __localizer;
		private ILocalizer _localizer
		{
			get
			{
				if (__localizer != null)
				{
					return __localizer;
				}

				return __localizer = plugin.GetGameActor<ILocalizer>();
			}
		}

		/// <summary>
		/// Sets the localized texts, with English fallbacks, then loads each slider with the entry
		/// lists built in Awake.
		/// </summary>
		override public void Load() {
			base.Load();


			this.SetTitle(_localizer.GetLocalizedText("POPUP_BLAZON_EDITOR_TITLE", "EDIT FACTION ICON"));

			this.backgroundsTitleLabel.text = _localizer.GetLocalizedText ("POPUP_BLAZON_EDITOR_BACKGROUND_TITLE", "Background");
			this.framesTitleLabel.text = _localizer.GetLocalizedText ("POPUP_BLAZON_EDITOR_FRAME_TITLE", "Frame");
			this.iconsTitleLabel.text = _localizer.GetLocalizedText ("POPUP_BLAZON_EDITOR_ICON_TITLE", "Icon");

			this.cancelButtonTransform.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
			this.confirmButton.GetComponentInChildren<UILabel>().text = _localizer.GetLocalizedText("BUTTON_CONFIRM", "CONFIRM");
		
			framesListSlider.Load(framesNameList);
			backgroundsListSlider.Load(backgroundsNameList);
			iconsListSlider.Load(iconsNameList);

		}
		#endregion

		#region INTERFACE IN

		/// <summary>
		/// Handles a move on any of the three sliders. For the matching layer it recomputes the
		/// changed flag and steps the color index by one in the direction of distance, whatever its
		/// size. It then refreshes the count label, the previews and the slider tint. Example: with
		/// a 4-color palette, a positive distance takes indexColor 3 back to 0, and a negative
		/// distance takes 0 to 3. A zero distance keeps the color. Any other slider only
		/// re-evaluates the confirm button.
		/// </summary>
		public void OnChangeValueListSlider(UIListSlider listSlider, string value, int index, int distance) {
		
			if (listSlider == backgroundsListSlider) {
				if (currentIndexes[0] != index) {
					needChangeStateButtonConfirm[0] = true;
				} else {
					needChangeStateButtonConfirm[0] = false;
				}
				if (distance > 0) {
					indexColor[0]++;
					if (indexColor[0] >= palettes[0].Length) {
						indexColor[0] = 0;
					}
				} 
				else if (distance < 0) {
					indexColor[0]--;
					if (indexColor[0] < 0) {
						indexColor[0] = palettes[0].Length - 1;
					}
				}
				// Counts entries, not sprites: selected entry 9 of 12 shows as 10/12.
				this.backgroundsCountLabel.text = (backgroundsListSlider.GetSelectedIndex() + 1) + "/" + backgroundsNameList.Count;
				this.previewsLargeBackgroundSprite.spriteName = value;
				this.previewsMediumBackgroundSprite.spriteName = value;
				this.previewsSmallBackgroundSprite.spriteName = value;
				this.previewsLargeBackgroundSprite.color = palettes[0][indexColor[0]];
				this.previewsMediumBackgroundSprite.color = palettes[0][indexColor[0]];
				this.previewsSmallBackgroundSprite.color = palettes[0][indexColor[0]];
				this.backgroundsListSlider.SetColorSprite(palettes[0][indexColor[0]]);
			} 
			else if (listSlider == framesListSlider) {
				if (currentIndexes[1] != index) {
					needChangeStateButtonConfirm[1] = true;
				} else {
					needChangeStateButtonConfirm[1] = false;
				}
				if (distance > 0) {
					indexColor[1]++;
					if (indexColor[1] >= palettes[1].Length) {
						indexColor[1] = 0;
					}
				} 
				else if (distance < 0) {
					indexColor[1]--;
					if (indexColor[1] < 0) {
						indexColor[1] = palettes[1].Length - 1;
					}
				}
				this.framesCountLabel.text = (framesListSlider.GetSelectedIndex() + 1) + "/" + framesNameList.Count;
				this.previewsLargeFrameSprite.spriteName = value;
				this.previewsMediumFrameSprite.spriteName = value;
				this.previewsSmallFrameSprite.spriteName = value;
				this.previewsLargeFrameSprite.color = palettes[1][indexColor[1]];
				this.previewsMediumFrameSprite.color = palettes[1][indexColor[1]];
				this.previewsSmallFrameSprite.color = palettes[1][indexColor[1]];
				this.framesListSlider.SetColorSprite(palettes[1][indexColor[1]]);
			}
			else if (listSlider == iconsListSlider) {
				if (currentIndexes[2] != index) {
					needChangeStateButtonConfirm[2] = true;
				} else {
					needChangeStateButtonConfirm[2] = false;
				}
				if (distance > 0) {
					indexColor[2]++;
					if (indexColor[2] >= palettes[2].Length) {
						indexColor[2] = 0;
					}
				} 
				else if (distance < 0) {
					indexColor[2]--;
					if (indexColor[2] < 0) {
						indexColor[2] = palettes[2].Length - 1;
					}
				}
		    	this.iconsCountLabel.text = (iconsListSlider.GetSelectedIndex() + 1) + "/" + iconsNameList.Count;
				this.previewsLargeIconSprite.spriteName = value;
				this.previewsMediumIconSprite.spriteName = value;
				this.previewsSmallIconSprite.spriteName = value;
				this.previewsLargeIconSprite.color = palettes[2][indexColor[2]];
				this.previewsMediumIconSprite.color = palettes[2][indexColor[2]];
				this.previewsSmallIconSprite.color = palettes[2][indexColor[2]];
				this.iconsListSlider.SetColorSprite(palettes[2][indexColor[2]]);
			}

			// Confirm stays enabled while at least one layer differs from the supplied selection.
			// It is disabled once all three match that selection again.
			for (int i = 0; i < needChangeStateButtonConfirm.Length; ++i) {
				if (needChangeStateButtonConfirm[i]) {
					EnableButtonConfirm();
					return;
				}
			}

			DisableButtonConfirm();
		}

		#endregion

		#region INTERFACE OUT
		/// <summary>
		/// Returned arrays follow the order background, frame, icon.
		/// </summary>
		public String[] GetValues() {
			return new String[3]{backgroundsListSlider.GetSelectedValue(), framesListSlider.GetSelectedValue(), iconsListSlider.GetSelectedValue()};
		}

		/// <summary>
		/// These are raw entry indexes, which still include the palette repetition.
		/// </summary>
		public int[] GetIndexValues() {
			return new int[3] {backgroundsListSlider.GetSelectedIndex(), framesListSlider.GetSelectedIndex(), iconsListSlider.GetSelectedIndex()};
		}

		public int[] GetColorIndexValues() {
			return new int[3] {indexColor[0], indexColor[1], indexColor[2]};
		}

		/// <summary>
		/// Gets each sprite index by integer division of the entry index by the layer's palette
		/// length and pairs it with the tracked color index. Example: entry 9 with a 4-color
		/// palette gives sprite 2. Needs faction from SetDataBlazon. This popup is passed as
		/// purchase listener, so the result comes back through OnPurchaseResult.
		/// </summary>
		public void OnTouchConfirm(Transform transform) {
			int blazonId = Blazon.GetBlazonId_DEV(backgroundsListSlider.GetSelectedIndex() / palettes[0].Length, // palette count
				                                         framesListSlider.GetSelectedIndex() / palettes[1].Length, // palette count
				                                         iconsListSlider.GetSelectedIndex() / palettes[2].Length, // palette count
				                                         indexColor[0],
				                                         indexColor[1],
				                                         indexColor[2]);

			faction.SetBlazonId(blazonId, this);
		}

		/// <summary>
		/// Restores the faction's blazon before hiding, so the edit is dropped.
		/// </summary>
		public void OnCancelTouch (Popup popup) {
			faction.ResetBlazonId();
			Hide();
		}
		/// <summary>
		/// Paints every button state in the disabled color and turns off the collider so touches no
		/// longer reach the button.
		/// </summary>
		public void DisableButtonConfirm() {
			this.confirmButton.defaultColor = this.confirmButton.disabledColor;
			this.confirmButton.hover = this.confirmButton.disabledColor;
			this.confirmButton.pressed = this.confirmButton.disabledColor;
			confirmButton.transform.GetComponent<BoxCollider>().enabled = false;
			confirmButton.SetState(UIButtonColor.State.Disabled, true);
		}

		/// <summary>
		/// Sets white for the normal, hover and pressed states and turns the collider back on so
		/// the button takes touches again.
		/// </summary>
		public void EnableButtonConfirm() {
			this.confirmButton.defaultColor = Color.white;
			this.confirmButton.hover = this.confirmButton.defaultColor;
			this.confirmButton.pressed = this.confirmButton.defaultColor;
			confirmButton.transform.GetComponent<BoxCollider>().enabled = true;
			confirmButton.SetState(UIButtonColor.State.Normal, true);
		}

		/// <summary>
		/// Applies an existing selection. datas holds slider entry indexes and indexColor holds
		/// color indexes, both in background, frame, icon order. faction is kept for confirm,
		/// cancel and pricing, so this must run before any of those.
		/// </summary>
		public void SetDataBlazon(int[] datas, int[] indexColor, IEditableFaction faction) {
			this.indexColor[0] = indexColor[0];
			this.indexColor[1] = indexColor[1];
			this.indexColor[2] = indexColor[2];
			this.backgroundsListSlider.SetSelectIndex(datas[0]);
			this.framesListSlider.SetSelectIndex(datas[1]);
			this.iconsListSlider.SetSelectIndex(datas[2]);
			// The array is kept by reference, so later changes the caller makes to it affect the
			// changed check. The flags are cleared after the selections are applied, so the
			// supplied selection counts as unchanged.
			this.currentIndexes = datas;
			this.needChangeStateButtonConfirm[0] = false;
			this.needChangeStateButtonConfirm[1] = false;
			this.needChangeStateButtonConfirm[2] = false;
			this.faction = faction;
		}

		public void SetPriceEditBlazon(bool mustShowPrice) {
		
			// A negative value marks a cost. The label is raised to make room and the price is
			// shown as its magnitude, e.g. -50 shows 50 next to the price icon. Otherwise the
			// label sits lower and the price and icon are hidden.
			if (faction.BlazonEditionPrice.GetUniqueItemValue() < 0) {
				confirmLabel.transform.localPosition = new Vector3(0, 13, 0);
				priceIcon.gameObject.SetActive(true);
				priceLabel.text = (-faction.BlazonEditionPrice.GetUniqueItemValue()).ToString();
			} else {
				confirmLabel.transform.localPosition = new Vector3(0, 3, 0);
				priceIcon.gameObject.SetActive(false);
				priceLabel.text = string.Empty;
			}
		}

		#endregion

		public override void OnDestroy ()
		{
			base.OnDestroy ();
		}
    }
}
