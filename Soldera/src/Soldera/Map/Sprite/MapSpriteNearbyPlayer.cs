/*
 * Draws a nearby player from another faction at their geolocation, with three child sprites
 * (background, middle, foreground) forming their blazon. Blazon visibility follows the
 * faction-players layer. It shows unless the layer is simplified; in simplified mode it shows only
 * while the sprite is selected. Touching builds a bubble menu with VIEW PAGE, INVITE and CHAT
 * buttons. Invite dispatches a faction event with this sprite as handler, whose callbacks do
 * nothing. Chat polls an on-screen keyboard from postProcessAnimation and posts through the local
 * chat provider.
 */
using System;
using System.Collections.Generic;
using SOLDERA.Player;
using Soldera.Map.Blazon;
using UnityEngine;
using SOLDERA.Map.Utils;
using SOLDERA.UI;
using SOLDERA.Map.Sprite;
using SOLDERA.Map;

using Faction;
using VerticalContextualMenu;
using SOLDERA.Sound;
using Chat;
using Com.NordeVo.Localization;
using Com.NordeVo.Utility;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;

namespace SOLDERA.Map.Sprite
{
	public class MapSpriteNearbyPlayer : MapSpriteFactionBase, IFactionActionHandler
	{

		#region construction/destruction

		const string prefix = "NearbyPlayer_";
		const string nearbyPlayerTexture = "icon_otherplayer_otherfaction";

		MapSprite bg;
		MapSprite mid;
		MapSprite fg;

        VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenuEvent();
        FactionEvent evtFaction = new FactionEvent();
		string chatKeyboardText = null;
	    TouchScreenKeyboard chatKeyboard = null;
	    IZZPlayer chatFactionMember = null;

        ILocalChatProvider _chatProvider;
        IEventDispatcher frontDispatcher;
		ILocalizer _localizer;

		public MapSpriteNearbyPlayer(IZZPlayer factionPlayer) : base(factionPlayer, SpriteLayerTag.NearbyPlayers, prefix + factionPlayer.UserNameZZPlayer, nearbyPlayerTexture, 0.15f, 0.3f)
		{
			#region black zonemap background
			// Background and middle are 0.25 of RegularSize and the foreground is 0.125. All three
			// are lifted by RegularSize / 16 along forward.
			bg = new MapSprite(UiWidgetId + "_background", string.Empty, Vector3.forward * RegularSize * 0.0625f, RegularSize * 0.5f * 0.5f, RegularSize * 0.5f * 0.5f);
			bg.layer = layer;
			addChild("bg", bg);
			#endregion

			#region colored zonemap
			mid = new MapSprite(UiWidgetId + "_middle", string.Empty, Vector3.forward * RegularSize * 0.0625f, RegularSize * 0.5f * 0.5f, RegularSize * 0.5f * 0.5f);
			mid.layer = layer;
			addChild("mid", mid);
			#endregion
			
			#region composite
			fg = new MapSprite(UiWidgetId + "_foreground", string.Empty, Vector3.forward * RegularSize * 0.0625f, RegularSize * 0.25f * 0.5f, RegularSize * 0.25f * 0.5f);
			fg.layer = layer;
			addChild("fg", fg);
			#endregion

            frontDispatcher = Plugin.Instance.FrontDispatcher;
			_localizer = Plugin.Instance.GetGameActor<ILocalizer>();
            _chatProvider = Plugin.Instance.GetGameActor<ILocalChatProvider>();

			UpdateData (factionPlayer, false);

			changeManager(map.getLayer<MapLayerFactionPlayers> ());

			registerAsPostProcessed ();

			mapLayerFactionPlayers = (MapLayerFactionPlayers)manager;

            // Runs after mapLayerFactionPlayers is assigned, since it reads the layer's Simplified
            // flag.
            ShowBlazon(!mapLayerFactionPlayers.Simplified);

		} // constructor MapSpriteNearbyPlayer
		#endregion

        TileCoordQr pos;

		/// <summary>
		/// Blazon entries 0, 1 and 2 feed the background, middle and foreground, so the array must
		/// hold at least three. The position is computed as for faction members. A full update also
		/// marks all four child sprites dirty before post-processing.
		/// </summary>
		public override void UpdateData(IZZPlayer factionPlayer, bool fullUpdate)
		{
			#region blazon visual
			Soldera.Map.Blazon.Blazon.BlazonLayerInfo[] blazon;
			blazon = Soldera.Map.Blazon.Blazon.FromBlazonId_DEV (factionPlayer.BlazonId);
			bg.setTexture(blazon[0].spriteName);
			bg.setFxColor(blazon[0].color);
			mid.setTexture(blazon[1].spriteName);
			mid.setFxColor(blazon[1].color);
			fg.setTexture(blazon[2].spriteName);
			fg.setFxColor(blazon[2].color);
			#endregion

			pos = TileCoordQr.CreateDoubleFromLngLat(factionPlayer.GeolocCoordZZPlayer.Longitude, factionPlayer.GeolocCoordZZPlayer.Latitude);
			Vector3 targetPosition = pos.position + Map.Instance.worldOffset + randomOffset;

			finalisePosition(targetPosition);

			if (fullUpdate)
			{
				name = MapSpriteNearbyPlayer.prefix + factionPlayer.UserNameZZPlayer;
				this.glow.isDirty = true;
				this.bg.isDirty = true;
				this.mid.isDirty = true;
				this.fg.isDirty = true;
				postProcessAnimation();
			}
		}

		/// <summary>
		/// Without a faction id, the blazon is always hidden. A hide request while selected is
		/// ignored. Otherwise it scales instantly to one (shown) or zero (hidden).
		/// </summary>
		public void ShowBlazon(bool mode)
		{
			if (string.IsNullOrEmpty(this.PlayerFactionId))
			{
				mode = false;
			}
			else if (IsSelected && !mode)
			{
				return;
			}

			Vector2 scale = Vector2.one;
			if (!mode) 
			{
				scale = Vector2.zero;
			}

			this.bg.scaleTo(scale, 0, 0, AnimatedInterpolationMode.EaseInOut);
			this.mid.scaleTo(scale, 0, 0, AnimatedInterpolationMode.EaseInOut);
			this.fg.scaleTo(scale, 0, 0, AnimatedInterpolationMode.EaseInOut);
		}

		/// <summary>
		/// In simplified mode the blazon follows selection. Deselecting stops there; selecting
		/// attaches the layer's shared nearby-player widget, which may be null, and refreshes the
		/// label.
		/// </summary>
		protected override void select(bool mode)
		{
			if (this.mapLayerFactionPlayers != null && this.mapLayerFactionPlayers.Simplified)
			{
				ShowBlazon(mode);
			}

			if (!mode)
			{
				return;
			}
			
			uiWIdget = mapLayerFactionPlayers.attachNguiToNearbyPlayer(this);
			if(uiWIdget != null)
			{
				uiWIdget.transform.localScale = Vector3.one;
			}
			refreshLabel();
		}

		public override void postProcessAnimation()
		{
			base.postProcessAnimation();
			UpdateChat ();
		}

		public override void destroy()
		{
			base.destroy ();

			frontDispatcher = null;
	        _chatProvider = null;
			_localizer = null;
		}

        /// <summary>
        /// Anchors the bubble to the layer's shared nearby-players widget rather than to a widget
        /// owned by this sprite, shifted 24 right and 30 down.
        /// </summary>
        private void SetOffsetContextualMenu()
        {
            UIContextualBubble bub = UIContextualBubble.CreateContextualBubble();

			Vector3 ptOffset = Vector3.zero;

			ptOffset.x += 24f;
			ptOffset.y -= 30f;

            bub.Show(mapLayerFactionPlayers.sharedNearbyPlayersNgui.transform, ptOffset);
        }

        public void TouchNearByPlayerOnMap(IZZPlayer player)
        {
            evtVertContextualMenu.Item = player;
            evtVertContextualMenu.OnSuccess = ShowVerticalMenu;
            frontDispatcher.DispatchEvent("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", evtVertContextualMenu);
        }

        /// <summary>
        /// Same flow as for faction members, with three tags: 100 view page, 101 invite, 102 chat.
        /// They must match OnTouchContextualBubbleButton.
        /// </summary>
        private void ShowVerticalMenu(List<VerticalContextualMenuEvent.eButtonTypeVerticalMenu> buttonsList, object item)
        {
            UIContextualBubble bubble = UIContextualBubble.CreateContextualBubble ();
			bubble.Hide ();

            if( item is IZZPlayer && buttonsList.Count > 0)
            {
				IZZPlayer factionPlayer = item as IZZPlayer;
                string bubbleButtonText = string.Empty;
                UIContextualBubbleButton.Color bubbleButtonColor = UIContextualBubbleButton.Color.Default;
                bool hadMenuButton = false;

                for(int i = 0; i < buttonsList.Count; ++i)
                {
                    switch (buttonsList[i])
                    {
                        case VerticalContextualMenuEvent.eButtonTypeVerticalMenu.VIEW_PAGE:
                            bubbleButtonText = _localizer.GetLocalizedText("BUTTON_VIEW_PAGE", "VIEW PAGE");;
                            bubbleButtonColor = UIContextualBubbleButton.Color.Blue;
							bubble.AddButton(bubbleButtonText, bubbleButtonColor, 100);
                            hadMenuButton = true;
                            break;
                        case VerticalContextualMenuEvent.eButtonTypeVerticalMenu.INVITE:
                            bubbleButtonText = _localizer.GetLocalizedText("BUTTON_INVITE", "INVITE");
                            bubbleButtonColor = UIContextualBubbleButton.Color.Green;
                            bubble.AddButton(bubbleButtonText, bubbleButtonColor, 101);
                            hadMenuButton = true;
                            break;
                        case VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT:
                            bubbleButtonText = _localizer.GetLocalizedText("BUTTON_CHAT", "ZCHAT");
                            bubbleButtonColor = UIContextualBubbleButton.Color.Violet;
                            bubble.AddButton(bubbleButtonText, bubbleButtonColor, 102);
                            hadMenuButton = true;
                            break;
                        default:
                            break;
                    }
                }
                if (hadMenuButton)
                {
                    bubble.state = UIContextualBubble.eState.PLAYERS_ON_MAP;
                    bubble.SetData(factionPlayer);
                    bubble.OnButton = OnTouchContextualBubbleButton;
                    showBubble = SetOffsetContextualMenu;
                }
            }
        }

        /// <summary>
        /// Null or whitespace-only text is dropped and newlines become spaces. State is cleared
        /// either way, so each keyboard session sends at most one message.
        /// </summary>
        private void UpdateChat()
        {
            if (chatKeyboard != null && chatKeyboard.done)
            {
                chatKeyboardText = chatKeyboard.text;
                if (chatKeyboardText != null && chatKeyboardText.Trim().Length > 0)
                {
                    chatKeyboardText = StringUtility.ReplaceNewlines(chatKeyboardText, " ");
                    _chatProvider.PostChatDirectMessage(chatFactionMember.UserIdZZPlayer, chatKeyboardText);
                }

                chatKeyboard = null;
                chatKeyboardText = null;
                chatFactionMember = null;
            }
        }

        /// <summary>
        /// Tag 101 reuses evtFaction, filling in this handler and the target user id before
        /// dispatching the invite.
        /// </summary>
        private void OnTouchContextualBubbleButton(UIContextualBubble bubble, UIContextualBubbleButton button, int index)
        {
			IZZPlayer factionPlayer;
            factionPlayer = bubble.GetData() as IZZPlayer;

            if (button.GetTag() == 100)
            {
                PopupManager.GetInstance().CreatePopupFactionInfo(factionPlayer.FactionTag);
            }
            else if (button.GetTag() == 101)
            {
                evtFaction.FactionActionHandler = this;
                evtFaction.UserId = factionPlayer.UserIdZZPlayer;
                frontDispatcher.DispatchEvent("EVT_CTR_FACTION_INVITE", evtFaction);
            }
            else if (button.GetTag() == 102)
            {
                chatKeyboardText = null;
                chatFactionMember = factionPlayer;
                chatKeyboard = TouchScreenKeyboard.Open(string.Empty);
            }
            bubble.hadSelectedPlayer = false;
            bubble.Hide();
        }

        #region IFactionActionHandler implementation
		/// <summary>
		/// The three faction action callbacks are empty, so invite start, error and success produce
		/// no visible response here.
		/// </summary>
		public void OnFactionActionServerCallStart (FactionActionType actionType)
		{
		}
        public void OnFactionActionError(FactionActionType actionType, CallError error)
		{
		}
        public void OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType)
		{
		}
		#endregion
	} // MapSpriteNearbyPlayer

} // SOLDERA.Map.Sprite
