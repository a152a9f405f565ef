/*
 * Builds single-icon contextual buttons from the ContextualButton prefab and styles them by type.
 * The types are info, upgrade and cancel, plus four sector actions that open the sectors panel,
 * its history or leaderboard view, or the sector chat. The three game services are fetched lazily
 * from the plugin and cached. For MANAGE_SECTOR the badge counts the fights waiting to be
 * collected on the selected sector. OnChangeNotifState recomputes that count on each Show, on a
 * sector-provider refresh event subscribed in Init, and on the sector event that ContextualMenu
 * wires up; OnDestroy removes the provider subscription.
 */
using UnityEngine;
using SOLDERA.Map;
using SOLDERA.Map.UI;
using Faction;
using SOLDERA.UI;


public class ButtonOnePicto : BaseButton {
	
    /// <summary>
    /// Lazy cache: the lookup is repeated on each access until it returns a non-null provider,
    /// which is then kept.
    /// </summary>
    private ISectorProvider __sectorProvider;
    private ISectorProvider _sectorProvider
    {
        get
        {
            if (__sectorProvider != null)
                return __sectorProvider;

            return __sectorProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<ISectorProvider>();
        }
    }

    /// <summary>
    /// Cached the same way as the sector provider. This backing field is public, so outside code
    /// can also preset it.
    /// </summary>
    public IFactionsProvider __factionsProvider;
    private IFactionsProvider _factionsProvider
    {
        get
        {
            if (__factionsProvider != null)
                return __factionsProvider;

            return __factionsProvider = Com.NordeVo.Core.Plugin.Instance.GetGameActor<IFactionsProvider>();
        }
    }

    private Com.NordeVo.Localization.ILocalizer __localizer;
    private Com.NordeVo.Localization.ILocalizer _localizer
    {
        get
        {
            if (__localizer != null)
                return __localizer;

            return __localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
        }
    }
    	
	//***************************************************************************************//
	// Methods
	//***************************************************************************************//
	public override void Init(ContextualMenu.eButtonType type) {
		base.Init(type);
		
		switch(type) {
			case ContextualMenu.eButtonType.INFO:
                BackgroundButton				= "button_blue";
                LabelButton = _localizer.GetLocalizedText("BUTTON_INFO", "INFO");

				SetPictoButton("icon_info", 27, 54, 0, 15, firstPicto);
			break;
			case ContextualMenu.eButtonType.UPGRADE:
                BackgroundButton				= "button_green";
                LabelButton = _localizer.GetLocalizedText("BUTTON_UPGRADE", "UPGRADE");

				SetPictoButton("icon_upgrade", 52, 52, 0, 14, firstPicto);
			break;
			case ContextualMenu.eButtonType.CANCEL:
                BackgroundButton				= "button_red";
                LabelButton = _localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");

				SetPictoButton("icon_cross", 52, 52, -2, 13, firstPicto);
			break;
			
			case ContextualMenu.eButtonType.MANAGE_SECTOR:
                BackgroundButton				= "button_green";
                LabelButton = _localizer.GetLocalizedText("BUTTON_SECTOR_MANAGE", "ATTACK");

				SetPictoButton("icon_attack_double", 52, 52, 0, 15, firstPicto);	
								
				// The red badge sprite is set first, then "!" makes it visible. For MANAGE_SECTOR,
				// the next Show replaces the "!" with the fight count or "0".
				SetPictoButton("notification_red", 40, 40, 55, 55, notifPicto);
				
				// Added before the factory adds OnClick, so the panel opens before the click event
				// is dispatched.
				UIbutton.onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickManageSector)));
				SetNotifLabel("!", -1, -1);

                // Refreshes the badge whenever the faction's sectors are refreshed; OnDestroy
                // removes this listener again.
                _sectorProvider.AddEventListener("EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION", OnChangeNotifState);
			break;
			
			case ContextualMenu.eButtonType.HISTORIQUE_SECTOR:
                BackgroundButton				= "button_blue";
                LabelButton = "HISTORY";

				SetPictoButton("icon_history", 52, 52, 0, 15, firstPicto);	
								
				SetPictoButton("notification_red", 40, 40, 55, 55, notifPicto);
				
				UIbutton.onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickHistorySector)));
				// HISTORY keeps its "!" badge, because OnChangeNotifState only updates
				// MANAGE_SECTOR.
				SetNotifLabel("!", -1, -1);
			break;
			
			case ContextualMenu.eButtonType.LEADERBOARD_SECTOR:
                BackgroundButton				= "button_blue";
                LabelButton = _localizer.GetLocalizedText("POPUP_LEADERBOARD_TITLE", "LEADERBOARD");

				SetPictoButton("icon_ranking", 52, 52, 0, 15, firstPicto);	
				
				UIbutton.onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickLeaderboardSector)));
			break;
			
			case ContextualMenu.eButtonType.CHAT_SECTOR:
                BackgroundButton				= "button_violet";
                LabelButton = _localizer.GetLocalizedText("BUTTON_CHAT", "CHAT");

				SetPictoButton("icon_notifications", 52, 52, -2, 13, firstPicto);	
				
				UIbutton.onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickChatSector)));
			break;
			
			default:
			break;
		}
		
	}
	
	protected override ContextualMenuButton LoadPrefab() {
		// Loaded from Resources. transformButton is set here because BaseButton.Init reads it
		// right after this returns.
		GameObject button				= GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/ContextualMenu/ContextualButton")) as GameObject;
		ContextualMenuButton btn		= button.GetComponent<ContextualMenuButton>();
		
		transformButton					= button.transform ;
		
		return btn;
	}
	
	public override void Show(float tweenPositionDuration) {
        // The badge is recomputed after the show tween starts, using the sector that
        // ContextualMenu.Show assigned just before.
        base.Show(tweenPositionDuration);

        // OnChange !
        OnChangeNotifState();
	}

    public override void OnChangeNotifState()
    {
        // Only MANAGE_SECTOR has a live count. For example, a sector with HasFightToCollect and
        // NumberFightToCollect 2 gets the label "2", which shows the badge. No fights, or no
        // sector, sets "0", which hides it.
        if (type == ContextualMenu.eButtonType.MANAGE_SECTOR)
        {
            if (selectedSector != null)
            {
                if (selectedSector.HasFightToCollect)
                {
                    SetNotifLabel(selectedSector.NumberFightToCollect.ToString(), -1, -1);
                    
					SetPictoButton("notification_red", 40, 40, 55, 55, notifPicto);
                }
                else
                {
                    SetNotifLabel("0", -1, -1);
                }
            }
            else
            {
                SetNotifLabel("0", -1, -1);
            }
        }
    }
	
	// Private
	private void	OnClickManageSector() {
		// Each sector action first closes any open side panels and then works on selectedSector.
		// Only this action sets sectorWasOpened.
		MapLeftMenuUI.CloseAllSidePanels();
		
		SectorsPanelUI panel				= SectorsPanelUI.Create();
		panel.OpenInformations				= true;
		panel.OnSelectSector(selectedSector);
		SceneManager.GetInstance().sectorWasOpened = true;
	}
	
	private void	OnClickHistorySector() {
		MapLeftMenuUI.CloseAllSidePanels();
		
		SectorsPanelUI panel				= SectorsPanelUI.Create();
		panel.OpenInformations				= true;
		panel.OnSelectSector(selectedSector);
		panel.OnOpenHistory();
	}
	
	private void	OnClickLeaderboardSector() {
		MapLeftMenuUI.CloseAllSidePanels();
		// With a faction, the leaderboard opens inside the sectors panel; without one, a
		// standalone popup is shown instead.
		if(_factionsProvider.MyFaction != null) {
			SectorsPanelUI panel				= SectorsPanelUI.Create();
			panel.OpenInformations				= true;
			panel.OnSelectSector(selectedSector);
			panel.OnOpenLeaderboard();
		} else {
			PopupManager.GetInstance().CreatePopupSectorLeaderboard(selectedSector);
		}
	}
	
	private void	OnClickChatSector() {
		MapLeftMenuUI.CloseAllSidePanels();
		
		ChatPanelUI panel				= ChatPanelUI.Create();
		panel.InitMessageSector(selectedSector);
	}
	
	public void OnDestroy() {
		// Checks the type field set by the factory, matching the subscription that Init made for
		// MANAGE_SECTOR.
		if(type == ContextualMenu.eButtonType.MANAGE_SECTOR && _sectorProvider != null) {
            _sectorProvider.RemoveEventListener("EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION", OnChangeNotifState);
		}
	}
}
