/*
 * A singleton component checks the map's zoom level every frame and, when the zoom moves into a
 * different band, applies one level from a list sorted by descending limit. Applying a level
 * passes each of its boolean flags to a matching static callback, so any visibility system that
 * has assigned a callback is switched on or off. The component itself only wires the timer
 * callback, in Awake. The last applied level is stored statically, so the IsShowing properties can
 * report what is currently visible. PreventLodUpdate freezes automatic selection, and
 * ApplyCurrentLevel forces a fresh one.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using SOLDERA.Map;
using System.Collections;

/// <summary>
/// Level Of Detail Manager. Used to control which components are enabled depending of the zoom level
/// </summary>
public class MapLodManager : MonoBehaviour {
    public static MapLodManager Instance { get; private set; }
    public SOLDERA.Map.Map Map;
    [SerializeField]
    private List<MapLodLevel> lodList = new List<MapLodLevel>();
    [HideInInspector]
    public List<MapLodLevel> LodList {
        get { return lodList; }
    }
    private LodLevelsComparer lodLevelComparer = new LodLevelsComparer();
    private float previousZoomLevel = -1;
    private int previousIndex = -1;
    public static bool PreventLodUpdate = false;


    void Awake() {
        // Only the first instance claims the singleton; later copies stay idle because Update
        // returns when Instance is not this.
        if(Instance != null) return;
        Instance = this;
        // Update's band search depends on this descending order, so entries added to lodList later
        // need another SortLodLevels call.
        SortLodLevels();
        MapLodLevel.ShowTimersCallback = MapTimerVisibilityManager.ShowTimers;
    }

    void Update() {
        if(Instance != this || PreventLodUpdate)
            return;
        // Map must be assigned before the first frame, or this call fails.
        float currentZoomLevel = Map.GetCurrentZoomLevel();


        // Changes under 0.01 are ignored; the initial value of -1 makes the first real zoom pass
        // this check.
        if(Mathf.Abs(currentZoomLevel - previousZoomLevel) < 0.01f)
            return;
        previousZoomLevel = currentZoomLevel;
        int index = -1;
        // Picks the first level whose limit is below the zoom, falling back to the last entry;
        // with limits 15, 10, 5, a zoom of 12 stops at index 1 and a zoom of 3 ends at index 2.
        for(int i = 0; i < lodList.Count; i++) {
            index = i;
            if(currentZoomLevel > lodList[i].LodLevelLimit)
                break;
        }
        // An empty list leaves index at -1, and an unchanged band skips reapplying the same
        // callbacks.
        if(index == -1 || previousIndex == index) return;
        previousIndex = index;
        MapLodLevel.ApplyLodLevel(lodList[index]);
    }

    /// <summary>
    /// Clearing both cached values defeats the early returns in Update, so the current zoom is
    /// reapplied; PreventLodUpdate and the Instance check still apply.
    /// </summary>
    public void ApplyCurrentLevel() {
        previousZoomLevel = -1;
        previousIndex = -1;
        Update();
    }

    public void SortLodLevels() {
        lodList.Sort(lodLevelComparer);
    }

    [Serializable]
    public class MapLodLevel {
        public bool editorOpened = true;
        public string Name = "Unnamed lod level";
        public float LodLevelLimit;

        public bool ShowTerritorySprites = true;
        public bool ShowSimplifiedBuildings = true;
        public bool ShowMovingSprites = true;
        public bool ShowMotionLines = true;
        public bool ShowFactionPlayers = true;
        public bool ShowNearbyPlayers = true;
        public bool ShowSimplifiedFactionPlayers = true;
        public bool ShowHexagons = true;
        public bool ShowSectors = true;
        public bool ShowSectorsIcons = true;
        public bool ShowSectorsOwned = true;
        public bool ShowSectorsPrestigePoints = true;
        public bool ShowZombies = true;
        public bool ShowTimers = true;
        public bool ShowIslands = true;
        public bool ShowFogOfWar = true;
        public bool ShowContinents = true;
        public bool ShowWorld = true;


        public delegate void MapLodLevelCallback(bool mode);
        public static MapLodLevelCallback ShowTerritorySpritesCallback;
        public static MapLodLevelCallback ShowSimplifiedBuildingsCallback;
        public static MapLodLevelCallback ShowMovingSpritesCallback;
        public static MapLodLevelCallback ShowMotionLinesCallback;
        public static MapLodLevelCallback ShowFactionPlayersCallback;
        public static MapLodLevelCallback ShowNearbyPlayersCallback;
        public static MapLodLevelCallback ShowSimplifiedFactionPlayersCallback;
        public static MapLodLevelCallback ShowHexagonsCallback;
        public static MapLodLevelCallback ShowSectorsCallback;
        public static MapLodLevelCallback ShowSectorsOwnedCallback;
        public static MapLodLevelCallback ShowSectorsIconsCallback;
        public static MapLodLevelCallback ShowSectorsPrestigePointsCallback;
        public static MapLodLevelCallback ShowZombiesCallback;
        public static MapLodLevelCallback ShowTimersCallback;
        public static MapLodLevelCallback ShowIslandsCallback;
        public static MapLodLevelCallback ShowFogOfWarCallback;
        public static MapLodLevelCallback SwitchSectorsCallback;
        public static MapLodLevelCallback ShowWorldCallback;
        public static MapLodLevelCallback ShowContinentsCallback;

        /// <summary>
        /// Shared by all instances; it is null until the first ApplyLodLevel, which makes every
        /// IsShowing property return false.
        /// </summary>
        private static MapLodLevel currentLodLevel = null;

        public static string CurrentLodLevelName {
            get {
                return currentLodLevel == null ? "[NO LOD LEVEL]" : currentLodLevel.Name;
            }
        }

        /// <summary>
        /// Every entry with a matching name is applied in list order, so with duplicates the last
        /// one wins; with no match nothing changes; needs MapLodManager.Instance to be set.
        /// </summary>
        public static void ApplyLodLevel(string lodLevelName) {
            for(int i = 0; i < MapLodManager.Instance.lodList.Count; i++) {
                if(MapLodManager.Instance.LodList[i].Name == lodLevelName)
                    ApplyLodLevel(MapLodManager.Instance.LodList[i]);
            }
        }

        public static void ApplyLodLevel(MapLodLevel lodLevel) {

            if(ShowTerritorySpritesCallback != null)
                ShowTerritorySpritesCallback(lodLevel.ShowTerritorySprites);

            if(ShowSimplifiedBuildingsCallback != null)
                ShowSimplifiedBuildingsCallback(lodLevel.ShowSimplifiedBuildings);

            if(ShowMovingSpritesCallback != null)
                ShowMovingSpritesCallback(lodLevel.ShowMovingSprites);

            if(ShowMotionLinesCallback != null)
                ShowMotionLinesCallback(lodLevel.ShowMotionLines);

            if(ShowFactionPlayersCallback != null)
                ShowFactionPlayersCallback(lodLevel.ShowFactionPlayers);

            if(ShowNearbyPlayersCallback != null)
                ShowNearbyPlayersCallback(lodLevel.ShowNearbyPlayers);

            if(ShowSimplifiedFactionPlayersCallback != null)
                ShowSimplifiedFactionPlayersCallback(lodLevel.ShowSimplifiedFactionPlayers);

            if(ShowHexagonsCallback != null)
                ShowHexagonsCallback(lodLevel.ShowHexagons);

            if(ShowSectorsCallback != null)
                ShowSectorsCallback(lodLevel.ShowSectors);

            if(ShowSectorsOwnedCallback != null)
                ShowSectorsOwnedCallback(lodLevel.ShowSectorsOwned);

            if(ShowSectorsIconsCallback != null)
                ShowSectorsIconsCallback(lodLevel.ShowSectorsIcons);

            if(ShowSectorsPrestigePointsCallback != null)
                ShowSectorsPrestigePointsCallback(lodLevel.ShowSectorsPrestigePoints);

            if(ShowZombiesCallback != null)
                ShowZombiesCallback(lodLevel.ShowZombies);

            if(ShowTimersCallback != null)
                ShowTimersCallback(lodLevel.ShowTimers);

            if(ShowIslandsCallback != null)
                ShowIslandsCallback(lodLevel.ShowIslands);

            if(ShowFogOfWarCallback != null)
                ShowFogOfWarCallback(lodLevel.ShowFogOfWar);

            if(ShowWorldCallback != null)
                ShowWorldCallback(lodLevel.ShowWorld);
            if(ShowContinentsCallback != null)
                ShowContinentsCallback(lodLevel.ShowContinents);

            // Set after the other callbacks, so those still see the previous level through the
            // IsShowing properties, while SwitchSectorsCallback already sees the new one.
            currentLodLevel = lodLevel;
            if(SwitchSectorsCallback != null)
                SwitchSectorsCallback(lodLevel.ShowSectors);
        }
        public static bool IsShowingTerritory {
            get {
                if(currentLodLevel == null) return false;
                return currentLodLevel.ShowTerritorySprites;
            }
        }
        public static bool IsShowingSectors {
            get {
                if(currentLodLevel == null) return false;
                // True when any of the four sector flags is on, not only ShowSectors.
                return currentLodLevel.ShowSectors || currentLodLevel.ShowSectorsIcons || currentLodLevel.ShowSectorsOwned || currentLodLevel.ShowSectorsPrestigePoints;
            }
        }
        public static bool IsShowingWorld {
            get {
                if(currentLodLevel == null) return false;
                return currentLodLevel.ShowWorld;
            }
        }
        public static bool IsShowingZombies {
            get {
                if(currentLodLevel == null) return false;
                return currentLodLevel.ShowZombies;
            }
        }
    }

    private class LodLevelsComparer : IComparer<MapLodLevel> {
        public int Compare(MapLodLevel x, MapLodLevel y) {
            // Larger limits sort first; equal limits never return 0.
            return x.LodLevelLimit > y.LodLevelLimit ? -1 : 1;
        }
    }
}
