/*
 * Wraps a Dictionary so it can be changed while ApplyToAll is iterating it. While Locked, Add and
 * Remove are queued in toAdd and toRemove instead of touching the dictionary, and
 * ApplyBufferedChanges replays them once iteration ends. The indexer, ContainsKey and Count always
 * act on the live dictionary and ignore the queues, and Clear does nothing while locked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLDERA.Map.Utils;
using SOLDERA.Map.Sprite;

namespace SOLDERA.Map
{
    //--------------------------------
    public class ManagedDictionary<T, U>
    {
        private Dictionary<T, U> dictionary = new Dictionary<T, U>();
        private List<KeyValuePair<T, U>> toAdd = new List<KeyValuePair<T, U>>();
        private List<T> toRemove = new List<T>();

        public bool Locked { get; private set; }

        /// <summary>
        /// Not buffered: reads and writes go to the live dictionary whatever Locked is.
        /// </summary>
        public U this[T key]
        {
            get { return dictionary[key]; }
            set { dictionary[key] = value; }
        }

        public int Count { get { return dictionary.Count; } }

        public bool ContainsKey(T key)
        {
            return dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Returns true if the key is in the dictionary AND there is no pending remove operation for that key.
        /// </summary>
        public bool KeyNotBeingRemoved(T key)
        {
            return dictionary.ContainsKey(key) && !toRemove.Contains(key);
        }

        public bool HasBufferedChanges
        {
            get { return (toRemove.Count > 0) || (toAdd.Count> 0); }
        }

        public void Add(T key, U value)
        {
            // A queued pair whose key is already present is later skipped by ApplyBufferedChanges,
            // whereas an unlocked duplicate key makes Dictionary.Add throw.
            if (Locked == true) toAdd.Add(new KeyValuePair<T, U>(key, value));
            else dictionary.Add(key, value);
        }

        public void Remove(T key)
        {
            if (Locked == true)
            {
                toRemove.Add(key);
            }
            else dictionary.Remove(key);
        }

        public void Clear()
        {
            if (Locked == true) return;

            dictionary.Clear();
            toAdd.Clear();
            toRemove.Clear();
        }

        public void ApplyToAll(Action<U> applyFunction)
        {
            // Rejects a call made from inside applyFunction, so iteration never nests.
            if (Locked == true) { Debug.Log("Already applying to all"); return; }

            Locked = true;

            Loop.forEach(
                dictionary, 
                delegate(KeyValuePair<T, U> pair)
                {
                    applyFunction(pair.Value);
                }
            );

            Locked = false;

            // Buffered changes are applied only after Locked is false, so Add and Remove calls
            // made here act directly instead of queueing again.
            ApplyBufferedChanges(); // This is safe because Locked is set to false.
        }


        public void ApplyBufferedChanges()
        {
            // Removals run before additions, so Remove(k) followed by Add(k, v2) during one locked
            // pass leaves k mapped to v2; an Add for a key that stays present keeps the old value.
            for (int i = 0; i < toRemove.Count; ++i)
            {
                if (dictionary.ContainsKey(toRemove[i]))
                {
                    dictionary.Remove(toRemove[i]);
                }
            }

            for (int i = 0; i < toAdd.Count; ++i)
            {
                if (!dictionary.ContainsKey(toAdd[i].Key))
                {
                    dictionary.Add(toAdd[i].Key, toAdd[i].Value);
                }
            }

            toRemove.Clear();
            toAdd.Clear();
        }
    }
}
