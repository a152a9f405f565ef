/*
 * Marks one faction player on the map as a quad with a child glow sprite, whose scale shows
 * selection, and an optional NGUI label. finalisePosition records a new ground position. If it
 * moved more than the motion threshold, the sprite fades out and back in, with the widget hidden
 * until the fade ends. postProcessAnimation places and scales the sprite from that ground position
 * on every pass, sizes unselected markers by the layer's current scale, and fires a pending bubble
 * callback a few passes after selection. Subclasses supply UpdateData and may override select.
 */
using SOLDERA.Player;
using UnityEngine;

namespace SOLDERA.Map.Sprite
{
    public abstract class MapSpriteFactionBase : MapSprite
    {
        public string UiWidgetId { get; private set; }
        public string PlayerId { get; private set; }
        public string PlayerName { get; protected set; }
        public string PlayerFactionId { get; private set; }
        public bool HasMoved { get; private set; }
        public bool IsSelected { get; private set; }

        protected const float RegularSize = 0.15f;
		protected const float range = 1.0f;

		protected const string playerSelectedTexture = "icon_player_selection";

        protected UIWidget uiWIdget;

        private UILabel playerNameLabel;
        private Vector3 savedPosition;
        protected Vector3 groundPosition;

        protected int latencyCount;
        protected System.Action showBubble;

        protected MapSprite glow { get; private set; }

        private const float offsetLimit = 0.0f;
		protected Vector3 randomOffset { get; private set; }

        protected MapLayerFactionPlayers mapLayerFactionPlayers;

		private  const float motionThreshold = 0.01f;
		
		private static Color hiddenColor = new Color(1,1,1,0);

        private Vector3 dimensions = Vector3.up;
        private Vector3 pos = Vector3.zero;

        public abstract void UpdateData(IZZPlayer factionPlayer, bool fullUpdate);

        protected MapSpriteFactionBase(IZZPlayer factionPlayer, SpriteLayerTag layer, string spriteName, string textureName, float width, float height) : base(spriteName, textureName, Vector3.zero, width, height)
        {
            // The glow sits just behind the marker along z, at -0.1 × 0.15 = -0.015, and starts at
            // zero scale through Select(false).
            this.glow = new MapSprite(this.UiWidgetId + "_glow", MapSpriteFactionBase.playerSelectedTexture, Vector3.forward * -0.1f * MapSpriteFactionBase.RegularSize, 0.3f, 0.3f);
            this.glow.layer = layer;
            this.addChild("glow", this.glow);
            this.Select(false);
            this.PlayerId = factionPlayer.UserIdZZPlayer;
            this.PlayerName = factionPlayer.UserNameZZPlayer;
            this.PlayerFactionId = factionPlayer.FactionTag;
            this.layer = layer;
            this.UiWidgetId = "playerLabel_" + factionPlayer.UserNameZZPlayer;
            this.setFxColor(Color.white);
            this.glow.setFxColor(Color.white);
            this.randomOffset = new Vector3(UnityEngine.Random.Range(-MapSpriteFactionBase.offsetLimit, MapSpriteFactionBase.offsetLimit), 0.0f, UnityEngine.Random.Range(-MapSpriteFactionBase.offsetLimit, MapSpriteFactionBase.offsetLimit));
        }

        protected void refreshLabel()
        {
            if (playerNameLabel == null && uiWIdget != null)
            {
                // Finds the child named "Label" once and caches it; stays null while no widget is
                // set.
                playerNameLabel = uiWIdget.transform.Find("Label").GetComponent<UILabel>();
            }

            if (playerNameLabel != null)
            {
                playerNameLabel.text = PlayerName;
            }
        }

        protected virtual void select(bool mode)
        {
        }

        public void Select(bool mode)
        {
            this.IsSelected = mode;
            // Selection is shown only by scaling the glow to one or zero, with no duration.
            this.glow.scaleTo(mode ? Vector2.one : Vector2.zero, 0.0f, 0.00f, AnimatedInterpolationMode.EaseInOut);
            this.select(mode);
        }

        protected void finalisePosition(Vector3 newPosition)
        {
            groundPosition = newPosition;
			// Example: a move of 0.005 is under the 0.01 threshold, so HasMoved is false and no
			// fade runs.
			HasMoved = Vector3.Distance(groundPosition, savedPosition) > motionThreshold;
            savedPosition = groundPosition;
			if(HasMoved)
			{
				// The chain fades to transparent over 0.5, then back to white over 0.5. It then
				// shows the widget and clears the callback so later colour changes don't restart
				// it.
				setFxColor(hiddenColor, 0.5f);
                ShowNgui(false);
				animatableColors.interpolationEndedCallback = () =>
				{
					groundPosition = newPosition;
					setFxColor(Color.white, 0.5f);
					animatableColors.interpolationEndedCallback = () =>
					{
                        ShowNgui(true);
						animatableColors.interpolationEndedCallback = null;
					};
				};
			}
        }

        public void ShowNgui(bool mode)
        {
            if (this.uiWIdget != null)
            {
                this.uiWIdget.gameObject.SetActive(mode);
            }
        }

        public override void postProcessAnimation()
        {
            // Example: screen scale 2 and layer scale 0.5 give 1 for an unselected marker and 2
            // for a selected one.
            var customScale = map.currentScreenScale * (IsSelected ? 1.0f : mapLayerFactionPlayers.CurrentScale);

            // Lifts the sprite along z by 0.15 × customScale from its ground point; the label
            // offset follows at 60% of that lift.
            position = groundPosition + Vector3.forward * RegularSize * customScale;

            scaleTo(Vector3.one * customScale, 0.0f, 0.0f, AnimatedInterpolationMode.EaseInOut);
            setNguiComponentOffsetValue(UiWidgetId, Vector3.forward * RegularSize * customScale * 0.6f);

            if (IsSelected && showBubble != null)
            {
                // While selected, showBubble fires on the third pass after it is set, then it is
                // cleared and the counter reset.
                if (latencyCount < 2)
                {
                    latencyCount++;
                }
                else
                {
                    showBubble();
                    showBubble = null;
                    latencyCount = 0;
                }
            }
        }

        public override void drawGizmos()
        {
            // Draws only for the map camera: a magenta box the size of the scaled bounds, 1 unit
            // tall, shifted by the map's offset from its initial location.
            if (Camera.current != map.mapCamera)
            {
                return;
            }

            dimensions.x = scaledBounds.width;
            dimensions.z = scaledBounds.height;
            pos.x = scaledBounds.center.x;
            pos.z = scaledBounds.center.y;
            Gizmos.color = Color.magenta;
            Gizmos.DrawWireCube(pos + map.offsetFromInitialLocation, dimensions);
        }
    }
}
