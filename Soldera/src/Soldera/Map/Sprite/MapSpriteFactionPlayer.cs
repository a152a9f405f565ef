/*
 * Draws a member of the player's own faction at their geolocation, using an active or inactive
 * texture and a name label. Touching the sprite dispatches an event that fills a contextual menu.
 * ShowVerticalMenu turns the returned list into VIEW PAGE and CHAT bubble buttons, and
 * OnTouchContextualBubbleButton opens the faction popup or an on-screen keyboard. UpdateChat, run
 * from postProcessAnimation, polls that keyboard and posts a direct message when it is done.
 * Services are resolved once in the constructor and set to null in destroy.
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

using Chat;
using Com.NordeVo.Localization;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;
using Com.NordeVo.Utility;

using VerticalContextualMenu;
using SOLDERA.Sound;

namespace SOLDERA.Map.Sprite
{
	internal class MapSpriteFactionPlayer : MapSpriteFactionBase
	{
	    /// <summary>
	    /// A single event object is reused for every touch; its item and callback are overwritten
	    /// each time.
	    /// </summary>
	    VerticalContextualMenuEvent evtVertContextualMenu = new VerticalContextualMenuEvent();

        const string prefix = "FactionPlayer_";

		#region construction/destruction

		const string playerActiveTexture = "icon_otherplayer_myfaction_on";
		const string playerInactiveTexture = "icon_otherplayer_myfaction_off";

		/// <summary>
		/// Chat state: OnTouchContextualBubbleButton sets these fields and UpdateChat clears them
		/// once the keyboard is done.
		/// </summary>
		string chatKeyboardText = null;
	    TouchScreenKeyboard chatKeyboard = null;
	    IZZPlayer chatFactionMember = null;

        IDateProvider dateProvider;
        IEventDispatcher frontDispatcher;
	    ILocalizer _localizer;
        IChatProvider _chatProvider;

		/// <summary>
		/// Services are fetched before UpdateData because UpdateData reads dateProvider. If
		/// dateProvider is null, the texture is left as the inactive one passed to base.
		/// </summary>
		public MapSpriteFactionPlayer(IZZPlayer factionPlayer) : base(factionPlayer, SpriteLayerTag.FactionPlayers, prefix + factionPlayer.UserNameZZPlayer, playerInactiveTexture, 0.15f, 0.3f)
		{
			uiWIdget = instantiateNguiComponent(UiWidgetId, "FactionPlayerLabel", null, Vector3.forward * 0.125f);
			uiWIdget.transform.localScale = Vector3.one;

			SetParameters (Vector2.one);

            dateProvider = Plugin.Instance.GetGameActor<IDateProvider>();
            frontDispatcher = Plugin.Instance.FrontDispatcher;
            _localizer = Plugin.Instance.GetGameActor<ILocalizer>();
            _chatProvider = Plugin.Instance.GetGameActor<IChatProvider>();

			UpdateData (factionPlayer, false);

			changeManager(map.getLayer<MapLayerFactionPlayers> ());

			registerAsPostProcessed ();

			mapLayerFactionPlayers = (MapLayerFactionPlayers)manager;
		}


        TileCoordQr pos;

		/// <summary>
		/// Picks the active texture if the player is active since the provider's current UTC
		/// timestamp. The target is the tile from longitude and latitude plus the world offset plus
		/// randomOffset. A full update also renames the sprite, marks the glow dirty and runs
		/// post-processing immediately.
		/// </summary>
		public override void UpdateData(IZZPlayer factionPlayer, bool fullUpdate)
		{
			refreshLabel ();

            if (dateProvider != null) {
			    setTexture(factionPlayer.IsActiveSince(dateProvider.SafeNowTimestampUTC)?playerActiveTexture:playerInactiveTexture);
            }

			pos = TileCoordQr.CreateDoubleFromLngLat(factionPlayer.GeolocCoordZZPlayer.Longitude, factionPlayer.GeolocCoordZZPlayer.Latitude);
			Vector3 targetPosition = pos.position + Map.Instance.worldOffset + randomOffset;

			finalisePosition(targetPosition);
			if(fullUpdate)
			{
				name = MapSpriteFactionPlayer.prefix + factionPlayer.UserNameZZPlayer;
				this.glow.isDirty = true;
				postProcessAnimation();
			}
		}

		public override void postProcessAnimation()
		{
			base.postProcessAnimation();
			UpdateChat ();
		}

		public override void destroy()
		{
			base.destroy ();

            dateProvider = null;
            frontDispatcher = null;
            _localizer = null;
            _chatProvider = null;
		}

		#endregion

        /// <summary>
        /// Assigned to showBubble. Opens the bubble on the label widget, shifted 24 right and 30
        /// down.
        /// </summary>
        private void SetOffsetContextualMenu()
        {
			Vector3 ptOffset = Vector3.zero;

			ptOffset.x += 24f;
			ptOffset.y -= 30f;

            UIContextualBubble bub = UIContextualBubble.CreateContextualBubble();
			bub.Show (uiWIdget.transform, ptOffset);
        }

        /// <summary>
        /// Passes ShowVerticalMenu as OnSuccess so the handler of the dispatched event can send the
        /// button list back.
        /// </summary>
        public void TouchFactionPlayerOnMap(IZZPlayer player)
        {
            evtVertContextualMenu.Item = player;
            evtVertContextualMenu.OnSuccess = ShowVerticalMenu;
            frontDispatcher.DispatchEvent("EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU", evtVertContextualMenu);
        }

        /// <summary>
        /// Hides any open bubble first. Items that are not players, or empty lists, leave it
        /// hidden, and unknown button types are skipped. The bubble is set up only when at least
        /// one button was added. Tags 100 and 101 must match OnTouchContextualBubbleButton.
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
                            bubbleButtonText = _localizer.GetLocalizedText("BUTTON_VIEW_PAGE", "VIEW PAGE");
                            bubbleButtonColor = UIContextualBubbleButton.Color.Blue;
							bubble.AddButton (bubbleButtonText, bubbleButtonColor, 100);
                            hadMenuButton = true;
                            break;
                        case VerticalContextualMenuEvent.eButtonTypeVerticalMenu.CHAT:
                            bubbleButtonText = _localizer.GetLocalizedText("BUTTON_CHAT", "CHAT");
                            bubbleButtonColor = UIContextualBubbleButton.Color.Violet;
                            bubble.AddButton(bubbleButtonText, bubbleButtonColor, 101);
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
        /// Runs on every post-process pass. Null or whitespace-only text is not sent, and newlines
        /// become spaces. State is cleared either way, so each keyboard session sends at most one
        /// message.
        /// </summary>
        private void UpdateChat()
        {
            if (chatKeyboard != null && chatKeyboard.done)
            {
                chatKeyboardText = chatKeyboard.text;
                if(chatKeyboardText != null && chatKeyboardText.Trim().Length > 0)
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
        /// Tag 100 opens the faction info popup and tag 101 opens the chat keyboard. Any button
        /// then clears the selected-player flag and hides the bubble.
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
                chatKeyboardText = null;
                chatFactionMember = factionPlayer;
                chatKeyboard = TouchScreenKeyboard.Open(string.Empty);
            }
            bubble.hadSelectedPlayer = false;
            bubble.Hide();
        }

	} // MapSpriteFactionPlayer


} // SOLDERA.Map.Sprite
