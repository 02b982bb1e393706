/*
 * Wraps a Queue<T> so that every call from any thread runs under one reader-writer lock, in the
 * manner of TList. Queries take the shared read lock and changes take the exclusive write lock.
 * Enumeration copies the queue under the read lock and then yields from the copy, so a loop never
 * sees, and is never broken by, changes made while it runs.
 */
using System.Collections.Generic;
using System.Threading;

namespace MessageManagerDataSource.Common.Collections.Threaded
{
    /// <summary>
    /// A first-in, first-out queue that can be shared between threads. Every member enters
    /// _LockQueue, forwards to _MtQueue inside try, and releases the lock in finally.
    /// </summary>
    public class TQueue<T>
    {
        /// <summary>
        /// Reached only between an Enter and the matching Exit of _LockQueue.
        /// </summary>
        private readonly Queue<T> _MtQueue = new Queue<T>();

        private readonly ReaderWriterLockSlim _LockQueue = new ReaderWriterLockSlim();

        #region Public Methods

        /// <summary>
        /// Adds an item at the end of the queue.
        /// </summary>
        public void Enqueue(T item)
        {
            _LockQueue.EnterWriteLock();
            try
            {
                _MtQueue.Enqueue(item);
            }
            finally
            {
                _LockQueue.ExitWriteLock();
            }
        }

        /// <summary>
        /// Adds all the items of a collection, in its order, in one write-locked step.
        /// </summary>
        public void EnqueueAll(IEnumerable<T> collection)
        {
            _LockQueue.EnterWriteLock();
            try
            {
                foreach (T item in collection)
                    _MtQueue.Enqueue(item);
            }
            finally
            {
                _LockQueue.ExitWriteLock();
            }
        }

        /// <summary>
        /// Removes and returns the item at the head; an empty queue throws InvalidOperationException.
        /// </summary>
        public T Dequeue()
        {
            _LockQueue.EnterWriteLock();
            try
            {
                return _MtQueue.Dequeue();
            }
            finally
            {
                _LockQueue.ExitWriteLock();
            }
        }

        /// <summary>
        /// Removes every item and returns them in queue order, in one write-locked step.
        /// </summary>
        public TList<T> DequeueAll()
        {
            _LockQueue.EnterWriteLock();
            try
            {
                TList<T> items = new TList<T>(_MtQueue);
                _MtQueue.Clear();
                return items;
            }
            finally
            {
                _LockQueue.ExitWriteLock();
            }
        }

        /// <summary>
        /// Returns the item at the head without removing it; an empty queue throws
        /// InvalidOperationException.
        /// </summary>
        public T Peek()
        {
            _LockQueue.EnterReadLock();
            try
            {
                return _MtQueue.Peek();
            }
            finally
            {
                _LockQueue.ExitReadLock();
            }
        }

        /// <summary>
        /// The number of items in the queue.
        /// </summary>
        public int Count
        {
            get
            {
                _LockQueue.EnterReadLock();
                try
                {
                    return _MtQueue.Count;
                }
                finally
                {
                    _LockQueue.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Enumerates a copy of the queue, head first, taken at the first MoveNext.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            T[] localQueue;
            _LockQueue.EnterReadLock();
            try
            {
                localQueue = _MtQueue.ToArray();
            }
            finally
            {
                _LockQueue.ExitReadLock();
            }

            foreach (var item in localQueue)
                yield return item;
        }

        #endregion
    }
}
