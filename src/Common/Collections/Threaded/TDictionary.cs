/*
 * Wraps a Dictionary<TKey, TValue> so that every call from any thread runs under one
 * reader-writer lock, in the manner of TList. Keys, Values and enumeration return copies taken
 * under the read lock, so a loop over them survives an add or a remove from another thread.
 */
using System.Collections.Generic;
using System.Threading;

namespace MessageManagerDataSource.Common.Collections.Threaded
{
    /// <summary>
    /// A dictionary that can be shared between threads. Every member enters _LockDictionary,
    /// forwards to _MtDictionary inside try, and releases the lock in finally.
    /// </summary>
    public class TDictionary<TKey, TValue>
    {
        /// <summary>
        /// Reached only between an Enter and the matching Exit of _LockDictionary.
        /// </summary>
        private readonly Dictionary<TKey, TValue> _MtDictionary = new Dictionary<TKey, TValue>();

        private readonly ReaderWriterLockSlim _LockDictionary = new ReaderWriterLockSlim();

        #region Public Properties

        /// <summary>
        /// Gets the value of a key, which throws KeyNotFoundException when absent, or adds or
        /// replaces it.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                _LockDictionary.EnterReadLock();
                try
                {
                    return _MtDictionary[key];
                }
                finally
                {
                    _LockDictionary.ExitReadLock();
                }
            }
            set
            {
                _LockDictionary.EnterWriteLock();
                try
                {
                    _MtDictionary[key] = value;
                }
                finally
                {
                    _LockDictionary.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// A copy of the keys.
        /// </summary>
        public List<TKey> Keys
        {
            get
            {
                _LockDictionary.EnterReadLock();
                try
                {
                    return new List<TKey>(_MtDictionary.Keys);
                }
                finally
                {
                    _LockDictionary.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// A copy of the values.
        /// </summary>
        public List<TValue> Values
        {
            get
            {
                _LockDictionary.EnterReadLock();
                try
                {
                    return new List<TValue>(_MtDictionary.Values);
                }
                finally
                {
                    _LockDictionary.ExitReadLock();
                }
            }
        }

        #endregion

        #region Public Methods

        public bool ContainsKey(TKey key)
        {
            _LockDictionary.EnterReadLock();
            try
            {
                return _MtDictionary.ContainsKey(key);
            }
            finally
            {
                _LockDictionary.ExitReadLock();
            }
        }

        /// <summary>
        /// Removes a key; returns false when it was not there.
        /// </summary>
        public bool Remove(TKey key)
        {
            _LockDictionary.EnterWriteLock();
            try
            {
                return _MtDictionary.Remove(key);
            }
            finally
            {
                _LockDictionary.ExitWriteLock();
            }
        }

        /// <summary>
        /// Enumerates a copy of the pairs taken at the first MoveNext.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            List<KeyValuePair<TKey, TValue>> localList;
            _LockDictionary.EnterReadLock();
            try
            {
                localList = new List<KeyValuePair<TKey, TValue>>(_MtDictionary);
            }
            finally
            {
                _LockDictionary.ExitReadLock();
            }

            foreach (var item in localList)
                yield return item;
        }

        #endregion
    }
}
