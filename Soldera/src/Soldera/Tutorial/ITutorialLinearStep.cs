/*
 * A tutorial step with a type, completion flag, text and owning section. It has two indexes, one
 * within that section and one global.
 */
using System;
using Com.NordeVo.Calls.Dto;

namespace SOLDERA.Tutorial
{
    public interface ITutorialLinearStep
    {
        TutorialsLinearStepType Type { get; }

        bool IsComplete { get; }
        int IndexInSection { get; }
        int IndexInGlobal { get; }

        string Text { get; }
        ITutorialLinearSection Section { get; }
    }
}
