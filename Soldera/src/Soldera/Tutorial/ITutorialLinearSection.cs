/*
 * A tutorial section with a type, index, completion flag and text. Its steps are available by
 * enumerator, count, index or type.
 */
using System;
using Com.NordeVo.Calls.Dto;

namespace SOLDERA.Tutorial
{
    public interface ITutorialLinearSection
    {
        TutorialsLinearSectionType Type { get; }
        bool IsComplete { get; }
        int Index { get; }

        System.Collections.Generic.IEnumerator<ITutorialLinearStep> GetSteps();
        int StepsCount { get; }
        ITutorialLinearStep GetStep(int index);
        ITutorialLinearStep GetStep(TutorialsLinearStepType stepType);

        string Text { get; }
    }
}
