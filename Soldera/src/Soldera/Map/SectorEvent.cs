namespace SOLDERA.Map
{
    /// <summary>
    /// Event specific for Sector.<para/>
    /// Événement spécifique à un Sector.
    /// </summary>
    public class SectorEvent : Com.NordeVo.Core.Event.IEventData
    {
        /// <summary>
        /// Listeners tell these identifiers apart only by their string values. Keep them distinct
        /// from MapEvent's, since the two classes use the same prefix style.
        /// </summary>
        public const string EVT_SECTOR_DID_REFRESH_LIGHT_DATA                     = "EVT_SECTOR_DID_REFRESH_LIGHT_DATA";
        public const string EVT_SECTOR_DID_REFRESH_MID_DETAILS                    = "EVT_SECTOR_DID_REFRESH_MID_DETAILS";

        /// <summary>
        /// For selection changes, PreviousSector and PreviousSectorId hold the sector selected
        /// before, and stay null or 0 when nothing was selected.
        /// </summary>
        public const string EVT_SECTOR_SELECTED_STATE_CHANGED                     = "EVT_SECTOR_SELECTED_STATE_CHANGED";
        public const string EVT_SECTOR_FIGHT_HISTORY_SEEN_CHANGED                 = "EVT_SECTOR_FIGHT_HISTORY_SEEN_CHANGED";
        public const string EVT_SECTOR_FIGHT_HISTORY_COLLECTED_CHANGED            = "EVT_SECTOR_FIGHT_HISTORY_COLLECTED_CHANGED";
        public const string EVT_DID_COLLECT_FIGHT_ON_SECTOR                       = "EVT_DID_COLLECT_FIGHT_ON_SECTOR";
        public const string EVT_SECTOR_SELECTED_SECTOR_CHANGED                    = "EVT_SECTOR_SELECTED_SECTOR_CHANGED";

        public const string EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP                 = "EVT_SECTOR_DID_REFRESH_SECTORS_ON_MAP";
        public const string EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION          = "EVT_SECTOR_DID_REFRESH_SECTORS_OF_MY_FACTION";
        /// <summary>
        /// Each request outcome has a success and a failure identifier. A listener waiting for the
        /// outcome must subscribe to both, or an error leaves it waiting.
        /// </summary>
        public const string EVT_SECTOR_DID_REFRESH_FULL_DETAILS                   = "EVT_SECTOR_DID_REFRESH_FULL_DETAILS";           // paramètres sur SectorDetail
        public const string EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED                = "EVT_SECTOR_REFRESH_FULL_DETAILS_FAILED";        // paramètres sur SectorDetail
        public const string EVT_SECTOR_DID_LAUNCH_FIGHT                           = "EVT_SECTOR_DID_LAUNCH_FIGHT";           // paramètres sur SectorDetail
        public const string EVT_SECTOR_LAUNCH_FIGHT_FAILED                        = "EVT_SECTOR_LAUNCH_FIGHT_FAILED";        // paramètres sur SectorDetail
        /// <summary>
        /// These two carry no sector in their names; the Sector fields may be left at their
        /// defaults.
        /// </summary>
        public const string EVT_DID_REFRESH_GLOBAL_FIGHT_HISTORY                  = "EVT_DID_REFRESH_GLOBAL_FIGHT_HISTORY";
        public const string EVT_REFRESH_GLOBAL_FIGHT_HISTORY_FAILED               = "EVT_REFRESH_GLOBAL_FIGHT_HISTORY_FAILED";

        /// <summary>
        /// CTR identifiers travel in the same payload type as the notifications, so the identifier
        /// decides which fields matter.
        /// </summary>
        public const string EVT_SECTOR_CTR_SELECT_SECTOR                          = "EVT_SECTOR_CTR_SELECT_SECTOR";
        public const string EVT_SECTOR_CTR_UNSELECT_SELECTED_SECTOR               = "EVT_SECTOR_CTR_UNSELECT_SELECTED_SECTOR";

        public const string EVT_CTR_SECTORS_SHOW_CONTEXTUAL_MENU_SECTORS          = "EVT_CTR_SECTORS_SHOW_CONTEXTUAL_MENU_SECTORS";

        public const string EVT_SECTOR_CTR_REFRESH_NOW_SECTOR_DETAILS             = "EVT_SECTOR_CTR_REFRESH_NOW_SECTOR_DETAILS";

        public const string EVT_CTR_REQUEST_SECTOR_DATA                           = "EVT_CTR_REQUEST_SECTOR_DATA";

        /// <summary>
        /// The sector.
        /// </summary>
        public ISector Sector;

        /// <summary>
        /// The sector id.
        /// </summary>
        public long SectorId;

        /// <summary>
        /// The zoom level.
        /// </summary>
        public float ZoomLevel;

        /// <summary>
        /// The previous sector.<para/>
        /// On dispose de l'ancien sector, si celui-ci est pertinant (ex : EVT_SECTOR_SELECTED_SECTOR_CHANGED).
        /// </summary>
        public ISector PreviousSector;

        /// <summary>
        /// The previous sector id.<para/>
        /// On dispose de l'id du précédent sector sélectionné, si celui-ci est pertinant (ex : EVT_SECTOR_SELECTED_SECTOR_CHANGED).
        /// </summary>
        public long PreviousSectorId;

        /// <summary>
        /// A tr simple pour tester si on est en train de loader un sector ou non.
        /// </summary>
        public bool IsLoading;

        /// <summary>
        /// A tr for some actions like refresh
        /// </summary>
        public bool Force;

        /// <summary>
        /// The faction tag.
        /// </summary>
        public string FactionTag;
    }
}
