using System;

namespace Soldera.Utils
{
    // Just for Pool instantiation
    public interface IPoolable : IDisposable
    {
        /// <summary>
        /// Called before an instance is reused from the pool.
        /// </summary>
        void Reset();
    }
}
