/*
 * Payload for the request to fill a contextual menu. The sender sets Item, the UI row or player
 * the menu is for, and an OnSuccess callback. The handler replies by invoking OnSuccess with the
 * ordered button kinds and the same item.
 */
using Com.NordeVo.Core.Event;
using System.Collections.Generic;
using Faction;

namespace VerticalContextualMenu
{
    public class VerticalContextualMenuEvent : IEventData
    {
        #region Events constants
        public const string EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU = "EVT_CTR_FILL_USER_VERTICAL_CONTEXTUAL_MENU";
        #endregion

        #region Datas
        public Callback OnSuccess;
        public object Item;
        public IFactionUserDataProvider FactionUser;
        #endregion
        
        #region Enums
        /// <summary>
        /// Every value is explicit, so reordering members keeps their numbers.
        /// </summary>
        public enum eButtonTypeVerticalMenu
        {
            NONE = 0,
            INVITE = 1,
            INVITE_DISABLED = 2,
            CHAT = 3,
            VIEW = 4,
            PROMOTE = 5,
            DOWNGRADE = 6,
            EXCLUDE = 7,
            JOIN = 8,
            VIEW_PAGE = 9,
            FIGHT_DETAILS = 10,
            REPORT = 11
        };
        #endregion

        #region Callback
        public delegate void Callback(List<eButtonTypeVerticalMenu> buttonsList, object item);
        #endregion
    }
}
