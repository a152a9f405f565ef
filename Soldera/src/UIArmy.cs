/*
 * Builds a row of portrait cards under this object from an army or a list of fighters, with an
 * optional boss card in front. A Load call drops boss-type troops, records the counts with
 * SetUnitCount, and CreateUnits clears the old children, instantiates boss prefabs then army
 * prefabs from Resources, scales each to the root's height and aligns them. The fill loop then
 * relies on that child order: indices below bossUnitCount are boss cards and the rest map to the
 * filtered list. Clear and OnDestroy tear the children down.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using SOLDERA.Primitive;
using SOLDERA.Utility;
using SOLDERA.UI;

using SOLDERA.Map;

using Troops;
using HQ;
using Fight;
using Faction;

public class UIArmy : MonoBehaviour
{
    // root.
    private Transform root = null;

	/// <summary>
	/// Card counts read by CreateUnits; the Load methods overwrite them, with the boss count always
	/// 0 or 1.
	/// </summary>
	public int armyUnitCount = 0;
	public int bossUnitCount = 0;

	/// <summary>
	/// Resource paths passed to Resources.Load; each prefab is expected to carry a UIBossUnit or
	/// UIArmyUnit, or a UICountUnit as the fallback.
	/// </summary>
	public string armyUnitPrefab = "Prefabs/UI/Army/ArmyUnitUI";
	public string bossUnitPrefab = "Prefabs/UI/Army/BossUnitUI";
	public Color armyUnitBoardColor = Color.white;

	/// <summary>
	/// Stays null when the object already had a UIAlignContent, in which case CreateUnits does not
	/// call Align.
	/// </summary>
	private UIAlignContent alignContent = null; 
	public UIAlignContent.Alignment align = UIAlignContent.Alignment.HorizontallyCenter; 
	public float alignOffset = 2;

	//. managers and providers.
    private Com.NordeVo.Core.Plugin __plugin = null;
	/// <summary>
	/// Fetched lazily from the plugin singleton and cached; a null result is fetched again on the
	/// next access.
	/// </summary>
	Com.NordeVo.Core.Plugin _plugin {
		get {
			if(null != __plugin) {
				return __plugin;
			}
			return __plugin = Com.NordeVo.Core.Plugin.Instance;
		}
	}
	   
    #region . providers .
    
	private ITroopLogicProvider __troopsProvider = null;
	/// <summary>
	/// Resolved through _plugin on first use and cached the same way.
	/// </summary>
	ITroopLogicProvider _troopsProvider {
		get {
			if(__troopsProvider != null) {
				return __troopsProvider;
			}
			return __troopsProvider = _plugin.GetGameActor<ITroopLogicProvider>();
		}
	}
	
	private SOLDERA.Map.IBuildingsDataProvider __buildingProvider = null;
	SOLDERA.Map.IBuildingsDataProvider _buildingProvider {
		get {
			if(__buildingProvider != null) {
				return __buildingProvider;
			}
			return __buildingProvider = _plugin.GetGameActor<SOLDERA.Map.IBuildingsDataProvider>();
		}
	}

    #endregion
    
	#region . initializer .
	
	public void Awake() {
        root = this.gameObject.transform;
		
		// Adds and configures the aligner only if none exists, copying the inspector's align and
		// alignOffset into it.
		if(null == root.GetComponent<UIAlignContent>()) {
			alignContent = root.gameObject.AddComponent<UIAlignContent>();
			alignContent.align = this.align;
			alignContent.offset = this.alignOffset;
		}
    }
    
    public void Start() {
        
    }

    public int GetUnitCount() {
        return bossUnitCount + armyUnitCount;
    }

    public void SetUnitCount(int bossUnitCount, int armyUnitCount) {
        this.bossUnitCount = bossUnitCount;
        this.armyUnitCount = armyUnitCount;
    }

    /// <summary>
    /// Returns null for an index outside the current children, e.g. index 3 when there are three
    /// cards.
    /// </summary>
    public Transform GetUnit(int index) {
        if (index < 0 || index >= root.childCount) {
            return null;
        }
        return root.GetChild(index);
    }

    /// <summary>
    /// Uniform x/y scale that makes the child as tall as the root: root height 60 and child height
    /// 120 give 0.5, while z stays 1.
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

    /// <summary>
    /// Must follow SetUnitCount; the boss loop runs first so boss cards take the lowest child
    /// indices, which the fill loops in the Load methods depend on.
    /// </summary>
    private void CreateUnits() {
        // unit clear.
        this.Clear();

		// boss unit.
		for (int i = 0; i < this.bossUnitCount; ++i){
			Transform unit = (Instantiate(Resources.Load(bossUnitPrefab)) as GameObject).transform;
			NGUIUtility.GetInstance().RelateParentChild(root, unit);
			unit.localPosition = Vector3.zero;
			// Reset to unit scale, then replaced by the height ratio from GetScale.
			unit.localScale = Vector3.one;
			unit.localScale = GetScale(unit);

			// depth adjustment.
			UIWidgetDepth depth = unit.GetComponent<UIWidgetDepth>();
			if(depth != null) {
				depth.Adjust();
			}
		}
		
		// army unit.
		for(int i = 0; i < this.armyUnitCount; ++i) {
			Transform unit = (Instantiate(Resources.Load(armyUnitPrefab)) as GameObject).transform;
			NGUIUtility.GetInstance().RelateParentChild(root, unit);
			unit.localPosition = Vector3.zero;
			unit.localScale = Vector3.one;
			unit.localScale = GetScale(unit);
			
			// depth adjustment.
			UIWidgetDepth depth = unit.GetComponent<UIWidgetDepth>();
			if(depth != null) {
				depth.Adjust();
			}
        }

		// Align.
		if(alignContent != null) {
			// Aligns only after all cards exist so spacing covers the whole row.
			alignContent.Align();
		}
    }

	/// <summary>
	/// The overloads all funnel into LoadBossWithArmy or LoadBossWithFighters, with no boss and
	/// onlyCount false unless given.
	/// </summary>
	public void LoadArmy(ITroopArmy army) {
		this.LoadArmy(army, false);
	}

	public void LoadArmy(ITroopArmy army, bool onlyCount) {
		this.LoadBossWithArmy(null, army, onlyCount);
	}

	public void LoadBossWithArmy(IZombieBossData boss, ITroopArmy army) {
		this.LoadBossWithArmy(boss, army, false);
	}

	/// <summary>
	/// Boss-type units are skipped here because the boss gets its own card from the boss argument.
	/// </summary>
	public void LoadBossWithArmy(IZombieBossData boss, ITroopArmy army, bool onlyCount) {
		List<ITroopUnit> units = new List<ITroopUnit>();
		
		if (army != null) {
			IEnumerator<ITroopUnit> it = army.GetUnits();
			// GetUnits may return null, which leaves the list empty and only a boss card, if any,
			// is built.
			while (it != null && it.MoveNext()) {
				ITroopUnit u = it.Current;
				if(u.TroopType != TroopType.ZOMBIE_TYPE_BOSS) {
					units.Add(u);
				}
			}
		}
		
        // The boss count is 1 only when boss is non-null, so the boss branch below never reads
        // BossSpritePortrait from a null boss.
        SetUnitCount(boss == null ? 0 : 1, units.Count);
        CreateUnits();

		// With a boss and three troop units there are four cards: index 0 is the boss and index 2
		// reads units[1].
		for (int index = 0; index < GetUnitCount(); ++index) {
			if (index < bossUnitCount) {
				// fill army boss.
				UIBossUnit bossItem = GetUnit(index).GetComponent<UIBossUnit>();
				if (bossItem != null) { 
					bossItem.SetProtrait(boss.BossSpritePortrait);
				}
				else {
					// if bossItem fail.
					UICountUnit countItem = GetUnit (index).GetComponent<UICountUnit> ();
					if (countItem != null) {
						// set empty count and board.
						countItem.GetCount().gameObject.SetActive(false);
						countItem.GetBoard().color = armyUnitBoardColor;
					}
				}
			} else {
				ITroopUnit unit = units[index - bossUnitCount];

				// fill army.
				UIArmyUnit armyItem = GetUnit(index).GetComponent<UIArmyUnit>();
				if (armyItem != null) {
                    // Level data is looked up by troop type and level index; portrait and rating
                    // are set only when the whole description chain is present, while count and
                    // board color are always set.
                    ITroopLevelData data = _troopsProvider.GetTroopLevelData(unit.TroopType, unit.TroopLevelIndex);
					if (armyItem != null) {
						if (data != null && data.Description != null && data.Description.SecondaryAsset != null && data.Description.SecondaryAsset.Id != null) {
							armyItem.GetPortrait().atlas = NGUIUtility.GetInstance().GetAtlas("AtlasCharacter");
							armyItem.GetPortrait().spriteName = data.Description.SecondaryAsset.Id;
							// The rating shows the zero-based level index plus one, so index 0
							// shows as 1.
							armyItem.GetLevel().SetRate(data.LevelIndex + 1);
						}
						armyItem.GetCount().text = unit.SoldiersCount.ToString();
						armyItem.GetBoard().color = armyUnitBoardColor;
					}
				}
				else {
					// if armyItem fail.
					UICountUnit countItem = GetUnit (index).GetComponent<UICountUnit> ();
					if (countItem != null) {
						// set text.
						countItem.GetIcon().gameObject.SetActive(false);
						countItem.GetBoard().color = armyUnitBoardColor;
						// The fallback count card hides its icon and shows the soldier count with
						// a leading minus, e.g. 12 as -12.
						countItem.GetCount().text = "-" + unit.SoldiersCount.ToString();
					}
				}
				
            }
        }

        // release.
		units.Clear();
		units = null;
    }
	
	public void LoadFighters(IEnumerator<IFighterState> fighters) {
		this.LoadFighters(fighters, false);
	}
	
	public void LoadFighters(IEnumerator<IFighterState> fighters, bool onlyCount) {
		this.LoadBossWithFighters(null, fighters, onlyCount);
	}
	
	public void LoadBossWithFighters(IZombieBossData boss, IEnumerator<IFighterState> fighters) {
		this.LoadBossWithFighters(boss, fighters, false);
	}
	
	/// <summary>
	/// Reads the enumerator with MoveNext only, so it must be fresh; a spent one yields no troop
	/// cards. Only TROOP fighters that are not bosses are kept.
	/// </summary>
	public void LoadBossWithFighters(IZombieBossData boss, IEnumerator<IFighterState> fighters, bool onlyCount) {
		List<IFighterState> units = new List<IFighterState>();
		
		if (fighters != null) {
            while (fighters.MoveNext()) {
				IFighterState u = fighters.Current;
				if (u.FighterId.FighterType == FighterType.TROOP && u.FighterId.TroopType != TroopType.ZOMBIE_TYPE_BOSS ) {
					units.Add(u);
                }
            }
        }
		
        SetUnitCount(boss == null ? 0 : 1, units.Count);
        CreateUnits();

        for (int index = 0; index < GetUnitCount(); ++index) {
            if (index < bossUnitCount) {
                // fill boss.
                UIBossUnit bossItem = GetUnit(index).GetComponent<UIBossUnit>();
                if (bossItem != null) { 
                    bossItem.SetProtrait(boss.BossSpritePortrait);
				}
				else {
					// if bossItem fail.
					UICountUnit countItem = GetUnit (index).GetComponent<UICountUnit> ();
					if (countItem != null) {
						// set empty count and board.
						countItem.GetCount().gameObject.SetActive(false);
						countItem.GetBoard().color = armyUnitBoardColor;
					}
				}
			} else {
				IFighterState fighterState = units[index - bossUnitCount];
				
				// fill army.
				UIArmyUnit armyItem = GetUnit(index).GetComponent<UIArmyUnit>();
				
				if(armyItem != null) {
                    // Same fill as the army path, but type and level come from FighterId and the
                    // count from FightersCount.
                    ITroopLevelData data = _troopsProvider.GetTroopLevelData(fighterState.FighterId.TroopType, fighterState.FighterId.LevelIndex);
					if(armyItem != null) {
						if (data != null && data.Description != null && data.Description.SecondaryAsset != null && data.Description.SecondaryAsset.Id != null) {
							armyItem.GetPortrait().atlas = NGUIUtility.GetInstance().GetAtlas("AtlasCharacter");
							armyItem.GetPortrait().spriteName = data.Description.SecondaryAsset.Id;
							armyItem.GetLevel().SetRate(data.LevelIndex + 1);
						}
						armyItem.GetCount().text = fighterState.FightersCount.ToString();
						armyItem.GetBoard().color = armyUnitBoardColor;
					}
				}
				else {
					// if armyItem fail.
					UICountUnit countItem = GetUnit (index).GetComponent<UICountUnit> ();
					if (countItem != null) {
						// set text.
						countItem.GetIcon().gameObject.SetActive(false);
						countItem.GetBoard().color = armyUnitBoardColor;
						countItem.GetCount().text = "-" + fighterState.FightersCount.ToString();
					}
				}
				
            }
        }
		
        // release.
		units.Clear();
		units = null;
	}

    /// <summary>
    /// Each child is reparented to the temporary holder before Destroy because Destroy takes effect
    /// later in the frame; detaching drops childCount at once so the loop ends. With no NGUIUtility
    /// instance it returns and the children stay in place.
    /// </summary>
    public void Clear() {
		while(root.childCount > 0) {
            Transform item = root.GetChild(0);
			if(null == NGUIUtility.GetInstance()) {
				return;
			}
            item.parent = NGUIUtility.GetInstance().GetTemporary();
            Destroy(item.gameObject);
        }
    }
    
    public void Update() {
    }

    // destroy..
    public void OnDestroy() {
        // Removes the cards when this object is destroyed.
        this.Clear();
    }
    #endregion
}
