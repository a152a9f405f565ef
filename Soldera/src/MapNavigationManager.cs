/*
 * Handles leaving the map for the HQ or troop scene. The HQ path saves the map's zoom and offset
 * for the HQ screen, animates the map to the last known position at zoom 17.5 over transitionTime,
 * applies the "Nothing" level and freezes level updates. It then drives the map and territory
 * layer updates from this component's Update until loadHQ loads the HQ scene after a delay. Both
 * paths do nothing while the map UI is disabled.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Fight;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using SOLDERA.Map.Utils;
using SOLDERA.Sound;
using SOLDERA.UI;
using SOLDERA.Utils;
using UnityEngine;

public class MapNavigationManager : MonoBehaviour {

    private SOLDERA.Map.UI.MapUI mapUI;

    private Com.NordeVo.Core.Plugin plg {
        get {
            return Com.NordeVo.Core.Plugin.Instance;
        }
    }
    private SOLDERA.Map.IMapLogicProvider mapLogic {
        get {
            return plg.GetGameActor<SOLDERA.Map.IMapLogicProvider>();
        }
    }

    void Start() {
        // mapUI is only set here, so both scene methods need Start to have run.
        mapUI = SOLDERA.Map.Managers.MapManagerProvider.MapUIManager;
    }

    private Com.NordeVo.Core.Plugin __plugin;
    private Com.NordeVo.Core.Plugin _plugin {
        get {
            if(null != __plugin)
                return __plugin;
            return __plugin = Com.NordeVo.Core.Plugin.Instance;
        }
    }
    private SOLDERA.Map.Location.ILocationProvider __locationProvider;
    private SOLDERA.Map.Location.ILocationProvider _locationProvider {
        get {
            if(__locationProvider != null)
                return __locationProvider;
            // The provider is looked up once and cached in the backing field.
            return __locationProvider = _plugin.GetGameActor<SOLDERA.Map.Location.ILocationProvider>();
        }
    }

    public void GoToHQScene() {
        UIContextualHintHeader.Hide();
        if(!mapUI.EnableMapUI)
            return;

        SOLDERA.HQ.HQUI.SavedZoom = SOLDERA.Map.Map.Instance.GetCurrentZoomLevel();
        SOLDERA.HQ.HQUI.SavedOffsetFromInitialPosition = SOLDERA.Map.Map.Instance.offsetFromInitialLocation;

        SOLDERA.Map.Map.Instance.moveLayersTo(_locationProvider.LastKnownPosition, transitionTime);
        SOLDERA.Map.Map.Instance.ZoomMap(17.5f, transitionTime);

        SOLDERA.Map.Map.Instance.getLayer<SOLDERA.Map.MapLayerSprites>().UnregisterAllMotionLines();
        MapLodManager.MapLodLevel.ApplyLodLevel("Nothing");
        // Stops the zoom animation from reselecting a level; nothing in this class sets it back to
        // false.
        MapLodManager.PreventLodUpdate = true;
        SOLDERA.Sound.SoundFxManager.Instance.PlaySound(SOLDERA.Sound.SoundIds.OPEN_HQ);
        useUpdate = true;
        // Invoked by method name, 0.15 s after the transition ends (0.5 + 0.15 = 0.65 s), so the
        // zoom animation completes before the scene loads.
        Invoke("loadHQ", transitionTime + 0.15f);
        SOLDERA.Map.QuestsPanelUI.Dispose();
    }
    /// <summary>
    /// Guards Update so the map is ticked only between GoToHQScene and loadHQ.
    /// </summary>
    private bool useUpdate = false;
    public void Update() {
        if(!useUpdate)
            return;
        SOLDERA.Map.Map.Instance.Update();
        SOLDERA.Map.Map.Instance.getLayer<SOLDERA.Map.MapLayerTerritoryV2>().update();
    }

    float transitionTime = 0.5f;
    void loadHQ() {
        SceneManager.GetInstance().LoadScene(SceneType.SceneTypeHQ);
        useUpdate = false;
    }

    public void GoToTroopScene() {
        if(!mapUI.EnableMapUI)
            return;
        SceneManager.GetInstance().LoadScene(SceneType.SceneTypeTroops);
    }
}
