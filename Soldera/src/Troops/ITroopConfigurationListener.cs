/*
 * Receives the result of confirming a configuration, with a CallError that defaults to null, and
 * the result of each recruit on a slot.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace Troops
{
	public interface ITroopConfigurationListener
	{
		void OnTroopConfigurationConfirmResult(TroopConfigurationConfirmResult result, CallError error = null);
		void OnTroopRecruitResult(ITroopConfigSlot slot, TroopConfigurationRecruitResult result);
	}
}
