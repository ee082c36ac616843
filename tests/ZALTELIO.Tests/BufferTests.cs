/*
 * Checks the byte-pattern search helpers, and checks that GPSCache keeps the first entry stored
 * for a name.
 */
using System;
using Xunit;
using ZALTELIO.Utilities.Helper;
using ZALTELIO.Utilities.Model;

namespace ZALTELIO.Tests
{
    public class BufferTests
    {
        [Fact]
        public void LocateFindsOverlappingHitsAndEmptyInputsGiveNone()
        {
            // Hits may overlap: 1,1 is found at both 0 and 1 in 1,1,1. An empty or null buffer
            // gives no hits.
            Assert.Equal(new[] { 0, 1 }, new byte[] { 1, 1, 1 }.Locate(new byte[] { 1, 1 }));
            Assert.Empty(new byte[0].Locate(new byte[] { 1 }));
            Assert.Empty(((byte[])null).Locate(new byte[] { 1 }, 0));
        }

        [Fact]
        public void LocateFromPositionSkips6400BytesAfterEachHit()
        {
            var buffer = new byte[10000];
            foreach (var at in new[] { 0, 3000, 7000 })
                buffer[at] = buffer[at + 1] = 9;
            var pattern = new byte[] { 9, 9 };

            // From 0, the hit at 0 skips ahead to 6400, so 3000 is passed over and 7000 is found;
            // from 1, 3000 is found and then 7000, below 9400, is skipped.
            Assert.Equal(new[] { 0, 7000 }, buffer.Locate(pattern, 0));
            Assert.Equal(new[] { 3000 }, buffer.Locate(pattern, 1));
            Assert.Equal(1, ParserHelper.IndexOf(new byte[] { 0, 9, 9, 9 }, pattern));
            Assert.Equal(-1, ParserHelper.IndexOf(new byte[1], pattern));
        }

        [Fact]
        public void CacheKeepsTheFirstWrite()
        {
            var first = new VideoData();
            var name = Guid.NewGuid().ToString();

            Assert.Null(GPSCache.Get(name));
            GPSCache.Set(name, first);
            // Set returns the entry already stored instead of replacing it.
            Assert.Same(first, GPSCache.Set(name, new VideoData()));
            Assert.Same(first, GPSCache.Get(name));
        }
    }
}
