/*
 * Builds a playlist of the front recordings in the folder named by the first command-line argument
 * and plays the first one when the window loads. Play starts one item, parses its track through
 * ParserHelper.Excute and fills the trip statistics. A 100 ms timer then moves the dashboard to
 * the record for the current play time. Once the front video reaches its end, the timer plays the
 * next item, wrapping to the first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ZALTELIO.Player.Extensions;
using ZALTELIO.Player.Helpers;
using ZALTELIO.Player.ViewModel;
using ZALTELIO.Utilities;
using ZALTELIO.Utilities.Helper;
using ZALTELIO.Utilities.Model;

namespace ZALTELIO.Player
{
    /// <summary>
    /// Plays the front recordings of the folder named by the first argument, the rear one
    /// picture-in-picture, and drives the dashboard from the recording's track.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly IPlayerModel model = new PlayerModel();
        /// <summary>
        /// Read once here, while the speed scale in Timer_Tick reads the settings file again on
        /// each tick.
        /// </summary>
        private readonly SettingData setting = SettingHelper.GetSetting();
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
        private VideoItem current;
        private VideoData track;

        public MainWindow()
        {
            InitializeComponent();
            DataContext = model;
            // Only the exact text MPH means miles; any other value, null included, keeps
            // kilometres.
            model.SpeedUnitIsKM = setting.SpeedUnit != "MPH";
            var args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
            {
                // args[0] is the program itself. Only names ending in an upper-case A before the
                // extension are taken, sorted by full path.
                foreach (var file in Directory.GetFiles(args[1]).Where(it => Path.GetFileNameWithoutExtension(it).EndsWith("A")).OrderBy(it => it))
                {
                    model.VideoItemList.Add(new VideoItem { guid = Guid.NewGuid().ToString(), Name = Path.GetFileName(file), FileFullname = file });
                }
            }
            timer.Tick += Timer_Tick;
            Loaded += (sender, e) =>
            {
                // With no argument or no matching file, nothing plays and the timer never starts.
                if (model.VideoItemList.Count > 0)
                {
                    Play(model.VideoItemList[0]);
                    timer.Start();
                }
            };
        }

        private void Play(VideoItem item)
        {
            foreach (var it in model.VideoItemList)
            {
                it.IsPlaying = it == item;
            }
            current = item;
            FrontVideo.MediaPlayer.Play(new FileInfo(item.FileFullname));
            track = ParserHelper.Excute(item.FileFullname);
            model.MaxSpeed = AccelerationCounter.GetMaxSpeed(track.GPRMCs);
            model.ZeroToMaxSpeedTime = AccelerationCounter.GetZeroToMaxTime(track.GPRMCs, out decimal zeroToMaxSpeed);
            model.ZeroToMaxSpeed = zeroToMaxSpeed;
            model.ZeroTo100Time = AccelerationCounter.GetZeroTo100Time(track.GPRMCs);

            // The rear video is looked up only with picture-in-picture on; an empty result hides
            // the rear player, and a rear video that is found plays muted.
            var back = setting.PIPEnable ? new FileHelper().IsBackVideoExist(item.FileFullname) : string.Empty;
            BackVideo.Visibility = back == string.Empty ? Visibility.Collapsed : Visibility.Visible;
            if (back != string.Empty)
            {
                BackVideo.MediaPlayer.Play(new FileInfo(back));
                BackVideo.MediaPlayer.Volume(0);
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            var player = FrontVideo.MediaPlayer;
            if (!player.IsPlaying())
            {
                return;
            }
            var time = player.Time();
            // A zero length means nothing is decoded yet, so the player does not advance until a
            // length is known.
            if (player.Length() > TimeSpan.Zero && time >= player.Length())
            {
                Play(model.VideoItemList.NextOf(current));
                return;
            }
            // Otherwise the record index is play time in ms over 100, capped at the last record:
            // 2,350 ms picks record 23.
            if (track.GPRMCs.Count == 0)
            {
                return;
            }
            // Excute keeps ten records a second.
            var record = track.GPRMCs[Math.Min((int)(time.TotalMilliseconds / 100), track.GPRMCs.Count - 1)];
            // The speed is scaled by 1 or 0.621371, so 100 becomes 62.1371 and shows as 62. Null
            // values show as zero.
            model.NowSpeed = Math.Round(record.SpeedinKnots.GetValueOrDefault() * SettingHelper.GetSettingSpeedUnit());
            model.Latitude = record.Latitude.GetValueOrDefault();
            model.Longitude = record.Longitude.GetValueOrDefault();
        }

        private void Playlist_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Playlist.SelectedItem is VideoItem item)
            {
                Play(item);
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Right)
            {
                // Both players get the front player's time, so the rear one is realigned as well.
                var ts = FrontVideo.MediaPlayer.Time() + TimeSpan.FromSeconds(AppConfig.ForwardSecond);
                FrontVideo.MediaPlayer.Time(ts);
                BackVideo.MediaPlayer.Time(ts);
            }
        }
    }
}
