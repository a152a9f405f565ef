/*
 * Runs the on-screen mode for moving a building to another territory. Only one instance exists at
 * a time. Start collects the player's owned territories that hold no building and makes the island
 * layer draw only those. Each map selection then enables or disables the confirm button and
 * redraws the islands from that list plus the moved building's protection zone. Confirming opens a
 * popup that either moves the building or cancels. Every exit destroys the object, and OnDestroy
 * removes the map listener, dispatches MOVE_BUILDING_ENDED_EVENT and gives the island layer back
 * its normal territory list.
 */
using System.Collections.Generic;
using SOLDERA.Map;
using SOLDERA.Map.Utils;
using UnityEngine;

public class MapMoveBuildingUI : Com.NordeVo.Core.Event.MonoBehaviourDispatcher
{
	/// <summary>
	/// Event name dispatched from OnDestroy, whether the move was confirmed or cancelled.
	/// </summary>
	public const string MOVE_BUILDING_ENDED_EVENT = "MOVE_BUILDING_ENDED_EVENT";
    public ITerritory territoryToMove;
    private ITileCoordQr newPosition;
    private MapLayerTerritoryIslands territoryIslandsLayer;
    private UIButton confirm;
    private MapController mapController;

    /// <summary>
    /// Static, so isAllowed can answer without an instance; Start refills it and OnDestroy leaves
    /// it unchanged.
    /// </summary>
    private static List<ITerritory> cleanTerritories = new List<ITerritory>();
    private static MapMoveBuildingUI Instance { get; set; }

    /// <summary>
    /// Returns -1 while no mover instance exists.
    /// </summary>
    public static long TerritoryId
    {
        get
        {
            return Instance == null ? -1 : Instance.territoryToMove.TerritoryId;
        }
    }

    /// <summary>
    /// Linear scan by id over the building-free owned territories gathered in Start.
    /// </summary>
    public static bool isAllowed(long id)
    {
        for (int i = 0; i < cleanTerritories.Count; i++)
        {
            if (cleanTerritories[i].TerritoryId == id)
                return true;
        }
        return false;
    }

    public override void Awake()
    {
		base.Awake ();
		
        // A second mover destroys the previous one at once, so Instance always points to the
        // newest.
        if (Instance != null)
        {
            DestroyImmediate(Instance.gameObject);
        }

        Instance = this;
        mapController = MapController.Instance;
        // Reparenting keeps the world transform, so the local scale is reset to one afterwards.
        transform.parent = SOLDERA.Utility.NGUIUtility.GetInstance().GetRoot().transform;
        territoryIslandsLayer = Map.Instance.getLayer<MapLayerTerritoryIslands>();
        confirm = transform.Find("ConfirmButton").GetComponent<UIButton>();
        // Stays disabled until a clean-zone territory is selected.
        confirm.isEnabled = false;
        transform.localScale = Vector3.one;

        MapController.Instance.AddEventListener(MapEvent.EVT_MAP_TERRITORY_SELECTED_CHANGED, SetSelected);
		
		SOLDERA.Primitive.Size screenSize = SOLDERA.Utility.NGUIUtility.GetInstance().GetScreenSize();
		// Places the panel below centre, for example a screen height of 700 gives a local y of
		// -200.
		transform.localPosition = new Vector3( 0.0f, -(screenSize.height / 3.5f) , 0.0f );
    }

	private Com.NordeVo.Core.Plugin __plugin;
	private Com.NordeVo.Core.Plugin _plugin
	{
		get { return null != __plugin ? __plugin : __plugin = Com.NordeVo.Core.Plugin.Instance; }
	}
	
	IMapLogicProvider __mapLogicProvider;
	IMapLogicProvider _mapLogicProvider
	{
		get { return __mapLogicProvider != null ? __mapLogicProvider : __mapLogicProvider = _plugin.GetGameActor<IMapLogicProvider>(); }
	}

    private void Start()
    {
        var allTerritories = _mapLogicProvider.OwnedTerritories;
        // The list is cleared before refilling, so territories from an earlier mover do not
        // remain.
        cleanTerritories.Clear();
        for (int i = 0; i < allTerritories.Count; i++)
        {
            if (allTerritories[i].BuildingOwned == null)
                cleanTerritories.Add(allTerritories[i]);
        }
        territoryIslandsLayer.overrideTerritoryList = cleanTerritories;
        territoryIslandsLayer.RebuildCurrentIslands();
    }

    public void Update()
	{
		if (Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			CancelCallback();
			return;
		}
	}
	
    public void SetSelected(Com.NordeVo.Core.Event.IEventData eventData)
    {
        MapEvent mapEvent = (MapEvent) eventData;
		
        // newPosition is set only for a clean-zone selection, so while confirm is enabled it holds
        // that territory's coordinate.
        if (mapEvent.Territory != null && mapEvent.Territory .TerritoryStateType == TerritoryStateType.CLEAN_ZONE)
        {
            confirm.isEnabled = true;
            newPosition = mapEvent.Territory.TerritoryCoord;
        }
        else
        {
            confirm.isEnabled = false;
        }
		
		// The dictionary is used only as a set of ids. For example, clean ids 1 and 2 plus
		// protection-zone ids 2 and 3 give the list 1, 2, 3.
		Dictionary<long, bool> extra = new Dictionary<long, bool>();
		List<ITerritory> list = new List<ITerritory>();
		for (int i = 0; i < cleanTerritories.Count; i++)
		{
			extra.Add(cleanTerritories[i].TerritoryId, false);
			list.Add(cleanTerritories[i]);
        }

        List<ITerritory> bpz = territoryToMove.BuildingOwned.ProtectionZone;
		for (int i = 0; i < bpz.Count; i++)
		{
			if (!extra.ContainsKey(bpz[i].TerritoryId))
			{
				extra.Add(bpz[i].TerritoryId, false);
				list.Add(bpz[i]);
			}
        }

        territoryIslandsLayer.overrideTerritoryList = list;
        Debug.Log("rebuild islands from UI");
        territoryIslandsLayer.RebuildCurrentIslands();
		
    }

    public void CancelCallback()
	{
        Destroy();
    }

    public void ConfirmCallback()
    {
        Debug.Log("Move building to new position");
        SOLDERA.UI.PopupBuildingMove popup = SOLDERA.UI.PopupManager.GetInstance().CreatePopupBuildingMove(territoryToMove.BuildingOwned);
		popup.OnLater = OnTouchBuildingMoveNo;
        popup.OnMove = OnTouchBuildingMoveYes;
    }

    public override void OnDestroy()
	{
		// Removes the listener and dispatches the end event only if Awake got as far as caching
		// the map controller.
		if(mapController)
		{
			mapController.RemoveEventListener(MapEvent.EVT_MAP_TERRITORY_SELECTED_CHANGED, SetSelected);
			DispatchEvent(MOVE_BUILDING_ENDED_EVENT);
		}
		
		if (territoryIslandsLayer != null)
		{
            territoryIslandsLayer.overrideTerritoryList = null;
		    // Rebuilding needs the plugin and map logic provider, which may already be gone during
		    // teardown.
		    if (Com.NordeVo.Core.Plugin.Instance != null && _mapLogicProvider != null)
            {
                territoryIslandsLayer.RebuildCurrentIslands();
            }

        }
        Instance = null;
		mapController = null;
		base.OnDestroy();
	}

    private void OnTouchBuildingMoveNo(SOLDERA.UI.Popup popup)
    {
        popup.Hide();
        Destroy();
    }

    public void Destroy()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    private void OnTouchBuildingMoveYes(SOLDERA.UI.Popup popup)
    {
        Debug.Log("Moving building from " + territoryToMove.TerritoryCoord + " to " + newPosition);
        // Builds a TileCoordQr from the stored coordinate, then reuses the cancel path to hide the
        // popup and destroy the mover.
        MapController.Instance.MoveBuilding(territoryToMove.BuildingOwned, new TileCoordQr(newPosition));
        OnTouchBuildingMoveNo(popup);
    }
}
