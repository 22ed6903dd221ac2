/*
 * Checks the engine's hash indexes, which file records under keys computed by a callback. The
 * multi index files a record under every key of the set its callback returns; the plain and unique
 * indexes file it under one key. UpdateObject recomputes the keys and moves the record from its
 * old keys to its new ones, and RemoveObject takes it out of the index.
 */
using System;
using System.Collections.Generic;
using engine.data;
using Xunit;

namespace Tests
{
    public class IndexTests
    {
        class Mon
        {
            public int Id;
            public HashSet<string> Tags;
        }

        [Fact]
        public void RecordsAreFiledFoundRefiledAndRemoved()
        {
            var byTag = new HashCallbackMultiIndex<string, Mon>(m => m.Tags);
            var byId = new HashCallbackIndex<int, Mon>((m, index) => m.Id);
            var a = new Mon { Id = 1, Tags = new HashSet<string> { "fire", "rare" } };
            var b = new Mon { Id = 2, Tags = new HashSet<string> { "fire" } };
            foreach (var m in new[] { a, b })
            {
                byTag.AddObject(m);
                byId.AddObject(m);
            }
            // Records sharing a key come back in the order they were added.
            Assert.Equal(new[] { a, b }, byTag.Search("fire"));
            Assert.Same(a, byId.Search(1));

            a.Id = 5;
            a.Tags = new HashSet<string> { "water" };
            // After the mutation, the update drops a from "fire", "rare" and id 1 and refiles it
            // under "water" and id 5.
            byTag.UpdateObject(a);
            byId.UpdateObject(a);
            Assert.Equal(new[] { b }, byTag.Search("fire"));
            // An unused key gives an empty result in the multi index, and null in the single-key
            // index.
            Assert.Empty(byTag.Search("rare"));
            Assert.Same(a, byTag.Search("water")[0]);
            Assert.Null(byId.Search(1));
            Assert.Same(a, byId.Search(5));

            byTag.RemoveObject(b);
            byId.RemoveObject(b);
            Assert.Empty(byTag.Search("fire"));
            Assert.Null(byId.Search(2));
            Assert.Same(a, byId.Search(5));
        }

        [Fact]
        public void UniqueIndexKeepsTheLastRecordOfAKey()
        {
            var byId = new HashUniqueCallbackIndex<int, Mon>((m, index) => m.Id);
            var first = new Mon { Id = 1 };
            var second = new Mon { Id = 1 };
            byId.AddObject(first);
            // A second record with the same key replaces the first in the unique index.
            byId.AddObject(second);
            Assert.Same(second, byId.Search(1));
            // first is no longer filed under key 1, so removing it leaves second in place.
            byId.RemoveObject(first);
            Assert.Same(second, byId.Search(1));
        }

        [Fact]
        public void NullKeyCallbackIsRejected()
        {
            // A null key callback is refused when either index is built.
            Assert.Throws<ArgumentException>(() => new HashCallbackIndex<int, Mon>(null));
            Assert.Throws<ArgumentException>(() => new HashCallbackMultiIndex<int, Mon>(null));
        }
    }
}
