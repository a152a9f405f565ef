/*
 * Keeps a marker sprite anchored over the player's tile and shows an NGUI title with the user's
 * name above it. After the linear tutorial is complete, the title hides once a countdown runs out.
 * UpdateWithLocation stores the tile and snaps the sprite there. Because the constructor registers
 * the sprite as post-processed, postProcessAnimation re-anchors it to that tile on each pass and
 * rescales it, replacing the previous scaled offset with the new one. The owner must call
 * UpdateTimer every frame for the countdown to advance. As a tutorial panel provider, it answers
 * null to every query and only hides the title early on the last tutorial step.
 */
using System;
using Users;
using SOLDERA.Map.Sprite;
using SOLDERA.Map.Utils;
using UnityEngine;
using SOLDERA.Tutorial;

using Com.NordeVo.Calls;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using TutorialId = SOLDERA.Tutorial.TutorialId;

namespace SOLDERA.Map
{
    public class MapSpriteLocationMarker : MapSprite, TutorialPanelProvider
    {
	    /// <summary>
	    /// Lift along z. When positioning, it is multiplied by the map's current screen scale or by
	    /// the sprite's clamped scale, so the lift grows and shrinks with the marker.
	    /// </summary>
	    static Vector3 offset = new Vector3(0.0f, 0.0f,  0.075f);
	    const float size = 0.25f;

		/// <summary>
		/// Seconds the title stays visible once the linear tutorial is complete.
		/// </summary>
		const float displayingDuration = 5.0f;

	    /// <summary>
	    /// Base height for the title. initNguiTitle places the title at 0.4 of this along forward,
	    /// which is 0.41 times the tile height.
	    /// </summary>
	    static float spriteHeight = MapCoordConvert.height * 1.025f;

		/// <summary>
		/// The three service properties below look up their actor from the plugin on every access
		/// instead of caching it.
		/// </summary>
		ILocalizer localizer { get { return Plugin.Instance.GetGameActor<ILocalizer> (); } }

        IUserLogicProvider userLogicProvider { get { return Plugin.Instance.GetGameActor<IUserLogicProvider>() ; } }
        
		ITutorialProvider tutorialProvider { get { return Plugin.Instance.GetGameActor<ITutorialProvider>(); } }

        /// <summary>
        /// Tile set by UpdateWithLocation. postProcessAnimation reads it again on every pass.
        /// </summary>
        TileCoordQr geoPosition;
		/// <summary>
		/// Remaining display seconds. It starts at the full duration and DisablePseudo sets it to
		/// zero.
		/// </summary>
		float displayingTime = displayingDuration;
		/// <summary>
		/// Scaled offset applied by the last post-process pass. It is removed before the next one
		/// is added.
		/// </summary>
		Vector3 previousScaledOffset;
        /// <summary>
        /// Cleared by DisablePseudo, which stops the countdown and keeps the last-step callback
        /// from disabling the title a second time.
        /// </summary>
        bool needUpdate = true;
		UIWidget nguiTitleWidget;
		UILabel nguiTitleLabel;

        /// <summary>
        /// Scratch vectors reused by drawGizmos. Only x and z are overwritten, so y stays 1 for the
        /// box size and 0 for the centre.
        /// </summary>
        Vector3 dimensions = Vector3.up;
		Vector3 pos = Vector3.zero;

        /// <summary>
        /// Limits on-screen scale to the range 0.5 to 2 and registers for post-processing. It then
        /// builds the title and checks in with TutorialPanel, and destroy later removes that
        /// registration.
        /// </summary>
        public MapSpriteLocationMarker () :  base("Location Marker", "icon_player_on", Vector3.zero + offset, size, (size * 2))
		{
			layer = SpriteLayerTag.HQ;
			previousScaledOffset = offset;
	        minScreenScale = 0.5f;
	        maxScreenScale = 2;
	        registerAsPostProcessed();
            
            string prefabName = "Pseudo_location_marker";
            initNguiTitle(prefabName, "TerritoryTitle");
            
            TutorialPanel.Check(this, null);
        }

        /// <summary>
        /// Creates the title widget above the sprite with a fixed offset. It fills the Title label
        /// with the user name and blanks the Level label, which is looked up under the Title
        /// label's own transform.
        /// </summary>
        private void initNguiTitle(string name, string prefabName)
		{
            Vector3 vec = Vector3.forward * (MapSpriteLocationMarker.spriteHeight * 0.4f);
            nguiTitleWidget = instantiateNguiComponent(name, prefabName, null, vec);
            setNguiComponentFixedOffset(name, true);
            
            Transform t = nguiTitleWidget.transform;
            t.localScale = Vector3.one;
            nguiTitleLabel = t.FindChild("Title").GetComponent<UILabel>();
            // A user without a name gets an empty title.
            nguiTitleLabel.text = (userLogicProvider.HasUserName)? userLogicProvider.UserName: string.Empty;
            nguiTitleLabel.transform.FindChild("Level").GetComponent<UILabel>().text = string.Empty;
        }
        
        /// <summary>
        /// Hides only the title widget; the marker sprite itself stays visible.
        /// </summary>
        public void DisablePseudo()
        {
            displayingTime = 0;
            needUpdate = false;
            nguiTitleWidget.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Counts down only while needUpdate is set and the linear tutorial is complete. At 60
        /// frames per second, the 5 seconds run out after about 300 calls, and then DisablePseudo
        /// runs once.
        /// </summary>
        public void UpdateTimer()
        {
            if(needUpdate && tutorialProvider.LinearIsComplete)//if tutorial done
            {
                displayingTime -= Time.deltaTime;
                if(displayingTime <= 0)
                {
                    DisablePseudo();
                }
            }
        }

		public void UpdateWithLocation(TileCoordQr coord)
		{
			geoPosition = coord;
			// Anchor is the tile position plus the world offset plus the offset scaled by the
			// map's screen scale. Duration 0 makes the move immediate.
			moveTo(geoPosition.position + map.worldOffset + offset * map.currentScreenScale, 0, AnimatedInterpolationMode.EaseInOut);
		}

		/// <summary>
		/// First snaps back to the anchor, then scales, then swaps offsets. For example, with
		/// offset z 0.075 and a clamped scale of 2, the last move subtracts the stored 0.075 and
		/// adds 0.15, then stores 0.15 for the next pass.
		/// </summary>
		public override void postProcessAnimation()
		{
			moveTo(geoPosition.position + map.worldOffset + offset * map.currentScreenScale, 0, AnimatedInterpolationMode.EaseInOut);

			float scale = getClampedScale();

			scaleTo(Vector3.one * scale, 0, 0, AnimatedInterpolationMode.EaseInOut);

			Vector3 scaledOffset = offset * scale;
			moveTo(position - previousScaledOffset + scaledOffset, 0, AnimatedInterpolationMode.EaseInOut);
			previousScaledOffset = scaledOffset;
		}

		/// <summary>
		/// Draws debug shapes only for the map camera. A blue wire box shows the sprite bounds,
		/// with the bounds' y mapped to world z. A green cube marks the bounds centre and a red
		/// cube marks the centre minus the screen-scaled offset. Both cubes are sized at 1% of the
		/// camera's orthographic size.
		/// </summary>
		public override void drawGizmos()
		{
			if (Camera.current != map.mapCamera)
			{
				return;
			}

			dimensions.x = bounds.width;
			dimensions.z = bounds.height;
			pos.x = bounds.center.x;
			pos.z = bounds.center.y;

			Gizmos.color = Color.blue;
			Gizmos.DrawWireCube(pos + map.offsetFromInitialLocation, dimensions);

			Gizmos.color = Color.green;
			Gizmos.DrawCube(pos + map.offsetFromInitialLocation, Vector3.one * map.mapCamera.orthographicSize * 0.01f);

			Gizmos.color = Color.red;
			Gizmos.DrawCube(pos + map.offsetFromInitialLocation - (offset * map.currentScreenScale), Vector3.one * map.mapCamera.orthographicSize * 0.01f);
		}
        
        /// <summary>
        /// Removes this provider from TutorialPanel before the base teardown.
        /// </summary>
        public override void destroy() {
            TutorialPanel.RemoveProvider(this);
            base.destroy();
        }

        #region TutorialPanelProvider implementation

        /// <summary>
        /// Every query in this region returns null, so the marker supplies no hint, focus,
        /// highlight, arrow, progression or condition values.
        /// </summary>
        public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public int? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Primitive.Size? GetFocusSize(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public float? GetFocusDelay(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public Transform GetHighlightTransform(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public float? GetArrowRotation(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public string GetArrowText(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public bool? GetMeetConditions(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public bool? GetActionCallback(TutorialId id, ITutorialLinearStep step)
        {
            return null;
        }

        public void OnLoadTutorial(TutorialId id, ITutorialLinearStep step)
        {
            //NOP
        }

        /// <summary>
        /// The countdown only runs after the tutorial completes. So, while it is still running,
        /// reaching the last step hides a still-visible title at once.
        /// </summary>
        public void OnChangeTutorialStep(TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep)
        {
            if (!tutorialProvider.LinearIsComplete)
            {
                if (currentStep.Type == TutorialsLinearStepType.LAST_STEP && needUpdate)
                {
                    DisablePseudo();
                }
            }
        }

        public void OnCompleteTutorial(TutorialId id)
        {
            //NOP
        }

        #endregion
        
    }
} // SOLDERA.Map
