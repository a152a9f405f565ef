/*
 * Wraps one instantiated contextual-menu button prefab. Subclasses supply the prefab through
 * LoadPrefab, Init finds its label, background, first icon and notification badge, and the
 * properties then restyle them. Show, Hide, Reset, InitPos and IsAnimating forward to the
 * ContextualMenuButton component found on that prefab. Clicks reach OnClick, which the factory
 * registers, and are re-raised as EVT_CLICK_CONTEXTUAL_BUTTON for the owning menu. Dispose raises
 * EVT_DESTROY_CONTEXTUAL_BUTTON and destroys the GameObject. ContextualButtonFactory maps each
 * eButtonType to one of three subclasses, runs Init, stores the type and wires the click.
 */
using System;
using UnityEngine;
using ContextualMenuButtonNM;
using ContextualMenuNM;
using Com.NordeVo.Core.Event;


public class BaseButton : EventDispatcher, IDisposable, IContextualMenuButton {
	
	/// <summary>
	/// Raised by Dispose so a listening menu can drop its entry for this button.
	/// </summary>
	public const string EVT_DESTROY_CONTEXTUAL_BUTTON	= "EVT_DESTROY_CONTEXTUAL_BUTTON";
	/// <summary>
	/// Raised by OnClick, and only while the NGUI button reports itself enabled.
	/// </summary>
	public const string EVT_CLICK_CONTEXTUAL_BUTTON		= "EVT_CLICK_CONTEXTUAL_BUTTON";
	
    protected Transform transformButton;
	protected ContextualMenuButton btn;
	protected ContextualMenu.eButtonType type;
	
	protected UILabel labelButton;
	protected UILabel secondLabelButton;
    protected UILabel notifLabel;
	
	protected UISprite spriteBackground;
	protected UISprite firstPicto;
	protected UISprite secondPicto;
    protected UISprite notifPicto;
	
	// contextual selectedSector
	protected SOLDERA.Map.ISector selectedSector;
	
	public UIButton UIbutton;
	/// <summary>
	/// Logical flag kept by EnableState; OnClick tests UIbutton.isEnabled, not this field.
	/// </summary>
	protected bool isEnabled = true;
	
	
	//Getter
	public SOLDERA.Map.ISector SelectedSector {
		get { return selectedSector; }
		set { selectedSector = value; }
	}
	
	//***************************************************************************************//
	// Methods
	//***************************************************************************************//
	public virtual void Init(ContextualMenu.eButtonType type) {
		// LoadPrefab must assign transformButton before the lookups below. The prefab needs
		// children named Label, FirstPicto and PictoNotif, with a LabelNotif child under
		// PictoNotif; otherwise Find returns null and GetComponent throws. The type parameter is
		// not stored here, because the factory sets Type after Init returns.
		btn = LoadPrefab();
		
		labelButton			= transformButton.Find("Label").GetComponent<UILabel>();
		spriteBackground	= transformButton.gameObject.GetComponent<UISprite>();
		UIbutton			= transformButton.gameObject.GetComponent<UIButton>();
		
		firstPicto			= transformButton.Find("FirstPicto").GetComponent<UISprite>();
        Transform pictoNotif = transformButton.Find("PictoNotif");

        notifPicto = pictoNotif.GetComponent<UISprite>();
        // Clears the badge sprite until a subclass picks one.
        notifPicto.spriteName = string.Empty;

        notifLabel = pictoNotif.transform.Find("LabelNotif").GetComponent<UILabel>();
        // Goes through the NotifLabel setter, which hides the badge for "0", so every button
        // starts with no visible notification.
        NotifLabel = "0";
	}
	
	
	//==============================//
	// Positionneur
	//==============================//
	public virtual void InitPos() {
		// Called by ContextualMenu.AddButton after the transform has been parented under the menu
		// root.
		btn.Init();
	}
	
	/// <summary>
	/// The base version returns null. Each subclass overrides it to instantiate its own prefab and
	/// set transformButton.
	/// </summary>
	protected virtual ContextualMenuButton LoadPrefab() {
		return null;
	}
	
	//==============================//
	// Animation
	//==============================//
	public virtual void Reset() {
		btn.Reset();
	}
	
	public virtual void Show(float tweenPositionDuration) {
		btn.Show(tweenPositionDuration);
	}
	
	public virtual void Hide(float tweenPositionDuration, bool reset) {
		btn.Hide(tweenPositionDuration, reset);
	}
	
	//==============================//
	// Callback
	//==============================//
	public virtual void OnClick() {
		if( UIbutton.isEnabled ) {
			DispatchEvent(EVT_CLICK_CONTEXTUAL_BUTTON);
		}
	}
	
	public virtual bool IsAnimating() {
		return btn.IsAnimating();
	}
	
	//***************************************************************************************//
	// Accessor
	//***************************************************************************************//
	//==============================//
	// Accessor processing
	//==============================//
	public virtual void SetPictoButton(string pictoName, int w, int h, int x, int y, UISprite sprite) {
		// Sizes and places an icon at local x and y. The current z is kept, so only the 2D
		// position changes.
		sprite.spriteName		= pictoName;
		sprite.width			= w;
		sprite.height			= h;
		sprite.gameObject.transform.localPosition = new Vector3(x, y, sprite.gameObject.transform.localPosition.z);
	}
	
	/// <summary>
	/// No-op here; only ButtonTwoLabel has a second label to fill.
	/// </summary>
	public virtual void SetSecondLabelButton(string text, int x, int y) {}
	
	public virtual void SetNotifLabel(string text, int x, int y) {
		// Goes through the NotifLabel setter, so badge visibility follows the new text. Only the
		// label moves; the badge sprite stays where it is.
		NotifLabel = text;
		
		Transform t		= notifLabel.gameObject.transform;
		t.localPosition = new Vector3(x, y, t.localPosition.z);
	}

    public virtual void DisplayBulletGain()
    {
        // Shows a badge with "!", a text that the NotifLabel setter always treats as visible.
        SetPictoButton("notification_default", 40, 40, 55, 55, notifPicto);
        NotifLabel = "!";
    }

    /// <summary>
    /// Use for notifs
    /// </summary>
    public virtual void OnChangeNotifState()
    {
    }
	
	//==============================//
	// Accessor
	//==============================//
	public virtual string BackgroundButton {
		get {
			return spriteBackground.spriteName;
		}
		set {
			// The same sprite is given to every UIButton state, so hover, press and disable never
			// swap the background image.
			spriteBackground.spriteName					= value;
			UIbutton.normalSprite						= value;
			UIbutton.hoverSprite						= value;
			UIbutton.pressedSprite						= value;
			UIbutton.disabledSprite						= value;
		}
	}
	
	public virtual string LabelButton {
		get {
			return labelButton.text;
		}
		set {
			labelButton.text		= value;
		}
	}
	
	public virtual string SecondLabelButton {
		get {
			return string.Empty;
		}
		set {}
	}
	
    public virtual string NotifLabel
    {
		get {
			return notifLabel.text;
		}
		set {
			notifLabel.text			= value;
			// Text "!" or a positive integer shows the badge, while "0" or a negative integer
			// hides it; for example "3" shows it and "0" hides it. Any other text must parse as an
			// integer, or int.Parse throws.
			if ( notifLabel.text != null && notifLabel.text != "!" && int.Parse(notifLabel.text) <= 0 ) {
				notifPicto.gameObject.SetActive(false);
			} 
			else if ( !notifPicto.gameObject.activeSelf ) {
				notifPicto.gameObject.SetActive(true);
			}
			
		}
	}
	
	public virtual bool ActiveSelf {
		get {
			return transformButton.gameObject.activeSelf;
		}
		set {
			transformButton.gameObject.SetActive(value);
		}
	}
	
	public virtual bool EnableState {
		get { return isEnabled; }
		set {
			isEnabled		= value;
			// Disabling copies disabledColor into the normal, hover and pressed tints, so the
			// button stays greyed during any interaction. Enabling restores white tints. SetState
			// then applies the matching state.
			if ( !isEnabled ) {
				UIbutton.defaultColor = UIbutton.disabledColor;
				UIbutton.hover = UIbutton.disabledColor;
				UIbutton.pressed = UIbutton.disabledColor;
				UIbutton.SetState(UIButtonColor.State.Disabled, true);
			} else {
				UIbutton.defaultColor = Color.white;
				UIbutton.hover = UIbutton.defaultColor;
				UIbutton.pressed = UIbutton.defaultColor;
				UIbutton.SetState(UIButtonColor.State.Normal, true);
			}
		}
	}
	
	public virtual Transform TransformButton {
		get {
			return transformButton;
		}
		set {
			transformButton	= value;
		}
	}
	
	public virtual ContextualMenu.eButtonType Type {
		get {
			return type;
		}
		set {
			type		= value;
		}
	}
	
	public virtual UISprite FirstPicto {
		get {
			return firstPicto;
		}
		set {
			firstPicto		= value;
		}
	}
	
	public virtual UISprite SecondPicto {
		get {
			return secondPicto;
		}
		set {
			secondPicto		= value;
		}
	}
	
	
	/// <summary>
	/// Order matters: EVT_DESTROY_CONTEXTUAL_BUTTON is dispatched before base.Dispose removes the
	/// listeners registered on this dispatcher, and the GameObject is destroyed last.
	/// </summary>
	public override void Dispose() {
		DispatchEvent(EVT_DESTROY_CONTEXTUAL_BUTTON);
		base.Dispose();
		UIbutton.onClick.Clear();
		GameObject.Destroy(btn.gameObject);
	}
}

public static class ContextualButtonFactory {
	
	/// <summary>
	/// Returns null for NONE and for any type not listed. Init runs before Type is set, so during
	/// Init the type field still holds its default and subclasses must switch on the parameter.
	/// OnClick is added to onClick after Init, so any handler a subclass adds in Init runs before
	/// it.
	/// </summary>
	public static IContextualMenuButton GetButton(ContextualMenu.eButtonType type) {
		BaseButton button = null;
		switch(type) {
			case ContextualMenu.eButtonType.INFO:
			case ContextualMenu.eButtonType.UPGRADE:
			case ContextualMenu.eButtonType.CANCEL:
			case ContextualMenu.eButtonType.MANAGE_SECTOR:
			case ContextualMenu.eButtonType.HISTORIQUE_SECTOR:
			case ContextualMenu.eButtonType.LEADERBOARD_SECTOR:
			case ContextualMenu.eButtonType.CHAT_SECTOR:
				button = new ButtonOnePicto();
				break;
				
			case ContextualMenu.eButtonType.RECRUIT:
			case ContextualMenu.eButtonType.MOVE:
			case ContextualMenu.eButtonType.RECRUIT_SECTOR:
				button = new ButtonTwoPicto();
				break;
				
			case ContextualMenu.eButtonType.ACCELERATE:
				button = new ButtonTwoLabel();
				break;
				
			default:
				break;
		}
		
		if(button != null) {
			button.Init(type);
			button.Type					= type;
			button.UIbutton.onClick.Add(new EventDelegate(new EventDelegate.Callback(button.OnClick)));
		}
		
		return button;
	}
	
}
