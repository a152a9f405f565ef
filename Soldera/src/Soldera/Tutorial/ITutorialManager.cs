using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using SOLDERA.Tutorial;
using Users;

namespace SOLDERA.Tutorial
{
    public interface ITutorialManager : ITutorialProvider, ITutorialLinearManager
    {
        /// <summary>
        /// Settable here, while it is read-only on the provider.
        /// </summary>
        bool HasSeenIntroCommroomSteps { get; set; }

        UserDataTutorial UserDataTutorial { get; }

        /// <summary>
        /// M05 : For call server when wallet is full
        /// </summary>
        void LinearCallServerNowIfNeeded ();

        /// <summary>
        /// M04 : Set the current started tutorial
        /// </summary>
        /// <param name="i_tutorialId">Current started tutorial.</param>
        void SetTutorialStarted ( TutorialId i_tutorialId );
    }
}
