/*
 * Checks the threaded collections on one thread and across threads: queue order and draining, a
 * dictionary snapshot that outlives removals made mid-loop, and a list that stays consistent when
 * it is changed while being enumerated or is shared by parallel workers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MessageManagerDataSource.Common.Collections.Threaded;
using Xunit;

namespace MessageManagerDataSource.Tests
{
    /// <summary>The rules of the threaded collections that the reader, writer and queues rest on.</summary>
    public class CollectionTests
    {
        [Fact]
        public void QueueIsFirstInFirstOutAndDequeueAllEmptiesInOrder()
        {
            var queue = new TQueue<int>();
            queue.Enqueue(1);
            queue.EnqueueAll(new TList<int> { 2, 3, 4 });
            Assert.Equal(1, queue.Peek());
            Assert.Equal(1, queue.Dequeue());
            var items = new List<int>();
            foreach (int item in queue) items.Add(item);
            Assert.Equal(new[] { 2, 3, 4 }, items);

            TList<int> all = queue.DequeueAll();
            Assert.Equal(new[] { 2, 3, 4 }, all.ToArray());
            Assert.Equal(0, queue.Count);
        }

        [Fact]
        public void DictionaryLoopSurvivesARemoveFromAnotherThread()
        {
            var dictionary = new TDictionary<string, int>();
            for (int i = 0; i < 100; i++) dictionary["k" + i] = i;

            var seen = new List<int>();
            // The copy is taken at the first MoveNext and the read lock is released before any
            // yield. The other thread's removals therefore neither deadlock the Wait nor shorten
            // the loop, and all 100 pairs are seen.
            foreach (KeyValuePair<string, int> item in dictionary)
            {
                if (item.Value == 0)
                    Task.Run(() => { for (int i = 50; i < 100; i++) dictionary.Remove("k" + i); }).Wait();
                seen.Add(item.Value);
            }

            Assert.Equal(100, seen.Count);
            Assert.Equal(50, dictionary.Keys.Count);
            Assert.False(dictionary.ContainsKey("k50"));
            // Dictionary order is not fixed, so the values are sorted before comparing.
            Assert.Equal(Enumerable.Range(0, 50), dictionary.Values.OrderBy(v => v));
        }

        [Fact]
        public void ListAddsOnceAndLosesNothingToConcurrentChanges()
        {
            var list = new TList<int>();
            Assert.True(list.AddIfNotExist(7));
            Assert.False(list.AddIfNotExist(7));

            // With only 7 in the list, the loop adds 8 and removes 7. The test expects 8 not to be
            // visited, leaving just [8].
            foreach (int item in list)
            {
                list.Add(item + 1);
                list.Remove(item);
            }
            Assert.Equal(new[] { 8 }, list.ToArray());

            list.Clear();
            for (int i = 0; i < 1000; i++) list.Add(i);
            // Worker t removes t, t+4, t+8 and so on, so the four workers split 0 to 999 with no
            // overlap.
            Parallel.For(0, 4, t => { for (int i = t; i < 1000; i += 4) list.Remove(i); });
            Assert.Equal(0, list.Count);
        }
    }
}
