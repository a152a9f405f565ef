/*
 * Holds the linear tutorial's flags and its current step. FromDto and UpdateWithDto copy values
 * from a DTO and keep a reference to it. ToDto then writes the current values back into that same
 * DTO object, or into a new one if none was kept.
 */
using Com.NordeVo.Calls.Dto;
using SOLDERA.Tutorial;

namespace Users
{
    public class UserDataTutorialLinear
    {
        public UserDataTutorialLinearStep	Step;
        public bool							IsLinearTotallyComplete;
        public bool							HasLinearBeenStarted;
        public bool							WasLinearCompletionSentToServer;

        private UserTutorialDataLinear _dto;

        /// <summary>
        /// Private, so FromDto is the only way to create an instance.
        /// </summary>
        private UserDataTutorialLinear()
        {
        }

        public static UserDataTutorialLinear FromDto(UserTutorialDataLinear dto)
        {
            UserDataTutorialLinear udTutorialLinear = new UserDataTutorialLinear();
            udTutorialLinear.UpdateWithDto(dto);

            return udTutorialLinear;
        }

        public void UpdateWithDto(UserTutorialDataLinear dto)
        {
            // A null dto leaves the fields as they are, which on a new instance means all flags
            // false and Step null.
            if (dto == null)
            {
                return;
            }

            IsLinearTotallyComplete = dto.is_complete;
            HasLinearBeenStarted = dto.has_been_started;
            Step = UserDataTutorialLinearStep.FromDto(dto.current_step);
            WasLinearCompletionSentToServer = dto.completion_was_sent;
            // Keeps the caller's DTO, so a later ToDto changes that object in place instead of
            // creating a new one.
            _dto = dto;
        }

        public UserTutorialDataLinear ToDto()
        {
            if (_dto == null)
            {
                _dto = new UserTutorialDataLinear();
            }
            _dto.is_complete = IsLinearTotallyComplete;
            _dto.has_been_started = HasLinearBeenStarted;
            // A null Step becomes a null current_step.
            _dto.current_step = (Step == null ? null : Step.ToDto());
            _dto.completion_was_sent = WasLinearCompletionSentToServer;

            return _dto;
        }
    }
}
