/*
 * Fills the placeholders in a tutorial step's text just before it is shown. HandleEvent takes the
 * step from a TutorialEvent, and InitializeTutorialAssets chooses values from the tutorial id and
 * the step type: the player name, the troop capacity of the transport vehicle or of the selected
 * building, or the count of owned territories. It passes them with the step's raw text to the
 * localizer and writes the result back into the step. All values go through one StringParameters
 * field that is cleared after every call.
 */
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Tutorial;
using SOLDERA.Map;
using HQ;
using Shop;
using Users;
using Com.NordeVo.Localization;
using SOLDERA.Primitive;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using VehicleType = HQ.VehicleType;

namespace Shop
{
	public class CmdTutorialInitializeAssets : BasicController
	{
		private IUserLogicProvider _mUser;
		private IMapLogicProvider _mMap;
		private HQ.IHQInventoryProvider _mHQ;
		private LocalizationManager _mLocalizer;
		/// <summary>
		/// Shared buffer that is filled and then cleared within a single InitializeTutorialAssets
		/// call, so values never carry over from one step to the next.
		/// </summary>
		private StringParameters stringParameters = StringParameters.Create();

		public CmdTutorialInitializeAssets
		(
			ITutorialManager mTutorial,
			IUserLogicProvider mUser,
			IMapLogicProvider mMap,
			HQ.IHQInventoryProvider mHQ,
			LocalizationManager mLocalizer
		)
		{
			_mUser = mUser;
			_mMap = mMap;
			_mHQ = mHQ;
			_mLocalizer = mLocalizer;
		}

		public override void HandleEvent(string eventType, IEventData data)
		{
			if(data == null || !(data is TutorialEvent))
			{
				return;
			}
			
			TutorialEvent evt = (TutorialEvent)data;
			// The cast to the concrete TutorialLinearStep throws InvalidCastException if the event
			// carries a different step implementation; a null step passes the cast and is rejected
			// below.
			InitializeTutorialAssets(evt.LinearTutorial, (TutorialLinearStep)evt.LinearTutorialStep);
		}

		private void InitializeTutorialAssets(ITutorialLinearProvider linearTutorial, TutorialLinearStep linearTutorialStep)
		{
			if(linearTutorialStep == null)
			{
				return;
			}
			// Steps with no text have nothing to localize, so the localizer is skipped and the
			// step is left as it is.
			if(linearTutorialStep.Text == null || linearTutorialStep.Text.Length == 0)
			{
				return;
			}

			// The raw text is captured before the step's Text is overwritten further down.
			string text = linearTutorialStep.Text;
			if(linearTutorial.TutorialId == TutorialId.TUT_LINEAR_MAIN)
			{
				if(linearTutorialStep.Type == TutorialsLinearStepType.GRADE_REWARD)
				{
					stringParameters.AddValue(_mUser.UserName, 6);
				}
				else if(linearTutorialStep.Type == TutorialsLinearStepType.ATTACK_ZOMBIE)
				{
					ITerritory selectedTerritory = _mMap.SelectedTerritory;
					// The troop count is only supplied while the selected territory is a hostile
					// zone that has an owned transport vehicle; otherwise the text is localized
					// with no parameter at index 0.
					if(selectedTerritory != null && selectedTerritory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE)
					{
						HQ.IVehicleOwned transportVehicle = _mHQ.GetOwnedVehicle(VehicleType.TROOPS_TRANSPORT);
						if(transportVehicle != null)
						{
							stringParameters.AddValue(transportVehicle.TroopsMaxCount, 0);
						}
					}
				}
				else if(linearTutorialStep.Type == TutorialsLinearStepType.GET_CHEST)
				{
					stringParameters.AddValue(_mUser.UserName, 6);
				}
				else if(linearTutorialStep.Type == TutorialsLinearStepType.ASSIGN_UNITS)
				{
					ITerritory selectedTerritory = _mMap.SelectedTerritory;
					if(selectedTerritory != null && selectedTerritory.BuildingOwned != null)
					{
						stringParameters.AddValue(selectedTerritory.BuildingOwned.TroopsMaxCount, 0);
					}
				}
				else if(linearTutorialStep.Type == TutorialsLinearStepType.WAIT_FOR_FACTION)
				{
					stringParameters.AddValue(_mUser.UserName, 6);
				}
				else if(linearTutorialStep.Type == TutorialsLinearStepType.LEAVE_FACTION)
				{
					stringParameters.AddValue(_mUser.UserName, 6);
				}
			}
			else if(linearTutorial.TutorialId == TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK)
			{
				// For the league map unlock tutorial, every step receives the owned territory
				// count, whatever the step type.
				stringParameters.AddValue(_mMap.OwnedTerritoriesCount, 0);
			}
			
			// The localized string replaces the step's Text, so the original key is no longer on
			// the step after this call.
			linearTutorialStep.Text = _mLocalizer.GetLocalizedText(text, 
			                                                             stringParameters.GetParameters());
			// Clearing here empties the buffer for the next step.
			stringParameters.Clear();
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
