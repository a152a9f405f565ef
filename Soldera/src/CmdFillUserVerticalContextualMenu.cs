/*
 * Builds the ordered list of contextual-menu buttons for whatever UI item a vertical contextual
 * menu event carries. HandleEvent casts the event data and picks one LoadButtons method by the
 * runtime type of evt.Item. That method appends button kinds to a fresh list, and HandleEvent
 * passes the list and the item back through the event's OnSuccess callback. Each loader decides
 * from the item's own data and from the player's faction, taken from the injected faction manager,
 * so the manager must stay set while events arrive.
 */
using System;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using VerticalContextualMenu;
using System.Collections.Generic;
using SOLDERA.Player;
using SOLDERA.Map;
using Faction;
using SOLDERA.UI;
using Chat;

public class CmdFillUserVerticalContextualMenu : BasicController
{
    #region Members
    /// <summary>
    /// Source of the player's own faction (MyFaction, read again on every event) and of the
    /// DoIBelongToAFaction and DoIOwnFactionVehicle flags that gate JOIN.
    /// </summary>
    private IFactionsManager factionManager;
    #endregion

    #region Constructor
    public CmdFillUserVerticalContextualMenu(IFactionsManager factionManager) : base() {
        this.factionManager = factionManager;
    }
    #endregion

    #region Load Buttons
    private void LoadButtonsLeaderboardItem(VerticalContextualMenuEvent evt, List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        PopupLeaderboardItem leaderboardItemUI = evt.Item as PopupLeaderboardItem;
        Leaderboard.LeaderboardUser userData = (Leaderboard.LeaderboardUser)leaderboardItemUI.GetData();
        IFaction myFactionData = factionManager.MyFaction;

        if (myFactionData != null && !userData.IsMe && userData.IsRecruitable) {
            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.INVITE);
        }

        if (userData.IsInFaction) {
            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE);

            if (myFactionData != null && myFactionData.BelongsToFaction(userData.UserId) && !userData.IsMe) {
                IFactionUserDataProvider dataWithScore = myFactionData.GetMember(userData.UserId);
                buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT);

                if (!userData.IsMe) {
                    if (myFactionData.Me.CanExclude(dataWithScore)) {
                        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.EXCLUDE);
                    }
                    // DOWNGRADE and PROMOTE are exclusive here and in every member list below:
                    // when both are allowed, only DOWNGRADE is offered.
                    if (myFactionData.Me.CanDowngrade(dataWithScore)) {
                        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.DOWNGRADE);
                    } else if (myFactionData.Me.CanUpgrade(dataWithScore)) {
                        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.PROMOTE);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Chat rows outside local mode. VIEW always comes first. The other buttons need an ordinary
    /// message from another author in my faction, and they follow the same CHAT, EXCLUDE,
    /// DOWNGRADE-or-PROMOTE rules as the other member lists.
    /// </summary>
    private void LoadButtonsChatPanelItem(VerticalContextualMenuEvent evt, List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        ChatPanelItemUI chatItemUI = evt.Item as ChatPanelItemUI;
        IChatMessage messageData = (IChatMessage)chatItemUI.GetData();
        IFaction myFactionData = factionManager.MyFaction;

        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW);

        // The <= test relies on the numeric order of ChatMessageType, so adding a value before
        // CHAT_EMOJIS changes which messages qualify.
        if (!messageData.AuthorIsMe && messageData.Type <= Chat.ChatMessageType.CHAT_EMOJIS && myFactionData.BelongsToFaction(messageData.AuthorUserId)) {
            IFactionUserDataProvider member = myFactionData.GetMember(messageData.AuthorUserId);

            buttonsList.Add( VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT );

            if (!member.IsMe) {
                if (myFactionData.Me.CanExclude(member)) {
                    buttonsList.Add( VerticalContextualMenuEvent.eButtonTypeVerticalMenu.EXCLUDE );
                }
                if (myFactionData.Me.CanDowngrade(member)) {
                    buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.DOWNGRADE);
                } else if (myFactionData.Me.CanUpgrade(member)) {
                    buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.PROMOTE);
                }
            }
        }
    }

    private void LoadButtonsLocalChatPanelItem(VerticalContextualMenuEvent evt,
        List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        ChatPanelItemUI chatItemUI = evt.Item as ChatPanelItemUI;
        IChatMessage messageData = (IChatMessage)chatItemUI.GetData();
        IFaction myFactionData = factionManager.MyFaction;

        if (!messageData.AuthorIsMe && messageData.Type <= Chat.ChatMessageType.CHAT_EMOJIS) {
            if (messageData.SenderIsInvitableInAFaction && myFactionData != null 
                && myFactionData.Me.CanInvite) {
                buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.INVITE);
            } else if (messageData.SenderIsInFaction) {
                buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE);
            }

            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT);


            if (messageData.IsReportable) {
                buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.REPORT);
            }
        }
    }

    /// <summary>
    /// Rows of a faction member list. Only other members of my own faction get buttons: CHAT, then
    /// EXCLUDE if allowed, then DOWNGRADE or PROMOTE.
    /// </summary>
    private void LoadButtonsUserFactionItem(VerticalContextualMenuEvent evt, List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        PopupUserFactionItem factionItemUI = evt.Item as PopupUserFactionItem;
        // A bit weird, but it's the same structure as full data
        IFactionUserDataProvider memberData = (IFactionUserDataProvider)factionItemUI.GetData();
        IFaction myFactionData = factionManager.MyFaction;
        
        if (myFactionData != null && myFactionData.BelongsToFaction(memberData.UserId) && !memberData.IsMe) {
            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT);

            if (myFactionData.Me.CanExclude(memberData)) {
                buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.EXCLUDE);
            }

            if (myFactionData.Me.CanDowngrade(memberData)) {
                buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.DOWNGRADE);
            } else if (myFactionData.Me.CanUpgrade(memberData)) {
                buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.PROMOTE);
            }
        }
    }

    private void LoadButtonsFactionInfoItem(VerticalContextualMenuEvent evt, List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        PopupFactionInfoItem factionItemUI = evt.Item as PopupFactionInfoItem;
        IFactionSearchResult factionData = (IFactionSearchResult)factionItemUI.GetData();
        IFaction myFaction = factionManager.MyFaction;

        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE);

        if (myFaction == null && factionData.RecruitmentType != FactionRecruitmentType.CLOSED) {
            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.JOIN);
        }
    }

    private void LoadButtonsLeaderboardFactionItem(VerticalContextualMenuEvent evt, List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        PopupLeaderboardFactionItem factionItemUI = evt.Item as PopupLeaderboardFactionItem;

        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE);
        if (!factionManager.DoIBelongToAFaction && factionManager.DoIOwnFactionVehicle
            && factionItemUI.RecruitmentType != FactionRecruitmentType.CLOSED) {
            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.JOIN);
        }
    }

    /// <summary>
    /// Same JOIN rule as the leaderboard faction row, with RecruitmentType read from the sector
    /// leaderboard item.
    /// </summary>
    private void LoadButtonsSectorLeaderboardItem(VerticalContextualMenuEvent evt, List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        SectorLeaderboardItemUI leaderboardItemUI = evt.Item as SectorLeaderboardItemUI;

        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE);
        if (!factionManager.DoIBelongToAFaction && factionManager.DoIOwnFactionVehicle
            && leaderboardItemUI.RecruitmentType != FactionRecruitmentType.CLOSED) {
            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.JOIN);
        }
    }

    /// <summary>
    /// Same JOIN rule again, applied to sector faction rows.
    /// </summary>
    private void LoadButtonsSectorFactionItem(VerticalContextualMenuEvent evt, List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        SectorFactionItemUI factionItemUI = evt.Item as SectorFactionItemUI;

        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE);
        if (!factionManager.DoIBelongToAFaction && factionManager.DoIOwnFactionVehicle
            && factionItemUI.RecruitmentType != FactionRecruitmentType.CLOSED) {
            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.JOIN);
        }
    }

    private void LoadButtonsSectorMemberDetailItem(VerticalContextualMenuEvent evt, List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        SectorMemberDetailItemUI factionItemUI = evt.Item as SectorMemberDetailItemUI;
        IUserOnSector userData = factionItemUI.GetData() as IUserOnSector;
        IFaction myFactionData = factionManager.MyFaction;
        
        if (!userData.IsMe && myFactionData != null) {
            IFactionUserDataProvider member = myFactionData.GetMember(userData.UoSId);

            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT);

            if (myFactionData.Me.CanExclude(member)) {
                buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.EXCLUDE);
            }
            if (myFactionData.Me.CanDowngrade(member)) {
                buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.DOWNGRADE);
            }
            else if (myFactionData.Me.CanUpgrade(member)) {
                buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.PROMOTE);
            }
        }
    }

    /// <summary>
    /// Combat history rows always get the same three buttons in this order, whatever the item
    /// holds.
    /// </summary>
    private void LoadButtonsSectorCombatHistoryItem(VerticalContextualMenuEvent evt, List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.FIGHT_DETAILS);
        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE);

        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT);
    }
    
    private void LoadButtonsIZZPlayerItem(VerticalContextualMenuEvent evt, List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList) {
        IZZPlayer userData = evt.Item as IZZPlayer;
        IFaction my_faction = factionManager.MyFaction;

        if (!string.IsNullOrEmpty(userData.FactionTag)) {
            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE);
        } else if (userData.HasFactionVehicule && my_faction != null) {
            buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.INVITE);
        }

        buttonsList.Add(VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT);
    }
    #endregion

    #region IEventListener implementation
    /// <summary>
    /// A new list is built for each event, so a loader never sees buttons left over from an earlier
    /// menu.
    /// </summary>
    override public void HandleEvent(string eventType, IEventData data) {
        VerticalContextualMenuEvent evt = (VerticalContextualMenuEvent) data;

        List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList = new List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu>();

        // The type tests run top to bottom and only the first match loads buttons; an item of none
        // of these types leaves the list empty.
        if (evt.Item is PopupLeaderboardItem) {
            this.LoadButtonsLeaderboardItem(evt, buttonsList);
        } else if (evt.Item is PopupLeaderboardFactionItem) {
            this.LoadButtonsLeaderboardFactionItem(evt, buttonsList);
        } else if (evt.Item is ChatPanelItemUI) {
            // Chat rows pick their loader from the chat panel singleton's mode at the moment the
            // menu is filled.
            if (ChatPanelUI.GetInstance().IsLocalMode) {
                this.LoadButtonsLocalChatPanelItem(evt, buttonsList);
            } else {
                this.LoadButtonsChatPanelItem(evt, buttonsList);
            }
        } else if (evt.Item is PopupUserFactionItem) {
            this.LoadButtonsUserFactionItem(evt, buttonsList);
        } else if (evt.Item is PopupFactionInfoItem) {
            this.LoadButtonsFactionInfoItem(evt, buttonsList);
        } else if (evt.Item is SectorMemberDetailItemUI) {
            this.LoadButtonsSectorMemberDetailItem(evt, buttonsList);
        } else if (evt.Item is SectorCombatHistoryItemUI) {
            this.LoadButtonsSectorCombatHistoryItem(evt, buttonsList);
        } else if (evt.Item is SectorLeaderboardItemUI) {
            this.LoadButtonsSectorLeaderboardItem(evt, buttonsList);
        } else if (evt.Item is SectorFactionItemUI) {
            this.LoadButtonsSectorFactionItem(evt, buttonsList);
        } else if (evt.Item is IZZPlayer) {
            this.LoadButtonsIZZPlayerItem(evt, buttonsList);
        }

        // The list is handed on even when it is empty; with no callback set, the built list is
        // simply discarded.
        if (evt.OnSuccess != null) {
            evt.OnSuccess(buttonsList, evt.Item);
        }
    }
    #endregion

    #region Dispose
    /// <summary>
    /// Clears the manager reference before the base cleanup, so this instance must not handle
    /// events afterwards.
    /// </summary>
    override public void Dispose() {
        this.factionManager = null;

        base.Dispose();
    }
    #endregion
}
