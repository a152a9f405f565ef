/*
 * Extends the name-and-distance item with a faction blazon. Awake creates one BlazonUI prefab
 * instance under the "Faction" child. SetData shows either the blazon, set to the message's
 * FactionBlazonId, or the "Empty" placeholder, depending on SenderIsInFaction. The base SetData
 * still casts to ChatMessage, so the data must be that concrete type.
 */
using UnityEngine;

using Chat;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core;
using Leaderboard.Grade;

namespace SOLDERA.Map
{
    // Local user chat message panel item
    public class ChatPanelItemUserLocalUI : ChatPanelItemUserLocalNoFactionVehicleUI
    {
        public new const int HEIGHT = 109;
        public new const int MESSAGE_BOX_HEIGHT = 20;

        // Instance handling
        private Plugin _plugin {
            get { return (null != this.__plugin) ? this.__plugin : this.__plugin = Plugin.Instance; }
        }

        /// <summary>
        /// Separate from the base classes' private root fields; each holds the same transform.
        /// </summary>
        private Transform root;
        private Transform factionTransform;
        private Transform factionEmptyTransform;
        private UIBlazon factionBlazon;

        private Plugin __plugin;

        public override void Awake() {
            base.Awake();

            this.root = this.gameObject.transform;
            this.factionTransform = this.root.FindChild("Faction");
            this.factionEmptyTransform = this.factionTransform.FindChild("Empty");
            // Builds the blazon only if none is assigned, parenting the new instance to the
            // "Faction" child.
            if (null == this.factionBlazon) {
                GameObject BlazonUIPrefab = Instantiate(Resources.Load("Prefabs/UI/BlazonUI")) as GameObject;
                BlazonUIPrefab.transform.parent = this.factionTransform;
                this.factionBlazon = BlazonUIPrefab.GetComponent<UIBlazon>();
            }
        }

        public override void SetData( object data ) {
            base.SetData(data);

            IChatMessage chatMessageData = (IChatMessage)data;

            // Exactly one of blazon and placeholder stays active, so a recycled item never shows
            // both.
            if (true == chatMessageData.SenderIsInFaction) {
                this.factionBlazon.gameObject.SetActive(true);
                this.factionBlazon.SetData(chatMessageData.FactionBlazonId);

                this.factionEmptyTransform.gameObject.SetActive(false);
            }
            else {
                this.factionBlazon.gameObject.SetActive(false);

                this.factionEmptyTransform.gameObject.SetActive(true);
            }
        }

        public override void OnDestroy() {
            base.OnDestroy();
        }
    }
}
