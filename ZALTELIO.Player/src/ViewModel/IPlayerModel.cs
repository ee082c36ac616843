/*
 * The dashboard values that MainWindow writes: the playlist, the unit choice, the live speed and
 * position from the timer, and the trip statistics set once per played item.
 */
using System;
using System.Collections.ObjectModel;

namespace ZALTELIO.Player.ViewModel
{
    /// <summary>
    /// What the main window sets on the dashboard.
    /// </summary>
    public interface IPlayerModel
    {
        ObservableCollection<VideoItem> VideoItemList { get; }

        bool SpeedUnitIsKM { get; set; }

        decimal NowSpeed { get; set; }

        decimal Latitude { get; set; }

        decimal Longitude { get; set; }

        decimal MaxSpeed { get; set; }

        TimeSpan? ZeroToMaxSpeedTime { get; set; }

        decimal ZeroToMaxSpeed { get; set; }

        TimeSpan? ZeroTo100Time { get; set; }
    }
}
