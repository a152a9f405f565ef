using System;
using Com.NordeVo.Core.Event;
using UnityEngine;

namespace Soldera.Map.FpsCheck
{
    public interface IFpsCheck : IDisposable, IEventDispatcher
    {
        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start();

        /// <summary>
        /// Stop the specified Game data is ready.
        /// </summary>
        /// <param name="forceDataIsReady">If set to <c>true</c> [use the upcall results directly].</param>
        void Stop(bool forceDataIsReady = false);

        void Update();

        /// <summary>
        /// Debug overlay drawn inside the given rect.
        /// </summary>
        void DevOnGui(Rect rect);
    }

}
