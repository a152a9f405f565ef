/*
 * Wraps a List<T> behind one private lock. Every operation locks, except when bypassLock is set
 * and the calling thread already holds the lock. That happens only when the call comes from inside
 * a ForEach or Apply callback, which run with bypassLock set. Other threads still see IsEntered as
 * false and take the lock normally. GetValues hands out a copy that can be read without the lock.
 */
using System;
using System.Collections.Generic;

namespace SOLDERA.Map.Utils
{
	/// <summary>. 
	/// Thread-safe collection class, offers a list with lock
	/// Implements IEnumerable in a not-thread safe way (reader has to use a "lock" and to get the list inside)
	/// </summary>
	public class ThreadSafeList<T>
	{
		//Member
		private List<T> list;
		/// <summary>
		/// Set only while the lock is held inside ForEach or Apply. Reset in finally blocks.
		/// </summary>
		private bool bypassLock = false;
		//Main lock
		private readonly object locker = new object();
		
		public ThreadSafeList()
		{
			list = new List<T>();
		}
		
		public ThreadSafeList(int capacity)
		{
			list = new List<T>(capacity);
		}
		
		public ThreadSafeList(IEnumerable<T> collection)
		{
			list = new List<T>(collection);
		}
		
		public int Count
		{
			get
			{
				// The bypass path applies only to calls nested inside ForEach or Apply on the same
				// thread.
				if (bypassLock && System.Threading.Monitor.IsEntered(locker))
				{
					return list.Count;
				}
				else
				{
					lock (locker)
					{
						return list.Count;
					}
				}
			}
		}
		
		public List<T> GetValues()
		{
			if (bypassLock && System.Threading.Monitor.IsEntered(locker))
			{
				// Returning a copy lets the caller iterate after the lock is released.
				return new List<T>(list);
			}
			else
			{
				lock (locker)
				{
					return new List<T>(list);
				}
			}
		}
		
		public bool Contains(T item)
		{
			if (bypassLock && System.Threading.Monitor.IsEntered(locker))
			{
				return list.Contains(item);
			}
			else
			{
				lock (locker)
				{
					return list.Contains(item);
				}
			}
		}
		
		public void Add(T item)
		{
			if (bypassLock && System.Threading.Monitor.IsEntered(locker))
			{
				list.Add(item);
			}
			else
			{
				lock (locker)
				{
					list.Add(item);
				}
			}
		}
		
		public bool Remove(T item)
		{
			if (bypassLock && System.Threading.Monitor.IsEntered(locker))
			{
				return list.Remove(item);
			}
			else
			{
				lock (locker)
				{
					return list.Remove(item);
				}
			}
		}
		
		public void RemoveAt(int index)
		{
			if (bypassLock && System.Threading.Monitor.IsEntered(locker))
			{
				list.RemoveAt(index);
			}
			else
			{
				lock (locker)
				{
					list.RemoveAt(index);
				}
			}
		}
		
		public void Clear()
		{
			if (bypassLock && System.Threading.Monitor.IsEntered(locker))
			{
				list.Clear();
			}
			else
			{
				lock (locker)
				{
					list.Clear();
				}
			}
		}
		
		public T Find(Predicate<T> match)
		{
			if (bypassLock && System.Threading.Monitor.IsEntered(locker))
			{
				return list.Find(match);
			}
			else
			{
				lock (locker)
				{
					return list.Find(match);
				}
			}
		}
		
		public void ForEach(Action<T> action)
		{
			if (bypassLock && System.Threading.Monitor.IsEntered(locker))
			{
				// Nested call: the outer call already holds the lock, and this path leaves
				// bypassLock for the outer finally to reset.
				list.ForEach(enumerator => action(enumerator));
			}
			else
			{
				lock (locker)
				{
					bypassLock = true;
					try
					{
						list.ForEach(enumerator => action(enumerator));
					}
					finally
					{
						// Resetting in finally keeps the flag from staying set when the action
						// throws.
						bypassLock = false;
					}
				}
			}
		}
		
		public void Apply(Action<List<T>> action)
		{
			if (bypassLock && System.Threading.Monitor.IsEntered(locker))
			{
				// The raw list is safe to touch only inside the callback; a reference kept past it
				// would be used without the lock.
				action(list);
			}
			else
			{
				lock (locker)
				{
					bypassLock = true;
					try
					{
						action(list);
					}
					finally
					{
						bypassLock = false;
					}
				}
			}
		}
	}
}
