/*
 * Builds a row of army slot cards and fills each from a vehicle's or a building's army, marking
 * slots as filled, empty or locked. Create clears old children, instantiates armySlotCount
 * prefabs, scales them to the root height and aligns them; each LoadSlots then walks the slots by
 * index, matching slot i to army unit i. Slots at or past the unlocked count show a localized
 * required-level message instead of troop data. The count must be set with SetArmySlotCount before
 * LoadSlots, which calls Create itself.
 */
using UnityEngine;

using SOLDERA.Utility;

using Troops;
using HQ;
using SOLDERA.Map;
using SOLDERA.Primitive;

public class UIArmySlots : MonoBehaviour
{
    /// <summary>
    /// Number of cards Create builds, read through GetArmySlotCount.
    /// </summary>
    public int armySlotCount = 1;

    // prefab path. // editor.
    public string armySlotPrefab = "Prefabs/UI/Army/ArmySlotUI";
	public Color armySlotBoardColor = Color.white;
	/// <summary>
	/// Board tint for open slots with no troops, and in the building path also for units with zero
	/// soldiers.
	/// </summary>
	public Color armySlotEmptyBoardColor = Color.red;

    // root.
    private Transform root = null;

	// type.
	private static string TROOP_PORTRAIT_EMPTY = "troop_portrait_empty";
	
	/// <summary>
	/// Null when a UIAlignContent already existed, in which case Create skips Align.
	/// </summary>
	private UIAlignContent alignContent = null; 
	public UIAlignContent.Alignment align = UIAlignContent.Alignment.HorizontallyCenter; 
	public float alignOffset = 2;
	
	/// <summary>
	/// Resolved in Awake and used only for the locked-slot message.
	/// </summary>
	private Com.NordeVo.Localization.ILocalizer localizer;

	#region . providers .
	private Com.NordeVo.Core.Plugin __plugin = null;
	/// <summary>
	/// Lazily fetched from the plugin singleton and cached once non-null.
	/// </summary>
	Com.NordeVo.Core.Plugin _plugin {
	    get {
	        if (null != __plugin) {
	            return __plugin;
	        }
	        return __plugin = Com.NordeVo.Core.Plugin.Instance;
	    }
	}
	
	private ITroopLogicProvider __troopsProvider = null;
	ITroopLogicProvider _troopsProvider { 
		get {
			if(__troopsProvider != null) {
				return __troopsProvider;
			}
			return __troopsProvider = _plugin.GetGameActor<ITroopLogicProvider>();
		}
	}
	
	private IBuildingsDataProvider __buildingsDataProvider = null;
	IBuildingsDataProvider _buildingsDataProvider {
		get {
			if(__buildingsDataProvider != null) {
				return __buildingsDataProvider;
			}
			return __buildingsDataProvider = _plugin.GetGameActor<IBuildingsDataProvider>();
		}
	}
	#endregion
	
	#region . initializer .
	public void Awake() {
        root = this.gameObject.transform;
		
		localizer = Com.NordeVo.Core.Plugin.Instance.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
		if(null == root.GetComponent<UIAlignContent>()) {
			alignContent = root.gameObject.AddComponent<UIAlignContent>();
			alignContent.align = this.align;
			alignContent.offset = this.alignOffset;
		}
    }

    public void Start() {
        
    }

    public int GetArmySlotCount() {
        return armySlotCount;
    }

    public void SetArmySlotCount(int count) {
        armySlotCount = count;
    }

    /// <summary>
    /// Null for an out-of-range index or for a child without UIArmySlot.
    /// </summary>
    public UIArmySlot GetArmySlot(int index) {
        if (index < 0 || index >= root.childCount) {
            return null;
        }
        return root.GetChild(index).GetComponent<UIArmySlot>();
    }

    /// <summary>
    /// Slots are rebuilt on each load, so state set by an earlier LoadSlots never carries over.
    /// </summary>
    private void Create() {
        // troop slots clear.
        this.Clear();

        // child : troop slot cloning from prefab
        for (int i = 0; i < this.GetArmySlotCount(); ++i) {
            Transform slot = (Instantiate(Resources.Load(armySlotPrefab)) as GameObject).transform;
            NGUIUtility.GetInstance().RelateParentChild(root, slot);
            slot.localPosition = Vector3.zero;
            slot.localScale = Vector3.one;
            slot.localScale = GetScale(slot);
			// depth adjustment.
			UIWidgetDepth depth = slot.GetComponent<UIWidgetDepth>();
			if(depth != null) {
				depth.Adjust();
			}
		}
		
		if(alignContent != null) {
			alignContent.Align();
		}
    }
    
    /// <summary>
    /// Same height ratio as in UIArmy: root height 50 and slot height 100 give x and y scale 0.5.
    /// </summary>
    private Vector3 GetScale(Transform child) {
        Size size = NGUIUtility.GetInstance().GetWidgetSize(root);
        Size childSize = NGUIUtility.GetInstance().GetWidgetSize(child);
        float rate = size.height / childSize.height;

        Vector3 scale = Vector3.one;
        scale.x = rate;
        scale.y = rate;

        return scale;
    }

    public void LoadSlots(IVehicleOwned vehicle) {
        this.Create();

        ITroopArmy army = vehicle.Army;
        // The active level's unlocked count, when there is one, overrides the vehicle's own.
        int unlockedSlots = vehicle.UnlockedTroopsSlotsCount;
		
		if(vehicle.ActiveLevel != null) {
			unlockedSlots = vehicle.ActiveLevel.UnlockedTroopsSlotsCount;
		}
        
        for(int i = 0; i < GetArmySlotCount(); ++i) {
            UIArmySlot slot = GetArmySlot(i);
            slot.GetPortrait().spriteName = TROOP_PORTRAIT_EMPTY;
            slot.GetBoard().color = armySlotBoardColor;
                
            // Same as i < unlockedSlots: with 2 unlocked and 4 slots, indices 0 and 1 are open and
            // 2 and 3 locked.
            if(i <= unlockedSlots - 1) {
                // Units fill slots in army order; open slots past UnitsCount get the empty look
                // with a count of "0".
                if(army != null && i < army.UnitsCount) {
                    ITroopUnit u = army.GetUnitAt(i);
					ITroopLevelData data = _troopsProvider.GetTroopLevelData(u.TroopType, u.TroopLevelIndex);
					
					if(data != null && data.Description != null && data.Description.SecondaryAsset != null && data.Description.SecondaryAsset.Id != null) {
						slot.GetPortrait().spriteName = data.Description.SecondaryAsset.Id;	
					}
					
					// set texts.
					slot.GetCount().text = u.SoldiersCount.ToString();
					// Rating is the zero-based level index plus one.
					slot.GetLevel().SetRate(data.LevelIndex + 1 );
					
					slot.GetLock().gameObject.SetActive(false);
					slot.GetMessage().gameObject.SetActive(false);
                } else { 
					slot.GetCount().text = "0";
					slot.GetBoard().color = armySlotEmptyBoardColor;
					slot.GetLevel().gameObject.SetActive(false);		
					slot.GetLock().gameObject.SetActive(false);
					slot.GetMessage().gameObject.SetActive(false);
				}
				
			} else {
				// Locked slots hide portrait, count and level; Lock stays as the prefab has it and
				// Message carries the required level.
				slot.GetPortrait().gameObject.SetActive(false);
				slot.GetCount().gameObject.SetActive(false);
				slot.GetLevel().gameObject.SetActive(false);

				// The required level is zero-based too, so a returned 4 shows as 5; the localizer
				// fills {0}, or the literal format is used as the default text.
				string levelStr = (vehicle.GetRequiredLevelToUnlockSlotAtIndex(i) + 1).ToString();
				slot.GetMessage().text = localizer.GetLocalizedText("ARMY_SLOT_CONSTRAINT_LEVEL", new string[] { levelStr }, "Level {0}");
			}
		}
    }
	
	
	/// <summary>
	/// Building variant: uses the territory's army and the building's unlocked count, and treats a
	/// unit with zero soldiers as empty while still showing its count.
	/// </summary>
	public void LoadSlots(IBuildingOwned buildingOwned) {
		this.Create();
		
		ITroopArmy army = buildingOwned.Territory.Army;
		
		for(int i = 0; i < GetArmySlotCount(); ++i) {
			UIArmySlot slot = GetArmySlot(i);
			slot.GetPortrait().spriteName = TROOP_PORTRAIT_EMPTY;
			slot.GetBoard().color = armySlotBoardColor;
			
			if(i <= buildingOwned.UnlockedTroopsSlotsCount - 1) {
				if(army != null && i < army.UnitsCount) {
					ITroopUnit u = army.GetUnitAt(i);
					
					if(u.SoldiersCount > 0) {
						ITroopLevelData data = _troopsProvider.GetTroopLevelData(u.TroopType, u.TroopLevelIndex);
						
						if(data != null && data.Description != null && data.Description.SecondaryAsset != null && data.Description.SecondaryAsset.Id != null) {
							slot.GetPortrait().spriteName = data.Description.SecondaryAsset.Id;	
						}
						
						// set texts.
						slot.GetLevel().SetRate(data.LevelIndex + 1);	
					} else {
						slot.GetBoard().color = armySlotEmptyBoardColor;	
						slot.GetLevel().gameObject.SetActive(false);
					}
					
					slot.GetCount().text = u.SoldiersCount.ToString();
					
					slot.GetLock().gameObject.SetActive(false);
					slot.GetMessage().gameObject.SetActive(false);
				} else { 
					slot.GetCount().text = "0";
					slot.GetBoard().color = armySlotEmptyBoardColor;
					slot.GetLevel().gameObject.SetActive(false);		
					slot.GetLock().gameObject.SetActive(false);
					slot.GetMessage().gameObject.SetActive(false);
				}
				
			} else {
				slot.GetPortrait().gameObject.SetActive(false);
				slot.GetCount().gameObject.SetActive(false);
				slot.GetLevel().gameObject.SetActive(false);
				
				// Here the required level comes from the buildings data provider rather than from
				// the building itself.
				string levelStr = (_buildingsDataProvider.GetRequiredLevelToUnlockSlotAtIndex(i) + 1).ToString();
				slot.GetMessage().text = localizer.GetLocalizedText("ARMY_SLOT_CONSTRAINT_LEVEL", new string[] { levelStr }, "Level {0}");
			}
		}
	}

	public void Clear() {
		while(root.childCount > 0) {
            Transform item = root.GetChild(0);
            // Reparented before Destroy so childCount drops at once and the loop ends; Destroy
            // itself completes later in the frame.
            item.parent = NGUIUtility.GetInstance().GetTemporary();
            Destroy(item.gameObject);
        }
    }

    public void Update() {
    }

    // destroy..
    public void OnDestroy() {
        Clear();
    }
    #endregion
}
