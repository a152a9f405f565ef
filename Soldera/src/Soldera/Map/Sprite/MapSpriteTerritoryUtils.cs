using System.Collections.Generic;

namespace SOLDERA.Map.Sprite {
/// <summary>
/// Fills the sprite-name slots that a territory's highlight, main and icon sprites read their
/// texture names from.
/// </summary>
public class MapSpriteTerritoryUtils {

	/** Name of the sprite that has to be updated with the HIGHLIGHT the SPRITE */
	public static readonly string HIGHLIGHT_SPRITE = "HIGHLIGHT_SPRITE";
	/** Name of the sprite that has to be updated with the MAIN the SPRITE */
	public static readonly string MAIN_SPRITE = "MAIN_SPRITE";
	/** Name of the sprite that has to be updated with the ICON the SPRITE */
	public static readonly string ICON_SPRITE = "ICON_SPRITE";

	// Texture names -----------------------------------------------------------

	/** Default state of the territory: it's a god damn hexagon to allow mouse interaction */
	public static readonly string TEX_HIGHLIGHT_UNDEFINED = "map_zone_bg_default";
	/** Selected state of the territory */
	private static readonly string TEX_HIGHLIGHT_SELECTED = "hexagon_selected";
	/** State of the territory when it is processed */
	private static readonly string TEX_HIGHLIGHT_PROCESSING = "hexagon_processing";
	/** Used when the territory has not been scouted yet */
	private static readonly string TEX_MAIN_SCOUTABLE = "icon_unknown_area";
	/** Used when the territory is being scouted, or has been scouted */
	private static readonly string TEX_MAIN_SCOUT = "icon_scout";
	/** Used when the Player sends troops to clean a hostile territory */
	private static readonly string TEX_MAIN_CLEAN_ZOMBIES_TROOPS = "icon_attack";
	/** Prefix used when a building is owned, followed by the level index */
	private static readonly string TEX_MAIN_BUILDING_OWNED = "building_default_";
	/** Used when the construction is in progress */
	public static readonly string TEX_MAIN_BUILDING_OWNED_CONSTRUCTION = "building_default_construction";
	/** Used while the territory is loading or not playable */
	private static readonly string TEX_MAIN_LOADING = "loader_hexagonal_foreground";
	/** Used to symbolise that a process is on going */
	private static readonly string TEX_ICON_ONGOING = "map_bullet_ongoing";
	/** Used to symbolise that a process has ended */
	private static readonly string TEX_ICON_FINISHED = "map_bullet_finished";
	/** Used to symbolise that a process has something to handle */
	private static readonly string TEX_ICON_DANGER = "map_bullet_danger";
	/// <summary>
	/// Highlight shown when a building may be moved to the selected territory.
	/// </summary>
	private static readonly string TEX_ICON_MOVE_BUILDING_OK = "hexagon_movebuild_highlight";
	/// <summary>
	/// Highlight shown when moving a building to the selected territory is refused.
	/// </summary>
	private static readonly string TEX_ICON_MOVE_BUILDING_DENIED = "hexagon_outlined_full";
	private static readonly string TEX_ICON_UPGRADABLE_BUILDING = "map_bullet_upgradable";

	// Misc --------------------------------------------------------------------

	/** Defines the right texture to use depending on the territory state and the UI state */
	public static void RefreshTextureNames (ITerritory territory, TerritoryMapUIState UIState, ref Dictionary<string, string> textureNames, bool isMovingBuilding)
	{
		//----------------------------------------------------------------------
		// We propose to move a building to this territory
		if (isMovingBuilding && UIState == TerritoryMapUIState.SELECTED) {
			// While moving a building, the selected territory shows only the allowed or denied
			// highlight; main and icon entries keep their previous values.
			textureNames[HIGHLIGHT_SPRITE] = MapMoveBuildingUI.isAllowed (territory.TerritoryId) ? TEX_ICON_MOVE_BUILDING_OK : TEX_ICON_MOVE_BUILDING_DENIED;
			return;
		}
		//----------------------------------------------------------------------

		// Update the highlighted state
        switch(UIState) {
		// Other UI states leave the highlight entry untouched, so it keeps whatever was set
		// before.
		case TerritoryMapUIState.NONE :
			textureNames[HIGHLIGHT_SPRITE] = TEX_HIGHLIGHT_UNDEFINED; 
			break;
		case TerritoryMapUIState.SELECTED :
			textureNames[HIGHLIGHT_SPRITE] = TEX_HIGHLIGHT_SELECTED; 
			break;
		}


		// States without an assignment here leave the main and icon entries as they were, so the
		// caller's dictionary must already hold suitable names.
		switch (territory.TerritoryStateType) {
		case TerritoryStateType.NONE:
		case TerritoryStateType.LOADING:
		case TerritoryStateType.NOT_PLAYABLE:
			if (UIState == TerritoryMapUIState.SELECTED)
				textureNames[HIGHLIGHT_SPRITE] = TEX_HIGHLIGHT_PROCESSING; 
			textureNames[MAIN_SPRITE] = TEX_MAIN_LOADING; 
			break;
		
		// The unknown-area image is set only when selected; unselected it keeps the previous main
		// sprite.
		case TerritoryStateType.SCOUTABLE:
			if (UIState == TerritoryMapUIState.SELECTED) {
				textureNames[MAIN_SPRITE] = TEX_MAIN_SCOUTABLE; 
				if (UIState == TerritoryMapUIState.SELECTED)
					textureNames[HIGHLIGHT_SPRITE] = TEX_HIGHLIGHT_PROCESSING; 
			}
			break;
		
		case TerritoryStateType.SCOUT_VEHICLE_COMING:
			if (UIState == TerritoryMapUIState.SELECTED)
				textureNames[HIGHLIGHT_SPRITE] = TEX_HIGHLIGHT_PROCESSING; 
			textureNames[MAIN_SPRITE] = TEX_MAIN_SCOUT;
			textureNames[ICON_SPRITE] = TEX_ICON_ONGOING;
			break;
		
		case TerritoryStateType.SCOUTED:
			if (UIState == TerritoryMapUIState.SELECTED)
				textureNames[HIGHLIGHT_SPRITE] = TEX_HIGHLIGHT_PROCESSING; 
			textureNames[MAIN_SPRITE] = TEX_MAIN_SCOUT; 
			textureNames[ICON_SPRITE] = TEX_ICON_FINISHED;
			break;
		
		case TerritoryStateType.HOSTILE_ZONE:
			break;
		
		case TerritoryStateType.HOSTILE_ZONE_TROOPS_COMING:
			if (UIState == TerritoryMapUIState.SELECTED)
				textureNames[HIGHLIGHT_SPRITE] = TEX_HIGHLIGHT_PROCESSING; 
			textureNames[MAIN_SPRITE] = TEX_MAIN_CLEAN_ZOMBIES_TROOPS;
			textureNames[ICON_SPRITE] = TEX_ICON_ONGOING;
			break;
		
		case TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED:
			if (UIState == TerritoryMapUIState.SELECTED)
				textureNames[HIGHLIGHT_SPRITE] = TEX_HIGHLIGHT_PROCESSING; 
			textureNames[MAIN_SPRITE] = TEX_MAIN_CLEAN_ZOMBIES_TROOPS; 
			textureNames[ICON_SPRITE] = TEX_ICON_FINISHED;
			break;
		
		case TerritoryStateType.HOSTILE_ZONE_ATTACK_RESULTS:
			break;
		
		case TerritoryStateType.CLEAN_ZONE:
			break;
		
		case TerritoryStateType.BUILDING_OWNED:
			// A building without an active level is still under construction.
			IBuildingLevel level = territory.BuildingOwned.ActiveLevel;
			if(level == null) {
				textureNames[MAIN_SPRITE] = TEX_MAIN_BUILDING_OWNED_CONSTRUCTION;
			} else {
				int indexLevel = territory.BuildingOwned.ActiveLevel.LevelIndex;
				// The level index is appended to the prefix, e.g. level 2 gives
				// "building_default_2".
				textureNames[MAIN_SPRITE] = TEX_MAIN_BUILDING_OWNED + indexLevel;
			}
			if (! territory.BuildingOwned.IsActivated) {
				textureNames[ICON_SPRITE] = TEX_ICON_DANGER;
			} else if (((global::UI.IUpgradableType)territory.BuildingOwned).UpgradableType == global::UI.UpgradableTypeEvent.eUpgradableType.UPGRADABLE) {
				textureNames[ICON_SPRITE] = TEX_ICON_UPGRADABLE_BUILDING;
			}
			break;
		}
	}

	/** States if the territory model needs no sprite to be displayed */
	public static bool TerritoryNeedsNoSprite (TerritoryStateType territoryState, TerritoryMapUIState UIState) {
		// Only unselected territories can go spriteless; selecting any territory always needs a
		// sprite.
		return (UIState == TerritoryMapUIState.NONE && (
			territoryState == TerritoryStateType.NONE
			|| territoryState == TerritoryStateType.NOT_PLAYABLE
            || territoryState == TerritoryStateType.SCOUTABLE
			|| territoryState == TerritoryStateType.CLEAN_ZONE
            || territoryState == TerritoryStateType.HOSTILE_ZONE));
	}

}
}
