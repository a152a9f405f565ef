using System;
using System.Collections.Generic;

namespace Soldera.Utils
{
    /// <summary>
    /// Hands out reusable instances: GetItem takes a free one or creates one, ResetItem resets an
    /// item and makes it free again. A max count of -1 leaves the pool unbounded; once the max is
    /// reached with no free item, GetItem returns null.
    /// </summary>
    public class ManagedPool<T> : IDisposable where T : class, IPoolable, new()
    {
        private readonly int _maxCount;
        private readonly List<T> _free = new List<T>();
        private readonly HashSet<T> _used = new HashSet<T>(ReferenceEqualityComparer.Instance);

        public ManagedPool() : this(-1)
        {
        }

        public ManagedPool(int maxCount)
        {
            _maxCount = maxCount;
        }

        public int TotalCount
        {
            get { return _free.Count + _used.Count; }
        }

        public int UsedCount
        {
            get { return _used.Count; }
        }

        public T GetItem()
        {
            T item;
            if (_free.Count > 0)
            {
                item = _free[_free.Count - 1];
                _free.RemoveAt(_free.Count - 1);
            }
            else if (_maxCount < 0 || TotalCount < _maxCount)
            {
                item = new T();
            }
            else
            {
                return null;
            }

            _used.Add(item);
            return item;
        }

        /// <summary>
        /// An item that is not in use from this pool (released twice, or never taken from it) is
        /// left alone.
        /// </summary>
        public void ResetItem(T item)
        {
            if (item == null || !_used.Remove(item))
            {
                return;
            }

            item.Reset();
            _free.Add(item);
        }

        /// <summary>
        /// Resets every item in use that the test accepts (all of them without a test) and returns
        /// them.
        /// </summary>
        public List<T> ResetAll(Func<T, bool> canReset = null)
        {
            List<T> reset = new List<T>();
            foreach (T item in _used)
            {
                if (canReset == null || canReset(item))
                {
                    reset.Add(item);
                }
            }

            for (int i = 0; i < reset.Count; ++i)
            {
                ResetItem(reset[i]);
            }
            return reset;
        }

        /// <summary>
        /// Disposes every item, free or in use. The pool is emptied first, so an item that releases
        /// itself while disposing is left alone.
        /// </summary>
        public void Dispose()
        {
            List<T> items = new List<T>(_used);
            items.AddRange(_free);
            _used.Clear();
            _free.Clear();

            for (int i = 0; i < items.Count; ++i)
            {
                items[i].Dispose();
            }
        }
    }
}
