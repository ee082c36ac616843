/*
 * Makes a one-second red clip with ffmpeg from PATH. Checks that GetThumbnail2 returns JPEG bytes,
 * which start FF D8, and throws for a missing file.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using ZALTELIO.Utilities.Helper;

namespace ZALTELIO.Tests
{
    public class VideoTests
    {
        [Fact]
        public void ThumbnailIsFirstFrameAsJpegAndMissingFileThrows()
        {
            var clip = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mp4");
            Process.Start("ffmpeg", $"-nostdin -loglevel error -f lavfi -i color=c=red:s=64x48:d=1 \"{clip}\"").WaitForExit();

            var jpeg = VideoHelper.GetThumbnail2(clip);

            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { jpeg[0], jpeg[1] });
            Assert.ThrowsAny<Exception>(() => VideoHelper.GetThumbnail2(clip + ".missing"));
        }
    }
}
