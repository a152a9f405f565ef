/*
 * Read access to a linear tutorial made of sections that hold steps. It gives readiness, started
 * and complete flags, enumerators, and lookups by index or type. It also gives the current section
 * and step, the previous step, progress as doubles, counts, a welcome reward Transaction and the
 * tutorial id.
 */
using System;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;

namespace SOLDERA.Tutorial
{
    public interface ITutorialLinearProvider : IDisposable, IEventDispatcher
    {
        bool IsReady { get; }
        bool LinearIsComplete { get; }
        bool LinearHasBeenStarted { get; }

        // list of loop
        System.Collections.Generic.IEnumerator<ITutorialLinearSection> GetLinearSections();
        System.Collections.Generic.IEnumerator<ITutorialLinearStep> GetLinearSteps();

        // return first step if linear is not started, returns null if linear is complete
        ITutorialLinearSection LinearCurrentSection { get; }
        ITutorialLinearStep LinearCurrentStep { get; }
        ITutorialLinearStep LinearPreviousStep { get; }
        /// <summary>
        /// Steps are looked up here by global index and sections by section index. A section's own
        /// GetStep takes an index within that section.
        /// </summary>
        ITutorialLinearStep LinearGetStep( int stepGlobalIndex );
        ITutorialLinearStep LinearGetStep( TutorialsLinearStepType stepType );

        ITutorialLinearSection LinearGetSection( int sectionIndex );
        ITutorialLinearSection LinearGetSection( TutorialsLinearSectionType sectionType );

        double LinearProgressionInCurrentSection{ get; }
        double LinearProgressionInGlobal { get; }

        int LinearStepsCount { get; }
        int LinearSectionsCount { get; }

        Shop.Transaction LinearWelcomeReward { get; }

        TutorialId TutorialId { get; }
    }
}
