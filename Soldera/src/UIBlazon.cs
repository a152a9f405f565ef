/*
 * Shows a faction blazon as three stacked sprites sized to fill the parent widget. SetData stores
 * a boxed blazon id and calls Load; with no data, Load uses the player's own faction and, if that
 * is not available yet, blanks the layers and waits for the faction provider's update event to
 * load again. Load turns the id into three layer infos for background, middle and foreground, then
 * OnAdjust resizes the layers. OnEnable also resizes, and OnDestroy drops the event listeners.
 */
using UnityEngine;
using System;

using Soldera.Map.Blazon;
using Com.NordeVo.Core.Event;
using Faction;

public class UIBlazon : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; the faction provider getter depends on it.
	/// </summary>
	private Com.NordeVo.Core.Plugin plugin;
    
    private Transform root = null;
    private UIWidget rootWidget;
    private UISprite backgroundSprite = null;
    private UIWidget backgroundWidget;
    private UISprite middleSprite = null;
    private UIWidget middleWidget;
    private UISprite foregroundSprite = null;
	private UIWidget foregroundWidget;
	
	#region . providers.
    public IFactionsProvider __factionsProvider = null;
	IFactionsProvider _factionsProvider {
		get {
			if(__factionsProvider != null) {
				return __factionsProvider;
			}
			return __factionsProvider = plugin.GetGameActor<IFactionsProvider>();
		}
	}
    #endregion

    private object data;

    #region . initializer .
    public void Awake() {
		plugin = Com.NordeVo.Core.Plugin.Instance;

        root = this.gameObject.transform;
        rootWidget = root.GetComponent<UIWidget>();

        backgroundWidget = root.FindChild("Background").GetComponent<UIWidget>();
        backgroundSprite = root.FindChild("Background").GetComponent<UISprite>();
        // Layers start blank until Load assigns sprites.
        backgroundSprite.spriteName = string.Empty;

        middleWidget = root.FindChild("Middle").GetComponent<UIWidget>();
        middleSprite = root.FindChild("Middle").GetComponent<UISprite>();
        middleSprite.spriteName = string.Empty;

        foregroundWidget = root.FindChild("Foreground").GetComponent<UIWidget>();
		foregroundSprite = root.FindChild("Foreground").GetComponent<UISprite>();
		foregroundSprite.spriteName = string.Empty;
    }
    
    // related with UI_RefreshUITransforms() *important.
    public void OnEnable(){
        this.OnAdjust();
    }
    
    /// <summary>
    /// Skips when Awake has not run or there is no parent; the parent must carry a UIWidget. A
    /// 200x100 parent gives full-size background and middle and a 100x50 foreground, integer
    /// division rounding 101 down to 50.
    /// </summary>
    private void OnAdjust(){
        if(root == null || root.parent == null){
            return;
        }
        
        // fill parent.
        Transform parent = root.parent;
        UIWidget panelWidget = parent.GetComponent<UIWidget>();
        
        this.rootWidget.width = panelWidget.width;
        this.rootWidget.height = panelWidget.height;
        // The transform is reset so the blazon sits at the parent's local origin, unrotated and
        // unscaled.
        root.localEulerAngles = Vector3.zero;
        root.localPosition = Vector3.zero;
        root.localScale = Vector3.one;
        
        // background.
        backgroundWidget.width = this.rootWidget.width;
        backgroundWidget.height = this.rootWidget.height;
        backgroundWidget.transform.localPosition = Vector3.zero;
        
        // middle.
        middleWidget.width = this.rootWidget.width;
        middleWidget.height = this.rootWidget.height;
        middleWidget.transform.localPosition = Vector3.zero;
        
        // foreground.
        foregroundWidget.width = this.rootWidget.width/2;
        foregroundWidget.height = this.rootWidget.height/2;
        foregroundWidget.transform.localPosition = Vector3.zero;
    }

    public object GetData() {
        return data;
    }
    
    /// <summary>
    /// Data must be null or a boxed int; any other type makes the unboxing cast in Load throw.
    /// </summary>
    public void SetData(object data){
        this.data = data;
        Load();
    }

	public void Load() {
        int blazonId = Int32.MinValue;
        
        // if data is invalid. get my data.
        if(GetData() == null) {
            IFaction myFaction = _factionsProvider.MyFaction;
			
            if(myFaction == null) {
				backgroundSprite.spriteName = string.Empty;
				middleSprite.spriteName = string.Empty;
				foregroundSprite.spriteName = string.Empty;
				
				// factionProvider need to load.
				_factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
				_factionsProvider.AddEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
				
				_factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
				_factionsProvider.AddEventListener("EVT_FACTION_ON_ERROR", OnFactionError);

                return;
            }
            blazonId = myFaction.BlazonId;
        }
        // if data is valid.
        else {
            blazonId = (int)GetData();
        }
        
        // The layer array is read at indices 0, 1 and 2 for background, middle and foreground.
        Blazon.BlazonLayerInfo[] blazons = Blazon.FromBlazonId_DEV(blazonId);
        
        if(blazons == null) {
			backgroundSprite.spriteName = string.Empty;
			middleSprite.spriteName = string.Empty;
			foregroundSprite.spriteName = string.Empty;

        } else {
            backgroundSprite.spriteName = blazons[0].spriteName;
            middleSprite.spriteName = blazons[1].spriteName;
            foregroundSprite.spriteName = blazons[2].spriteName;

			backgroundSprite.color = blazons[0].color;
			middleSprite.color = blazons[1].color;
			foregroundSprite.color = blazons[2].color;
        }
        
        // Resizes after both the filled and the blank outcome; the waiting path returns before
        // reaching this.
        this.OnAdjust();
    }
	
	// faction update event.
	public void OnFactionUpdate(IEventDispatcher target) {
		if(_factionsProvider != null) {
			// remove event.
			_factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
			_factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
		}
		
		this.Load();
	}
	
	// faction error event.
	public void OnFactionError(IEventDispatcher target) {
		
	}

    // destroy..
    public void OnDestroy() {
		// Drops any pending listeners so the provider keeps no handler of a destroyed object.
		if(_factionsProvider != null) {
			_factionsProvider.RemoveEventListener("EVT_FACTION_ON_UPDATE", OnFactionUpdate);
			_factionsProvider.RemoveEventListener("EVT_FACTION_ON_ERROR", OnFactionError);
		}
    }
    #endregion
}
