/*
 * Mirrors a tutorial linear step DTO as a step type and a completion flag. FromDto keeps the
 * source DTO, and ToDto writes the current fields back into that same instance, creating a new DTO
 * only when none was kept.
 */
using Com.NordeVo.Calls.Dto;
using UnityEngine;

namespace Users
{
	public class UserDataTutorialLinearStep
	{
		public TutorialsLinearStepType StepType;
		public bool IsComplete;
		
		private UserTutorialDataLinearStep _dto;
		
		public UserDataTutorialLinearStep()
		{
			
		}
		
		public static UserDataTutorialLinearStep FromDto(UserTutorialDataLinearStep dto)
		{
			if (null == dto)
			{
				return null;
			}
			return new UserDataTutorialLinearStep()
			{
				IsComplete = dto.is_complete,
				StepType = dto.type,
				_dto = dto
			};
		}
		
		public UserTutorialDataLinearStep ToDto()
		{
			if (null == _dto)
			{
				_dto = new UserTutorialDataLinearStep();
			}
			_dto.is_complete = IsComplete;
			_dto.type = StepType;
			return _dto;
		}
	}
}
