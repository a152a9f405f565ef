/*
 * Holds a menu's contextual buttons keyed by eButtonType and animates them in and out as a group.
 * Update drives the root widget's alpha from a FloatInterpolator and keeps retrying Show or Hide
 * until the alpha matches the needDisplay request. Show applies any list given to SetButtons,
 * aligns the active buttons, gives each one the selected sector and staggers their appearance;
 * Hide reverses this. Click and destroy events from the buttons are relayed through listeners
 * added in AddButton. The most recently awakened instance is exposed through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Com.NordeVo.Core.Event;
using ContextualMenuNM;
using ContextualMenuButtonNM;


public class ContextualMenu : MonoBehaviourDispatcher, IDisposable, IEventDispatcher, IContextualMenu {

	public enum eButtonType {
		NONE,
		INFO,
		UPGRADE,
		CANCEL,
		RECRUIT,
		ACCELERATE,
		MOVE,
		MANAGE_SECTOR,
		RECRUIT_SECTOR,
		HISTORIQUE_SECTOR,
		LEADERBOARD_SECTOR,
		CHAT_SECTOR
	}
	
	// Events
	public const string EVT_WILL_APPEAR 		= "EVT_WILL_APPEAR";
	public const string EVT_DID_APPEAR 			= "EVT_DID_APPEAR";
	public const string EVT_WILL_DISAPPEAR 		= "EVT_WILL_DISAPPEAR";
	public const string EVT_DID_DISAPPEAR 		= "EVT_DID_DISAPPEAR";
	
	
	// Serialisation
	public AnimationCurve animCurve;
	
	// INSPECTORS
	public UIAlignContent.Alignment align		= UIAlignContent.Alignment.HorizontallyCenter;
	/// <summary>
	/// Passed to UIAlignContent in Awake only; later changes to this field are not pushed to it.
	/// </summary>
	public float offset							= 10.0f;
	/// <summary>
	/// Duration given to the alpha interpolator for both fading in and fading out.
	/// </summary>
	public float speedAnim						= 0.25f;
	
	// Private variable
	private bool isOpening						= true;
	private Transform root;
	private UIWidget rootWidget;
	private UIAlignContent alignContent;
	
	// Event callback
	public delegate void MenuContextualCallback	(ContextualMenu menu);
	public MenuContextualCallback OnWillAppear;
	public MenuContextualCallback OnDidAppear;
	public MenuContextualCallback OnWillDisappear;
	public MenuContextualCallback OnDidDisappear;
	
	// Animation handle
	private bool isAnimating;
	/// <summary>
	/// Requested visibility. Update compares it with the current alpha and calls Show or Hide to
	/// reach it.
	/// </summary>
	private bool needDisplay;
	private SOLDERA.Map.Sprite.FloatInterpolator alphaInterpolator;
	
	private Dictionary<eButtonType, BaseButton> buttonDictionnary;
	private List<eButtonType> indexList;
	private SOLDERA.Map.ISector selectedSector;
	
	private static ContextualMenu instance			= null;
	
	//Getter
	public SOLDERA.Map.ISector SelectedSector {
		get { return selectedSector; }
		set { selectedSector = value; }
	}
	
	public static ContextualMenu Instance {
		get {
			return instance;
		}
	}
	
	//***************************************************************************************//
	// Methods
	//***************************************************************************************//
	#region MonoBehaviourDispatcher
	public override void Awake() {
		base.Awake();
		// The last Awake wins: a second menu replaces the static instance.
		instance				= this;
		
		root					= gameObject.transform;
		rootWidget				= root.GetComponent<UIWidget>();
		alignContent			= gameObject.AddComponent<UIAlignContent>();
		alignContent.centerVertically			= false;
		alignContent.align		= align;
		alignContent.offset		= offset;
		
		buttonDictionnary		= new Dictionary<eButtonType, BaseButton>();
		alphaInterpolator		= new SOLDERA.Map.Sprite.FloatInterpolator(rootWidget.alpha);
		
		// Reset(false) hides without touching the buttons, since the dictionary is still empty
		// here.
		Reset(false);
	}
	
	public void Reset() {
		Reset(true);
	}
	
	private void Reset(bool shouldResetChildren) {
		if(shouldResetChildren && root != null) {
			foreach(KeyValuePair<eButtonType, BaseButton> entry in buttonDictionnary) {
				BaseButton childContextual = entry.Value as BaseButton;
                // Sector listeners are removed before the reset, so a hidden button stops reacting
                // to fight collection.
                if (childContextual.SelectedSector != null)
                {
                    childContextual.SelectedSector.RemoveEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", childContextual.OnChangeNotifState);
                }

                childContextual.Reset();
			}
		}
		
		isAnimating 			= false;
		// Alpha is zeroed at once. Hide(true) then targets 0 without raising OnWillDisappear or
		// setting isAnimating.
		rootWidget.alpha		= 0;
		Hide(true);
	}
	
	private void Start () {}
	
	private void Update () {
		// Example: a Show called mid-animation returns early with needDisplay already true. Once
		// the interpolator stops, alpha is not 1, so Update calls Show again.
		if ( alphaInterpolator.isAnimated ) {
			rootWidget.alpha	= alphaInterpolator.value;
		}
		else if( needDisplay && rootWidget.alpha != 1.0f ) {
			Show();
		}
		else if( !needDisplay && rootWidget.alpha != 0.0f ) {
			Hide(true);
		}
	}
	#endregion
	
	//==============================//
	// Access helper
	//==============================//
	private List<BaseButton> GetActiveChildren() {
		List<BaseButton> children	= new List<BaseButton>();
		foreach(KeyValuePair<eButtonType, BaseButton> entry in buttonDictionnary) {
			if(entry.Value != null && entry.Value.ActiveSelf)
				children.Add(entry.Value);
		}
		
		return children;
	}
	
	//==============================//
	// Animation
	//==============================//
	public bool IsAnimating() {
		return isAnimating || IsChildrenAnimating();
	}
	
	public bool IsChildrenAnimating() {
		List<BaseButton> children = GetActiveChildren();
		
		foreach(BaseButton child in children) {
			if(child.IsAnimating()) {
				return true;
			}
		}
		return false;
	}
	
	public void Show() {
		needDisplay				= true;
		
		// Returns early when the menu is already visible or still animating. needDisplay was set
		// first, so Update retries later.
		if( IsAnimating() || rootWidget.alpha == 1.0f) {
			return;
		}
		
		// Applies any button list stored by SetButtons before the buttons are aligned and shown.
		if( indexList != null && indexList.Count > 0 ) {
			ChangeButton();
		}
		
		if(OnWillAppear != null){
			OnWillAppear(this);
		}
		
		alignContent.Align();
		List<BaseButton> children = GetActiveChildren();
		// Reversed, so the last active button starts first. With three children the values passed
		// are 0.05, 0.10 and 0.15, in reverse of GetActiveChildren order.
		children.Reverse();
		float delay		= 0.0f;
		foreach(BaseButton child in children) {
			child.SelectedSector = selectedSector;
            if (child.SelectedSector != null)
            {
                // Subscriptions made here are undone in Hide and in Reset.
                child.SelectedSector.AddEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", child.OnChangeNotifState);
            }

			child.Show(delay += 0.05f);
		}
		
		alphaInterpolator.setTarget(1.0f, speedAnim, 0.0f, animCurve);
		// Assigning the callback replaces any left by an earlier Hide, so only the latest fade
		// reports completion.
		alphaInterpolator.interpolationEndedCallback			= () => {
			isAnimating				= false;
			
			if(OnDidAppear != null) {
				OnDidAppear(this);
			}
		};
		
		isAnimating				= true;
		isOpening				= true;
	}
	
	public void Hide(bool reset) {

        needDisplay = false;
		// With reset true, OnWillDisappear is skipped and isAnimating is left untouched, but the
		// end callback set below still raises OnDidDisappear.
		if( !reset && OnWillDisappear != null){
			OnWillDisappear(this);
		}
		
		if ( alignContent == null ) {
			Debug.LogError("ContextualMenu.Hide: alignContent is null");
			return;
		}
		alignContent.Align();
		List<BaseButton> children		= GetActiveChildren();
		float delay			= 0.0f;
		foreach(BaseButton child in children) {
			if ( child == null ) {
				Debug.LogError("ContextualMenu.Hide: child is null");
				continue;
			}
			child.Hide(delay += 0.05f, true);
			if(child.SelectedSector != null)
			{
				child.SelectedSector.RemoveEventListener("EVT_DID_COLLECT_FIGHT_ON_SECTOR", child.OnChangeNotifState);
			}
		}
		
		if ( alphaInterpolator == null ) {
			Debug.LogError("ContextualMenu.Hide: alphaInterpolator is null");
			return;
		}
		alphaInterpolator.setTarget(0.0f, speedAnim, 0.0f, animCurve);
		alphaInterpolator.interpolationEndedCallback = () => {
			isAnimating			= false;
			
			if(OnDidDisappear != null) {
				OnDidDisappear(this);
			}
		};
		
		if(!reset) {
			isAnimating				= true;
			isOpening				= false;
		}
	}
	
	//==============================//
	// Events callback
	//==============================//
	private void OnWillAppearItem(IEventDispatcher dispatcher) {
	}
	
	private void OnDidAppearItem(IEventDispatcher dispatcher) {
		OnCallbacks();
	}
	
	private void OnWillDisappearItem(IEventDispatcher dispatcher) {
	}
	
	private void OnDidDisappearItem(IEventDispatcher dispatcher) {
		OnCallbacks();
	}
	
	private void OnCallbacks() {
		// Item events only complete the appear or disappear cycle once the menu and every active
		// button have stopped animating. isOpening decides which callback fires.
		if( isAnimating || IsChildrenAnimating() ) {
			return;
		}
		
		if( isOpening && OnDidAppear != null ) {
			OnDidAppear(this);
		}
		else if( !isOpening && OnDidDisappear != null ) {
			OnDidDisappear(this);
		}
	}
	
	//==============================//
	// methods
	//==============================//
	public override void OnDestroy() {
		// Listeners are dropped from every button before the dictionary is cleared.
		foreach(KeyValuePair<eButtonType, BaseButton> entry in buttonDictionnary) {
			entry.Value.RemoveAllListeners();
		}
		buttonDictionnary.Clear();
		
		base.OnDestroy();
	}
	
	private void ChangeButton() {
		if(indexList != null) {
			foreach(KeyValuePair<eButtonType, BaseButton> entry in buttonDictionnary) {
				// Buttons in the list are activated and all others deactivated. The list is then
				// cleared and dropped so it is applied only once. SetButtons stores the caller's
				// own list, so the caller's list is emptied as well.
				entry.Value.ActiveSelf	= indexList.Contains(entry.Key);
			}
			indexList.Clear();
			indexList				= null;
		}
		alignContent.Align();
	}
	
	//==============================//
	// Accessor
	//==============================//
	public bool AddButton(eButtonType type, IContextualMenuButton newButton) {
		BaseButton bt		= newButton as BaseButton;
		// Returns false for a null or non-BaseButton button, or for a type that is already
		// present.
		if(bt == null || buttonDictionnary.ContainsKey(type))
			return false;
		
		bt.AddEventListener(EVT_WILL_APPEAR, OnWillAppearItem);
		bt.AddEventListener(EVT_DID_APPEAR, OnDidAppearItem);
		bt.AddEventListener(EVT_WILL_DISAPPEAR, OnWillDisappearItem);
		bt.AddEventListener(EVT_DID_DISAPPEAR, OnDidDisappearItem);
		
		// Reparented under the menu root with zero position and unit scale before InitPos runs.
		bt.TransformButton.parent		= root;
		bt.TransformButton.localPosition= Vector3.zero;
		bt.TransformButton.localScale	= Vector3.one;
		bt.InitPos();
		
		
		bt.AddEventListener(BaseButton.EVT_DESTROY_CONTEXTUAL_BUTTON, DestroyButton);
		bt.AddEventListener(BaseButton.EVT_CLICK_CONTEXTUAL_BUTTON, ClickButton);
		
		buttonDictionnary.Add(type, bt);
		
		return true;
	}
	
	private void ClickButton(IEventDispatcher dispatcher) {
		IContextualMenuButton bt					= dispatcher as IContextualMenuButton;
		if(bt != null)  {
			// Re-raised from the menu with the clicked button attached, so the menu's listeners
			// need not subscribe to each button.
			DispatchEvent(BaseButton.EVT_CLICK_CONTEXTUAL_BUTTON, bt);
		}
	}
	
	private void DestroyButton(IEventDispatcher dispatcher) {
		IContextualMenuButton bt					= dispatcher as IContextualMenuButton;
		if(bt != null) {
			// The entry is found by the button's Type, so Type must match the key used in
			// AddButton.
			buttonDictionnary[bt.Type].RemoveAllListeners();
			buttonDictionnary.Remove(bt.Type);
		}
	}
	
	public bool RemoveButton(eButtonType id) {
		if(buttonDictionnary.ContainsKey(id)) {
			// Only hides the button. It stays in the dictionary and a later SetButtons can
			// reactivate it.
			buttonDictionnary[id].ActiveSelf		= false;
			return true;
		}
		return false;
	}
	
	public void SetButtons(List<eButtonType> ids) {
		indexList				= ids;
	}
	
	public IContextualMenuButton GetButton(eButtonType type) {
		if(buttonDictionnary.ContainsKey(type)) {
			return buttonDictionnary[type];
		}
		return null;
	}
	
	public Transform GetButtonTransform(eButtonType type) {
		// Returns null when the type is missing or its button is inactive.
		if( buttonDictionnary.ContainsKey(type) && buttonDictionnary[type].ActiveSelf ) {
			return buttonDictionnary[type].TransformButton;
		}
		return null;
	}
}
