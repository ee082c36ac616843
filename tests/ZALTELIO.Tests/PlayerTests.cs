/*
 * Checks the rear-video lookup, the wrapping NextOf extension and the player control extensions.
 * It also checks how PlayerModel turns values into dashboard images and labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using ZALTELIO.Player.Extensions;
using ZALTELIO.Player.Helpers;
using ZALTELIO.Player.ViewModel;

namespace ZALTELIO.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void RearVideoIsTheHighestExistingSerial()
        {
            // The folder name also holds .A, so an A appears in the path outside the file name.
            var folder = Path.Combine(Path.GetTempPath(), "MOVIE.A" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var front = Path.Combine(folder, "cam_000123A.mp4");

            // With no B file the result is empty; with two, the highest serial, 125, wins over
            // 124.
            Assert.Equal("", new FileHelper().IsBackVideoExist(front));
            File.WriteAllText(Path.Combine(folder, "cam_000124B.mp4"), "");
            File.WriteAllText(Path.Combine(folder, "cam_000125B.mp4"), "");
            Assert.Equal(Path.Combine(folder, "cam_000125B.mp4"), new FileHelper().IsBackVideoExist(front));
        }

        [Fact]
        public void NextOfWrapsToTheFirst()
        {
            var list = new List<string> { "a", "b", "c" };

            // The last item wraps to the first, and an item not in the list also gives the first.
            Assert.Equal("b", list.NextOf("a"));
            Assert.Equal("a", list.NextOf("c"));
            Assert.Equal("a", list.NextOf("x"));
        }

        [Fact]
        public void ControlTimeAdvancesWhileStillAndSetsWholeMilliseconds()
        {
            var control = new Vlc.DotNet.Forms.VlcControl { Time = 5000 };

            // The control is not playing, yet the second read of Time() is 10 ms later than the
            // first.
            Assert.Equal(5000, control.Time().TotalMilliseconds);
            Assert.Equal(5010, control.Time().TotalMilliseconds);
            // 12,345,678 ticks is 1,234.5678 ms, and the control stores whole milliseconds, 1234.
            control.Time(TimeSpan.FromTicks(12345678));
            Assert.Equal(1234, control.Time);
            control.Volume(40);
            Assert.Equal(40, control.Audio.Volume);
        }

        [Fact]
        public void DashboardShowsDigitsDialLabelsAndNotifiesDigits()
        {
            var model = new PlayerModel();
            var changed = new List<string>();
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // 123 splits into hundreds, tens and ones images in paths 2 to 0, and the dial picks
            // frame 61; at 230 it picks frame 111.
            model.NowSpeed = 123;
            Assert.Equal(new[] { "images/speed-num/speed-1.png", "images/speed-num/speed-2.png", "images/speed-num/speed-3.png" },
                new[] { model.NowSpeedImagePath2, model.NowSpeedImagePath1, model.NowSpeedImagePath0 });
            Assert.Contains("NowSpeedImagePath2", changed);
            Assert.Contains("NowSpeedImagePath1", changed);
            Assert.Contains("NowSpeedImagePath0", changed);
            Assert.Contains("SpeedometerPath", changed);
            Assert.Equal("images/Speedometer/Speedometer-on-61.png", model.SpeedometerPath);
            model.NowSpeed = 45;
            // Below 100 the hundreds image is empty.
            Assert.Equal("", model.NowSpeedImagePath2);
            model.NowSpeed = 230;
            Assert.Equal("images/Speedometer/Speedometer-on-111.png", model.SpeedometerPath);

            model.MaxSpeed = 87.2M;
            // 87.2 shows as 0-88, so the label rounds up. A null time shows N/A, as does a time of
            // one hour, while 6.24 s shows as 6.2.
            Assert.Equal("0-88", model.MaxSpeedLabel);
            Assert.Equal("N/A", model.ZeroToMaxSpeedTimeLabel);
            model.ZeroTo100Time = TimeSpan.FromHours(1);
            Assert.Equal("N/A", model.ZeroTo100TimeLabel);
            model.ZeroToMaxSpeedTime = TimeSpan.FromSeconds(6.24);
            Assert.Equal("6.2", model.ZeroToMaxSpeedTimeLabel);
            model.Latitude = -39.9M;
            // A negative latitude shows without its sign.
            Assert.Equal("39°54'0.0\"", model.LatitudeLabel);
        }
    }
}
