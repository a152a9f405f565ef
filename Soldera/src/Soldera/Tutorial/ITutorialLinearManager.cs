/*
 * Adds writes to a linear tutorial: marking a step type complete, which returns a bool, and
 * marking the tutorial as started.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace SOLDERA.Tutorial
{
    public interface ITutorialLinearManager : IDisposable, IEventDispatcher, ITutorialLinearProvider
    {
        bool LinearSetStepComplete( TutorialsLinearStepType completeStepType );
        void SetLinearTutoStarted();
    }

}
