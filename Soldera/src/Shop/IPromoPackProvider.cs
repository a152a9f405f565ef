/*
 * Reports the starter pack's availability, whether it was bought, its pass, and UTC end timestamps
 * for the pack and the pass. It can also record that the pack view appeared and finalize a bought
 * pack.
 */
using System;
using Com.NordeVo.Core.Event;
using SOLDERA.Timer;

namespace Shop
{
    public interface IPromoPackProvider : IDisposable, IEventDispatcher
    {
        // for trade window
        IStarterPack StarterPack { get; }

        bool IsStarterPackAvailable { get; }

        bool HasBoughtStartedPack { get; }
        bool HasStarterPackPass { get; }
        long StarterPackEndTimestampUtc { get; }
        long StarterPackPassEndTimestampUtc { get; }

        long LastStarterPackViewApparition { get; }

        void NotifyStarterPackViewHasAppeared();

        void FinalizeBoughtStarterPack();
    }
}
