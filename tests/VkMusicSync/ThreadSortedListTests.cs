using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VkMusicSync;
using Xunit;

namespace Tests.VkMusicSync
{
    public class ThreadSortedListTests
    {
        [Fact]
        public void AddRejectsADuplicateKeyWhileTheIndexerReplaces()
        {
            var list = new ThreadSortedList<int, string>();
            list.Add(1, "a");

            Assert.Throws<ArgumentException>(() => list.Add(1, "b"));
            list[1] = "c";
            // The indexer also inserts a key that is missing, unlike a read.
            list[2] = "d";

            Assert.Equal("c", list[1]);
            Assert.Equal(2, list.Count);
        }

        [Fact]
        public void ReadingAMissingKeyThrows()
        {
            var list = new ThreadSortedList<string, int>();

            Assert.Throws<KeyNotFoundException>(() => list["absent"]);
        }

        [Fact]
        public void ValuesIsASnapshotInKeyOrder()
        {
            var list = new ThreadSortedList<int, string>();
            list.Add(3, "c");
            list.Add(1, "a");
            list.Add(2, "b");

            // This copy is taken before the writes below and must keep the old order and contents.
            List<string> values = list.Values;
            list[1] = "z";
            list.Add(0, "y");

            Assert.Equal(new[] { "a", "b", "c" }, values);
            Assert.Equal(new[] { "y", "z", "b", "c" }, list.Values);
        }

        [Fact]
        public void AddsFromSeveralThreadsAllLand()
        {
            var list = new ThreadSortedList<int, int>();

            // Each of the 8 threads adds 500 keys that no other thread uses, so no Add fails as a
            // duplicate. A count of 4000 means no insert was lost.
            Parallel.For(0, 8, thread =>
            {
                for (int i = 0; i < 500; i++)
                {
                    list.Add(thread * 500 + i, i);
                }
            });

            Assert.Equal(4000, list.Count);
            // Key thread*500+i carries value i, so in key order each value is key % 500; for
            // example, key 1503 holds 3.
            Assert.Equal(Enumerable.Range(0, 4000).Select(k => k % 500), list.Values);
        }
    }
}
