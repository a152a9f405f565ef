/*
 * Shows a chat item with the author's name and, for messages from other users, the distance to the
 * sender. SetData casts to the concrete ChatMessage type, not the interface, so data of any other
 * IChatMessage type throws. It gets the distance by dispatching a reused
 * GeoCoordinatesToDistanceEvent with one coordinate pair and reading back the first string.
 */
using UnityEngine;

using Chat;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;
using Leaderboard.Grade;

namespace SOLDERA.Map
{
    // Local user chat message panel item
    public class ChatPanelItemUserLocalNoFactionVehicleUI : ChatPanelItemUI
    {
        public new const int HEIGHT = 109;
        public new const int MESSAGE_BOX_HEIGHT = 20;

        // Instance handling
        private Plugin _plugin {
            get { return (null != this.__plugin) ? this.__plugin : this.__plugin = Plugin.Instance; }
        }

        private Transform root;
        private Transform nameTransform;
        private UILabel nameLabel;
        private Transform distanceTransform;
        private UILabel distanceLabel;

        private Plugin __plugin;

        /// <summary>
        /// Created once per item and refilled on each SetData.
        /// </summary>
        private GeoCoordinatesToDistanceEvent distanceToStringEvent = new GeoCoordinatesToDistanceEvent(false);

        public override void Awake() {
            base.Awake();

            this.root = this.gameObject.transform;
            this.nameTransform = this.root.FindChild("Name");
            this.nameLabel = this.nameTransform.GetComponent<UILabel>();
            this.distanceTransform = this.root.FindChild("Distance");
            this.distanceLabel = this.distanceTransform.GetComponent<UILabel>();
        }

        public override void SetData( object data ) {
            base.SetData(data);

            ChatMessage chatMessageData = (ChatMessage)data;

            this.nameLabel.text = chatMessageData.AuthorUserName;
            // Cleared first, so own messages or an empty result leave the label blank and no
            // previous message's distance remains.
            this.distanceLabel.text = string.Empty;

            // The local user's own messages show no distance.
            if (false == chatMessageData.AuthorIsMe) {
                GeoCoordinatesEventBase.LatLng latLng = new GeoCoordinatesEventBase.LatLng(chatMessageData.SenderGeolocCoord.Latitude, chatMessageData.SenderGeolocCoord.Longitude);

                this.distanceToStringEvent.LatLngs = new GeoCoordinatesEventBase.LatLng[1] { latLng };
                this.distanceToStringEvent.ConvertToStrings = true;
                // Strings is read right after the dispatch, so a listener must fill it during this
                // call.
                Plugin.Instance.FrontDispatcher.DispatchEvent("EVT_CTR_GEOCOORDINATES_TO_DISTANCE_PROCESS_DATA", this.distanceToStringEvent);

                // An empty or null result keeps the label blank.
                if (false == string.IsNullOrEmpty(this.distanceToStringEvent.Strings[0])) {
                    this.distanceLabel.text = this.distanceToStringEvent.Strings[0];
                }
            }
        }

        public override void OnDestroy() {
            base.OnDestroy();
        }
    }
}
