/*
 * Confirmation bubble for creating a building on a zone. Load fills its labels from the localizer
 * and picks the message, lock state and count label from the shop's building-for-sale template,
 * the player's owned building count, the global maximum and the RV's upgrade level. Touching Build
 * or Later raises OnBuild or OnLater, but Build does nothing once the maximum count is reached. It
 * also acts as a TutorialPanel provider: during the main linear tutorial's building-creation step
 * it asks for hints and progress, points a 180-degree arrow at the Build button and hides Later.
 * It removes itself as a provider on destroy.
 */
using UnityEngine;

using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using SOLDERA.Map;
using HQ;
using SOLDERA.Tutorial;
using SOLDERA.Utility;

namespace SOLDERA.UI
{
	public class BubbleBuildingBuild : BubbleBasic, TutorialPanelProvider
	{
		public BubbleBuildingBuild.LaterCallback OnLater;
		public BubbleBuildingBuild.BuildCallback OnBuild;
		
		private Transform root;
		private Transform messageTransform;
		private Transform laterButtonTransform;
		private Transform buildButtonTransform;
		private UIColorState buildButtonColorState;
		private Transform buildingTransform;
		
		private Plugin plugin;
		private ILocalizer localizer;
		private IBuilding building;
		private IMapShopProvider mapShopProvider;
		private IHQInventoryProvider hqInventory;
		private IMapLogicManager mapLogicManager;
		private IHQDataProvider hqDataProvider;
		
		public override void Awake ()
		{
			base.Awake ();
			
			plugin = Plugin.Instance;
			// Collaborators are fetched once here, and Load uses them without null checks.
			localizer = plugin.GetGameActor<ILocalizer>();  
			mapShopProvider = plugin.GetGameActor<IMapShopProvider> ();
			hqInventory = plugin.GetGameActor<IHQInventoryProvider> ();
			mapLogicManager = plugin.GetGameActor<IMapLogicManager> ();
			hqDataProvider = plugin.GetGameActor<IHQDataProvider> ();
			
			root = gameObject.transform;
			
			// Children are found by these names, so the prefab's object names must match.
			messageTransform = NGUIUtility.GetInstance().Find(root, "Message");
			laterButtonTransform = NGUIUtility.GetInstance().Find(root, "LaterButton");
			buildButtonTransform = NGUIUtility.GetInstance().Find(root, "BuildButton");
			buildButtonColorState = buildButtonTransform.GetComponent<UIColorState>();
			buildingTransform = NGUIUtility.GetInstance().Find(root, "Building");
		}
		
		public override void Load ()
		{
			base.Load ();
			
			// The template is kept for the lock check in OnTouchBuild.
			building = mapShopProvider.BuildingForSaleTemplate;
			
			string strBuildingBuildRV = localizer.GetLocalizedText("BUBBLE_BUILDING_BUILD_TITLE", "CREATE A BUILDING");
			SetTitle(strBuildingBuildRV);
			
			// This text is replaced further down by messageStr.
			messageTransform.GetComponent<UILabel>().text = localizer.GetLocalizedText("BUBBLE_BUILDING_BUILD_DESCRIPTION", "Do you want to create a building on this zone?");
			
			laterButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_CANCEL", "CANCEL");
			
			buildButtonTransform.GetComponentInChildren<UILabel>().text = localizer.GetLocalizedText("BUTTON_BUILD", "BUILD");
			
			
			string messageStr = null;

			int ownedBuildingsCount = mapLogicManager.AllOwnedBuildingsCount;
			int globalMaxBuildingsCount = hqDataProvider.GlobalMaxBuildingsCount;
			
			// Locked for either reason, the Build button takes the lock colour state and the count
			// display is hidden.
			if (building.IsLocked || building.IsLockedBecauseOfMaxCountReached)
			{
				buildButtonColorState.SetState(UIColorState.State.Lock);
				
				IVehicleOwned vehicle = hqInventory.GetOwnedVehicle (VehicleType.RV);
				// The upgrade hint shows only when the player is below the global maximum and the
				// RV can level up. For example, 3 owned of 5 with an upgradable RV suggests
				// upgrading, while 5 of 5, or an RV at its last level, shows the max-count
				// message.
				if (ownedBuildingsCount < globalMaxBuildingsCount && vehicle.HasNextLevel)
				{
					messageStr = localizer.GetLocalizedText("BUBBLE_BUILDING_BUILD_CONSTRAINT_UPGRADE_RV", "Upgrade your RV to create more buildings!");
				}
				else
				{
					messageStr = localizer.GetLocalizedText("BUBBLE_BUILDING_BUILD_CONSTRAINT_REACH_MAX_COUNT", "You can't create more building. Take care of them!");
				}
				
				buildingTransform.gameObject.SetActive(false);
			}
			else
			{
				buildButtonColorState.SetState(UIColorState.State.Unlock);
				
				messageStr = localizer.GetLocalizedText("BUBBLE_BUILDING_BUILD_DESCRIPTION", "Do you want to create a building on this zone?");

				// Shows owned against allowed for this building, for example "2/4".
				string count = building.CurrentOwnedCount + "/" + building.MaxOwnedCount;
				buildingTransform.GetComponentInChildren<UILabel>().text = count;
			}
			
			messageTransform.GetComponent<UILabel>().text = messageStr;
			
			// Registers this bubble with TutorialPanel as a provider; OnDestroy removes it.
			TutorialPanel.Check(this);
			
			// During the main linear tutorial, the player cannot back out through Later.
			if (TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
			{
				laterButtonTransform.gameObject.SetActive(false);
			}
		}
		
		public void OnTouchLater(Transform button)
		{
			if (OnLater != null)
			{
				OnLater(this);
			}
		}
		
		public void OnTouchBuild(Transform button)
		{
			// Only the max-count lock blocks the callback here.
			if (building.IsLockedBecauseOfMaxCountReached)
			{
				return;
			}

			if (OnBuild != null)
			{
				OnBuild(this);
			}
		}

		public override void OnDestroy()
		{
			// Removes the registration made in Load before the callbacks are dropped.
			TutorialPanel.RemoveProvider(this);
			OnLater = null;
			OnBuild = null;

			base.OnDestroy();
		}

		public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
		{
			// Hints are requested only for this step of the main tutorial; every other case
			// returns null.
			if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.MAIN_BUILDING_OPEN_CREATION_BUBBLE)
			{
				return true;
			}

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
			// For the same step, the tutorial focus is the Build button.
			if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.MAIN_BUILDING_OPEN_CREATION_BUBBLE)
			{
				return buildButtonTransform;
			}

			return null;
		}
		
		public Map.Utils.ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step)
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
			if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.MAIN_BUILDING_OPEN_CREATION_BUBBLE)
			{
				// The tutorial arrow is rotated by 180 for that step.
				return 180;
			}
			
			return null;
		}
		
		public string GetArrowText(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}
		
		public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
		{
			// Progression is shown for the same step only.
			if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == Com.NordeVo.Calls.Dto.TutorialsLinearStepType.MAIN_BUILDING_OPEN_CREATION_BUBBLE)
			{
				return true;
			}
			
			return null;
		}
		
		public bool? GetMeetConditions (TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public bool? GetActionCallback(TutorialId id, ITutorialLinearStep step)
		{
			return null;
		}

		public void OnLoadTutorial(TutorialId id, ITutorialLinearStep step)
		{
			// nothing to do
		}
		
		public void OnChangeTutorialStep(TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep)
		{
			// nothing to do
		}
		
		public void OnCompleteTutorial(TutorialId id)
		{
			// nothing to do
		}

		public delegate void BuildCallback(Bubble bubble);

		public delegate void LaterCallback(Bubble bubble);
	}
}
