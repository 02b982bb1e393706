/*
 * Wraps a List<T> so that every call from any thread runs under one reader-writer lock. Queries
 * take the shared read lock, so many can run at once, while anything that changes the list takes
 * the exclusive write lock. Each public method holds the lock only for the single inner-list call
 * it forwards, so a sequence such as Count followed by RemoveAt is not atomic; AddIfNotExist joins
 * a check and an add inside one lock. Enumeration copies the list under the read lock and then
 * yields from the copy, so a loop never sees, and is never broken by, changes made while it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Collections.ObjectModel;

namespace MessageManagerDataSource.Common.Collections.Threaded
{
    /// <summary>
    /// Implements ICollection&lt;T&gt; plus most of the List&lt;T&gt; surface. Every member body
    /// follows the same pattern: enter _LockList, forward to _MtList inside try, and release in
    /// finally, so an exception thrown by the inner list never leaves the lock held.
    /// </summary>
    public class TList<T> : ICollection<T>
    {
        /// <summary>
        /// Every method reaches this inner list only between an Enter and the matching Exit of
        /// _LockList.
        /// </summary>
        private readonly List<T> _MtList;
        /// <summary>
        /// The disposal flag is kept as an int, 0 or 1, because Thread.VolatileRead and
        /// VolatileWrite have int overloads but no bool one.
        /// </summary>
        private int _MDisposed;

        /// <summary>
        /// Reads and writes of the flag go through volatile operations, so a value set on one
        /// thread is seen by other threads without a lock.
        /// </summary>
        private bool Disposed
        {
            get { return (Thread.VolatileRead(ref _MDisposed) == 1); }
            set { Thread.VolatileWrite(ref _MDisposed, value ? 1 : 0); }
        }


        /// <summary>
        /// Created with the default no-recursion policy, so a thread that already holds this lock
        /// and enters it again gets LockRecursionException. A predicate, converter, comparer or
        /// action passed in that calls back into the same TList therefore throws instead of
        /// deadlocking.
        /// </summary>
        private readonly ReaderWriterLockSlim _LockList = new ReaderWriterLockSlim();

        public TList()
        {
            // Starts empty with List<T>'s default capacity and grows as items are added.
            _MtList = new List<T>();
        }


        /// <summary>
        /// Inits the TList with a given default capacity.
        /// </summary>
        /// <param name="capacity">The capacity.</param>
        public TList(int capacity)
        {
            // A negative capacity makes the List<T> constructor throw ArgumentOutOfRangeException.
            _MtList = new List<T>(capacity);
        }


        /// <summary>
        /// Inits the TList with all the items of a collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public TList(IEnumerable<T> collection)
        {
            // The items are copied once here, so later changes to the source collection don't
            // reach this list; a null collection throws ArgumentNullException from List<T>.
            _MtList = new List<T>(collection);
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// Returns a T-safe enumerator based on a clone of the initial container
        /// to avoid an InvalidOperationException that would happen if the enumerator is directly
        /// made out of the container.
        /// </summary>
        /// <returns> An collection enumerator that can safely 
        /// be used to enumerate the resource it comes from. </returns>
        public IEnumerator GetEnumerator()
        {

            // This is an iterator method, so nothing runs until the first MoveNext; the lock and
            // the copy happen then, not when GetEnumerator is called. A foreach over a variable
            // typed TList<T> binds to this public method and sees elements as object; code holding
            // an IEnumerable<T> reaches the typed enumerator below.
            _LockList.EnterReadLock();

            List<T> localList;
            try
            {
                // The snapshot costs an O(n) copy per enumeration. In return the loop below runs
                // without the lock, so the caller's loop body may add or remove items, which
                // List<T>'s own enumerator would reject with InvalidOperationException.
                localList = new List<T>(_MtList);
            }
            finally
            {
                _LockList.ExitReadLock();
            }

            // Items come from the snapshot: an item removed after the copy is still yielded, and
            // one added after it is not.
            foreach (var item in localList)
                yield return item;
        }


        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// Returns a T-safe enumerator based on a clone of the initial container
        /// to avoid an InvalidOperationException that would happen if the enumerator is directly
        /// made out of the container.
        /// </summary>
        /// <returns> An enumerator that can be used to iterate
        /// through the collection. </returns>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {

            // Uses the same deferred snapshot as the non-generic enumerator; LINQ and any code
            // holding an IEnumerable<T> or ICollection<T> reference use this one.
            _LockList.EnterReadLock();

            List<T> localList;
            try
            {
                localList = new List<T>(_MtList);
            }
            finally
            {
                _LockList.ExitReadLock();
            }

            foreach (var item in localList)
                yield return item;
        }


        /// <summary>
        /// Releases the lock, sets the disposal flag and suppresses finalization; a second call
        /// does nothing more because Dispose(bool) returns early once the flag is set.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeat calls, whether from Dispose or the finalizer, stop here once the flag is 1.
            if (Disposed) return;

            if (disposing)
            {
                _LockList.Dispose();
            }

            Disposed = true;
        }


        /// <summary>
        /// The finalizer passes false, so only the flag changes.
        /// </summary>
        ~TList()
        {
            Dispose(false);
        }




        #region IEnumerable Members

        /// <summary>
        /// Adds an item to the lIst.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(T item)
        {
            // The write lock waits until every current reader and writer has left, then appends.
            // When the backing array is full, List<T> doubles it, for example from capacity 4 to 8
            // on the fifth item.
            _LockList.EnterWriteLock();
            try
            {
                _MtList.Add(item);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Adds multiple items to the list.
        /// </summary>
        /// <param name="collection">The collection of items to add to the list.</param>
        public void AddRange(IEnumerable<T> collection)
        {
            // All items are appended in one write-locked step, so readers see either none of them
            // or all of them. A null collection throws ArgumentNullException and the finally still
            // releases the lock. Passing this TList itself, or a lazy sequence that reads it,
            // throws LockRecursionException because counting or enumerating it re-enters the lock.
            _LockList.EnterWriteLock();
            try
            {
                _MtList.AddRange(collection);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }

        }

        /// <summary>
        /// Adds an item to the lIst if it doesn't already exists
        /// </summary>
        /// <param name="item">The item to add.</param>
        /// <returns>True if the item was added.</returns>
        /// <remarks>If it didn't already exists it is added in a single atomic operation.</remarks>
        public bool AddIfNotExist(T item)
        {
            // Example: two threads both call AddIfNotExist(7) on an empty list. One gets true; the
            // other waits for the write lock, then finds 7 and gets false. Contains uses
            // EqualityComparer<T>.Default and scans the whole list, so each call costs O(n) while
            // every other thread is blocked.
            _LockList.EnterWriteLock();
            try
            {
                //This first test checks if already exists but the goal is to make the Contains+Add a single atomic operation
                //from the user point of view

                if (_MtList.Contains(item)) return false;

                _MtList.Add(item);
                return true;
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Returns a read only wrapper for current collection.
        /// </summary>
        public ReadOnlyCollection<T> AsReadOnly()
        {
            // The returned ReadOnlyCollection wraps the inner list itself, not a copy, so it shows
            // later changes made through this TList.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.AsReadOnly();
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Uses a binary search to find and return the index of the object within the lIst.
        /// </summary>
        /// <param name="item">The item to find.</param>
        /// <returns>The index of the item.</returns>
        public int BinarySearch(T item)
        {
            // The list must already be sorted by the default comparer, or the result has no
            // meaning. A miss returns the bitwise complement of the index where the item would go:
            // in [1, 3, 5], searching 4 gives ~2 = -3. Sort and BinarySearch take the lock
            // separately, so the order must not be changed by another thread between them.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.BinarySearch(item);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Uses a binary search to find and return the index of the object within the lIst.
        /// </summary>
        /// <param name="item">The item to find.</param>
        /// <param name="comparer">The implementation to use when comparing elements, or null to use the default comparer.</param>
        /// <returns>The index of the item.</returns>
        public int BinarySearch(T item, IComparer<T> comparer)
        {
            // A null comparer falls back to Comparer<T>.Default; the list must be sorted by the
            // same comparer used here.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.BinarySearch(item, comparer);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Searches a range of elements in the sorted lIst for an element using the specified comparer and returns the zero-based index of the element.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range to search.</param>
        /// <param name="count">The length of the range to search.</param>
        /// <param name="item">The item to find.</param>
        /// <param name="comparer">The comparer to use for comparing.</param>
        /// <returns>The index of the item within the collection</returns>
        public int BinarySearch(int index, int count, T item, IComparer<T> comparer)
        {
            // Looks only at indices index through index+count-1, which must lie inside the list,
            // otherwise List<T> throws. With index 2 and count 3 on a 6-item list, it searches
            // indices 2, 3 and 4.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.BinarySearch(index, count, item, comparer);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Gets or sets the capacity.
        /// </summary>
        /// <value>The capacity.</value>
        public int Capacity
        {
            get
            {

                _LockList.EnterReadLock();
                try
                {
                    return _MtList.Capacity;
                }
                finally
                {
                    _LockList.ExitReadLock();
                }
            }
            set
            {
                // Setting a value below Count makes List<T> throw ArgumentOutOfRangeException, and
                // the finally still releases the write lock; any other new value reallocates the
                // backing array.
                _LockList.EnterWriteLock();
                try
                {
                    _MtList.Capacity = value;
                }
                finally
                {
                    _LockList.ExitWriteLock();
                }
            }
        }
	
        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // Clear keeps the current capacity; calling TrimExcess afterwards releases the unused
            // array space.
            _LockList.EnterWriteLock();
            try{
                _MtList.Clear();
            }
            finally{
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Checks whether the item is within the collection.
        /// </summary>
        /// <param name="item">The item to locate.</param>
        /// <returns>True if the collection contains the item.</returns>
        public bool Contains(T item)
        {
            // The answer can be stale as soon as the lock is released, so use AddIfNotExist when
            // this check has to guard an add.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.Contains(item);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Converts all items within the list.
        /// </summary>
        /// <typeparam name="TOutput">The type of the output.</typeparam>
        /// <param name="converter">The converter.</param>
        public List<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter)
        {
            // The converter runs for every item while the read lock is held, so other readers go
            // on but writers wait until it finishes. The returned List<TOutput> is new and is not
            // guarded by this lock.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.ConvertAll(converter);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Copies all items within the list.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            // Throws ArgumentException when arrayIndex + Count exceeds the array length: 3 items
            // copied into a length-4 array at index 2 need 5 slots. Count can change between
            // reading it and calling this, so ToArray sizes the result itself.
            _LockList.EnterReadLock();
            try
            {
                _MtList.CopyTo(array, arrayIndex);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Gets the number of elements contained in this instance.
        /// </summary>
        /// <returns>
        /// The number of elements contained in this instance.
        /// </returns>
        public int Count
        {
            get
            {
                _LockList.EnterReadLock();
                try
                {
                    return _MtList.Count;
                }
                finally
                {
                    _LockList.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Checks if there is any item within the collection that matches the predicate.
        /// </summary>
        /// <param name="match">The predicate to use as search.</param>
        /// <returns>True if is there is a match.</returns>
        public bool Exists(Predicate<T> match)
        {
            // Stops at the first match; an empty list gives false.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.Exists(match);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Searches an element that matches the conditions defined by the specified predicate, and returns the first occurrence within the entire list.
        /// </summary>
        /// <param name="match">The predicate to use in the search.</param>
        /// <returns>The object that is found by the search.</returns>
        public T Find(Predicate<T> match)
        {
            // Returns default(T) when nothing matches, and for value types that can't be told
            // apart from a stored default value; FindIndex returns -1 instead.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.Find(match);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Retrieves all the elements that match the conditions defined by the specified proescate.
        /// </summary>
        /// <param name="match">The predicate to use in the search.</param>
        /// <returns>A list containing all the matching elements.</returns>
        public List<T> FindAll(Predicate<T> match)
        {
            // The result is a new list holding the same item references, so adding to or removing
            // from it does not affect this TList.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.FindAll(match);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Searches for an element that matches the conditions defined by the specified predicate, and returns the zero-based index of the first occurrence within the entire list.
        /// </summary>
        /// <param name="match">The predicate to use in the search.</param>
        /// <returns>The index of the found match, -1 if not found.</returns>
        public int FindIndex(Predicate<T> match)
        {
            _LockList.EnterReadLock();
            try
            {
                return _MtList.FindIndex(match);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Searches for an element that matches the conditions defined by the specified predicate, and returns the zero-based index of the first occurrence within the range of elements in the lIst that extends from the specified index to the last element.
        /// </summary>
        /// <param name="startIndex">The zero-based starting index of the search.</param>
        /// <param name="match">The predicate to use in the search.</param>
        /// <returns>The index of the found match, -1 if not found.</returns>
        public int FindIndex(int startIndex, Predicate<T> match)
        {
            // Searches from startIndex to the end. A startIndex equal to Count is allowed and
            // gives -1; a larger one throws ArgumentOutOfRangeException.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.FindIndex(startIndex, match);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Searches for an element that matches the conditions defined by the specified predicate, and returns the zero-based index of the first occurrence within the range of elements in the lIst that starts at the specified index and contains the specified number of elements.
        /// </summary>
        /// <param name="startIndex">The zero-based starting index of the search.</param>
        /// <param name="count">The length of the range to search for a match.</param>
        /// <param name="match">The predicate to use in the search.</param>
        /// <returns>The index of the found match, -1 if not found.</returns>
        public int FindIndex(int startIndex, int count, Predicate<T> match)
        {
            // The range is startIndex through startIndex+count-1: startIndex 1 and count 2 check
            // indices 1 and 2.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.FindIndex(startIndex, count, match);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Searches for the last element that matches the conditions defined by the specified predicate within the entire list.
        /// </summary>
        /// <param name="match">The predicate to use in the search.</param>
        /// <returns>The last element found, default(T) if not found.</returns>
        public T FindLast(Predicate<T> match)
        {
            // Scans from the end, so when two items match, the one at the higher index is
            // returned; no match gives default(T).
            _LockList.EnterReadLock();
            try
            {
                return _MtList.FindLast(match);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Searches for an element that matches the conditions defined by the specified predicate, and returns the zero-based index of the last occurrence within the entire list.
        /// </summary>
        /// <param name="match">The predicate to use in the search.</param>
        /// <returns>The index of the last found match, -1 if not found.</returns>
        public int FindLastIndex(Predicate<T> match)
        {
            _LockList.EnterReadLock();
            try
            {
                return _MtList.FindLastIndex(match);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Searches for an element that matches the conditions defined by the specified predicate, and returns the zero-based index of the last occurrence within the range of elements in the lIst that extends from the first element to the specified index.
        /// </summary>
        /// <param name="startIndex">The zero-based starting of the search.</param>
        /// <param name="match">The predicate to use in the search.</param>
        /// <returns>The index of the last found match, -1 if not found.</returns>
        public int FindLastIndex(int startIndex, Predicate<T> match)
        {
            // Searches backward from startIndex down to 0: on a 5-item list, startIndex 2 checks
            // indices 2, 1 and 0.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.FindLastIndex(startIndex, match);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Searches backwards for an element that matches the predicate within the range of elements that ends at the specified index and contains the specified number of elements.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="count">The count.</param>
        /// <param name="match">The match.</param>
        /// <returns>The index of the last found match, -1 if not found.</returns>
        public int FindLastIndex(int startIndex, int count, Predicate<T> match)
        {
            // The range ends at startIndex and runs count items backward: startIndex 4 and count 2
            // check indices 4 and 3.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.FindLastIndex(startIndex, count, match);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Executes the specified action on each element of the current list.
        /// </summary>
        /// <param name="action">The action to execute on each element.</param>
        public void ForEach(Action<T> action)
        {
            // Holds the write lock, so the action runs with no other reader or writer active. It
            // may change the state of the items themselves, but any call back into this TList
            // throws LockRecursionException.
            _LockList.EnterWriteLock();
            try
            {
                _MtList.ForEach(action);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Retrieves a copy of a range of elements of the list.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="count">The count.</param>
        /// <returns>A list containing the elements of the range.</returns>
        public List<T> GetRange(int index, int count)
        {
            _LockList.EnterReadLock();
            try
            {
                // Returns a shallow copy of indices index through index+count-1 as a new List<T>:
                // index 1 and count 2 on [a, b, c, d] give [b, c].
                return _MtList.GetRange(index, count);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Locates the index of a given item within the list.
        /// </summary>
        /// <param name="item">The item to locate.</param>
        /// <returns>The index.</returns>
        public int IndexOf(T item)
        {
            _LockList.EnterReadLock();
            try
            {
                // Returns only the first equal item's index, or -1 when there is none.
                return _MtList.IndexOf(item);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Locates the index of a given item within the list, using the specified index as start.
        /// </summary>
        /// <param name="item">The item to locate.</param>
        /// <param name="index">The index to use as start.</param>
        /// <returns>The index.</returns>
        public int IndexOf(T item, int index)
        {
            _LockList.EnterReadLock();
            try
            {
                // Searches from index to the end of the list.
                return _MtList.IndexOf(item, index);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Locates the index of a given item within the list.
        /// </summary>
        /// <param name="item">The item to locate.</param>
        /// <param name="index">The index to start the search from.</param>
        /// <param name="count">The number of elements to search.</param>
        /// <returns>-1 if not found, else the index of the item within the list.</returns>
        public int IndexOf(T item, int index, int count)
        {
            _LockList.EnterReadLock();
            try
            {
                // Searches indices index through index+count-1.
                return _MtList.IndexOf(item, index, count);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Inserts an item to the lIst at a given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        public void Insert(int index, T item)
        {
            // index may be from 0 to Count, and Count appends. Later items shift up by one, an
            // O(n) move: inserting x at 1 in [a, b] gives [a, x, b].
            _LockList.EnterWriteLock();
            try
            {
                _MtList.Insert(index, item);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Inserts the range of items within the lIst at a given index.
        /// </summary>
        /// <param name="index">The index to start the insert from.</param>
        /// <param name="range">The items.</param>
        public void InsertRange(int index, IEnumerable<T> range)
        {
            // All items go in as one write-locked step. As with AddRange, passing this same TList
            // re-enters the lock and throws.
            _LockList.EnterWriteLock();
            try
            {
                _MtList.InsertRange(index, range);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        #endregion

        #region ICollection<T> Members

        
        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadOnly
        {
            // Always false, because every mutating method is open to callers.
            get { return false; }
        }


        /// <summary>
        /// Locates the last index of a given item within the list.
        /// </summary>
        /// <param name="item">The item to locate.</param>
        /// <returns>The last index.</returns>
        public int LastIndexOf(T item)
        {
            // Returns the highest index of an equal item, or -1.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.LastIndexOf(item);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Locates the last index of a given item within the list.
        /// </summary>
        /// <param name="item">The item to locate.</param>
        /// <param name="index">The index to use as start.</param>
        /// <returns>The last index.</returns>
        public int LastIndexOf(T item, int index)
        {
            // Searches backward from index to 0: in [a, b, a], LastIndexOf(a, 1) gives 0.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.LastIndexOf(item, index);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }

        /// <summary>
        /// Locates the last index of a given item within the list.
        /// </summary>
        /// <param name="item">The item to locate.</param>
        /// <param name="index">The index.</param>
        /// <param name="count">The count.</param>
        /// <returns>The last index.</returns>
        public int LastIndexOf(T item, int index, int count)
        {
            // The backward range ends at index and covers count items: index 5 and count 3 check
            // 5, 4 and 3.
            _LockList.EnterReadLock();
            try
            {
                return _MtList.LastIndexOf(item, index, count);
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }
        #endregion

        /// <summary>
        /// Removes a given item from the lIst.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>True if the item was removed properly.</returns>
        public bool Remove(T item)
        {
            // Removes only the first equal item, so a duplicate further on stays; false means
            // nothing matched.
            _LockList.EnterWriteLock();
            try
            {
                return _MtList.Remove(item);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Removes all the items that match the conditions of the specified match.
        /// </summary>
        /// <param name="match">The match to use to determine the items to remove.</param>
        /// <returns>Total number of items removed.</returns>
        public int RemoveAll(Predicate<T> match)
        {
            // The predicate runs on every item under the write lock, and the method returns how
            // many were removed: removing evens from [1, 2, 3, 4] returns 2 and leaves [1, 3].
            _LockList.EnterWriteLock();
            try
            {
                return _MtList.RemoveAll(match);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }


        /// <summary>
        /// Removes the item at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            // index must be below Count, otherwise List<T> throws ArgumentOutOfRangeException;
            // later items shift down by one.
            _LockList.EnterWriteLock();
            try
            {
                _MtList.RemoveAt(index);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Removes the range from the lIst.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range of elements to remove.</param>
        /// <param name="count">The number of elemnets to remove.</param>
        public void RemoveRange(int index, int count)
        {
            // Removes indices index through index+count-1: index 1 and count 2 on [a, b, c, d]
            // leave [a, d].
            _LockList.EnterWriteLock();
            try
            {
                _MtList.RemoveRange(index, count);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Reverses the elements in the entire list.
        /// </summary>
        public void Reverse()
        {
            _LockList.EnterWriteLock();
            try
            {
                _MtList.Reverse();
            }
            finally
            {
                _LockList.ExitWriteLock();
            }

        }

        /// <summary>
        /// Reverses the order of the elements in the specified range.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range to reverse.</param>
        /// <param name="count">The number of elements in the range to reverse.</param>
        public void Reverse(int index, int count)
        {
            // Reverses only the given span: index 1 and count 2 turn [a, b, c, d] into [a, c, b,
            // d].
            _LockList.EnterWriteLock();
            try
            {
                _MtList.Reverse(index, count);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }


        /// <summary>
        /// Sorts the elements in the entire list using the default comparer.
        /// </summary>
        public void Sort()
        {
            // The default comparer needs T to implement IComparable<T> or IComparable, otherwise
            // InvalidOperationException. The sort is not stable, so equal items may change their
            // relative order.
            _LockList.EnterWriteLock();
            try
            {
                _MtList.Sort();
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Sorts the elements in the entire list using the specified comparer.
        /// </summary>
        /// <param name="comparison">The comparer to use, or null to use the default comparer.</param>
        public void Sort(Comparison<T> comparison)
        {
            _LockList.EnterWriteLock();
            try
            {
                // The comparison runs while the write lock is held; BinarySearch finds items
                // afterwards only if its comparer orders them the same way.
                _MtList.Sort(comparison);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Sorts the elements in the entire list using the specified comparer.
        /// </summary>
        /// <param name="comparer">The comparer to use, or null to use the default comparer.</param>
        public void Sort(IComparer<T> comparer)
        {
            _LockList.EnterWriteLock();
            try
            {
                _MtList.Sort(comparer);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Sorts the elements in the specified range with the specified comparer.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range to sort.</param>
        /// <param name="count">he number of elements in the range to sort.</param>
        /// <param name="comparer">The comparer to use, or null to use the default comparer.</param>
        public void Sort(int index, int count, IComparer<T> comparer)
        {
            _LockList.EnterWriteLock();
            try
            {
                // Sorts only indices index through index+count-1 and leaves the rest of the list
                // in place.
                _MtList.Sort(index, count, comparer);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }

        /// <summary>
        /// Returns an array containing all the items in the lIst.
        /// </summary>
        /// <returns>An array containing al the elements.</returns>
        public T[] ToArray()
        {
            _LockList.EnterReadLock();
            try
            {
                // The new array is independent of the lock, so the caller can index it freely
                // while other threads change the list.
                return _MtList.ToArray();
            }
            finally
            {
                _LockList.ExitReadLock();
            }
        }


        /// <summary>
        /// Sets the capacity to the actual number of elements in the list, if that number is less than a threshold value.
        /// </summary>
        public void TrimExcess()
        {
            _LockList.EnterWriteLock();
            try
            {
                // List<T> shrinks the array only when Count is under about 90% of Capacity, so a
                // nearly full list keeps its size.
                _MtList.TrimExcess();
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }


        /// <summary>
        /// Checks whether all the items of the collection match the predicate.
        /// </summary>
        /// <param name="match">The predicate to use.</param>
        /// <returns>True if all matches the predicate.</returns>
        public bool TrueForAll(Predicate<T> match)
        {
            _LockList.EnterWriteLock();
            try
            {
                // Stops at the first item that fails; an empty list returns true.
                return _MtList.TrueForAll(match);
            }
            finally
            {
                _LockList.ExitWriteLock();
            }
        }
    }
}
