/*
 * A bindable view model for a dashboard display. It holds speed, position, maximum speed and
 * acceleration times, and turns them into image paths and text labels. Each setter stores its
 * backing field and raises PropertyChanged for the read-only properties derived from it, so
 * bindings re-read those getters. The derived getters recompute on every read from the backing
 * fields, so those fields hold the only state. The speed is shown as up to three digit images plus
 * a dial image chosen by halving the speed. It also keeps an observable list of VideoItem entries.
 */
using ZALTELIO.Player.Extensions;
using ZALTELIO.Utilities.Extension;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZALTELIO.Player.ViewModel
{
    public class PlayerModel : IPlayerModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region 影像清單

        /// <summary>
        /// Views bound to this collection are notified when items are added or removed.
        /// </summary>
        public ObservableCollection<VideoItem> VideoItemList { get; set; }
        #endregion

        public PlayerModel()
        {
            VideoItemList = new ObservableCollection<VideoItem>();
        }
        #region 儀表板
        #region 速度單位
        /// <summary>
        /// km/h標誌顯示
        /// </summary>
        private bool _SpeedUnitIsKM;
        public bool SpeedUnitIsKM
        {
            get { return _SpeedUnitIsKM; }
            // Only the unit image and the unit text are announced; bindings to SpeedUnitIsKM
            // itself get no change notice.
            set { _SpeedUnitIsKM = value; OnPropertyChanged("SpeedometerUnitPath"); OnPropertyChanged("TimeLabel"); }
        }
        #endregion

        #region 目前速度
        /// <summary>
        /// 目前速度
        /// </summary>
        private decimal _NowSpeed;
        public decimal NowSpeed
        {
            get { return _NowSpeed; }
            // The three digit images and the dial derive from the speed and must be re-read together.
            set { _NowSpeed = value; OnPropertyChanged("NowSpeed"); OnPropertyChanged("NowSpeedImagePath0"); OnPropertyChanged("NowSpeedImagePath1"); OnPropertyChanged("NowSpeedImagePath2"); OnPropertyChanged("SpeedometerPath"); }
        }
        #endregion

        #region 緯度
        /// <summary>
        /// 緯度(北為正,南為負)
        /// </summary>
        private decimal _Latitude;
        public decimal Latitude
        {
            get { return _Latitude; }
            // Only the label is announced, not Latitude itself.
            set { _Latitude = value; OnPropertyChanged("LatitudeLabel"); }
        }
        public string LatitudeLabel
        {
            // The sign is dropped here, so a southern latitude shows the same text as the matching
            // northern one.
            get { return Math.Abs(_Latitude).ToCoordinateToString(); }
        }
        #endregion

        #region 經度
        /// <summary>
        /// 經度(東為正,西為負)
        /// </summary>
        private decimal _Longitude;
        public decimal Longitude
        {
            get { return _Longitude; }
            // Only the label is announced, not Longitude itself.
            set { _Longitude = value; OnPropertyChanged("LongitudeLabel"); }
        }
        public string LongitudeLabel
        {
            // The sign is dropped, so east and west longitudes of the same size give the same
            // text.
            get { return Math.Abs(_Longitude).ToCoordinateToString(); }
        }
        #endregion
        #region 速度儀表板
        #region Speedometer

        public string SpeedometerPath
        {
            get
            {
                // Speeds of 222 and above all show the last dial image, 111.
                if (_NowSpeed >= 222)
                {
                    return "images/Speedometer/Speedometer-on-111.png";
                }
                // The speed is rounded to an integer and halved with integer division. Example:
                // 87.6 rounds to 88 and gives Speedometer-on-44.png, while 87 gives 43.
                return string.Format("images/Speedometer/Speedometer-on-{0}.png", Convert.ToInt32(_NowSpeed) / 2);
            }
        }
        #endregion
        #region SpeedometerUnit
        public string SpeedometerUnitPath
        {
            get
            {
                if (_SpeedUnitIsKM)
                {
                    return "images/KM-H.png";
                }
                else
                {
                    return "images/MH.png";
                }
            }
        }
        public string TimeLabel
        {
            get
            {
                if (_SpeedUnitIsKM)
                {
                    return "KMH";
                }
                else
                {
                    return "mph";
                }
            }
        }
        #endregion
        #region SpeedNumber
        public string NowSpeedImagePath0
        {
            get
            {
                // The digit images assume NowSpeed is a whole number. The units digit is the last
                // character of its string form, so 123 gives speed-3.png.
                return string.Format("images/speed-num/speed-{0}.png", _NowSpeed.ToString().Last());
            }
        }
        public string NowSpeedImagePath1
        {
            get
            {
                string _result = string.Empty;
                // The tens digit sits at index 1 for three-digit speeds and at index 0 for
                // two-digit speeds. Example: 123 gives '2' and 45 gives '4'. Below 10 there is no
                // tens image.
                if (_NowSpeed >= 100)
                {
                    _result = string.Format("images/speed-num/speed-{0}.png", _NowSpeed.ToString()[1]);
                }
                else if (_NowSpeed >= 10)
                {
                    _result = string.Format("images/speed-num/speed-{0}.png", _NowSpeed.ToString()[0]);
                }
                else
                {
                    _result = string.Empty;
                }
                return _result;
            }

        }
        public string NowSpeedImagePath2
        {
            get
            {
                string _result = string.Empty;
                // Only speeds of 100 or more have a hundreds digit, taken from the first
                // character, so 123 gives speed-1.png.
                if (_NowSpeed >= 100)
                {
                    _result = string.Format("images/speed-num/speed-{0}.png", _NowSpeed.ToString()[0]);
                }
                else
                {
                    _result = string.Empty;
                }
                return _result;
            }

        }
        #endregion
        #endregion
        #endregion
        #region 最大速度
        /// <summary>
        /// 最大速度
        /// </summary>
        private decimal _MaxSpeed { get; set; }
        /// <summary>
        /// 最大速度
        /// </summary>
        public decimal MaxSpeed
        {
            get { return _MaxSpeed; }
            set { _MaxSpeed = value; OnPropertyChanged("MaxSpeedLabel"); }
        }
        #endregion
        #region 最大速度標籤
        /// <summary>
        /// 最大速度標籤
        /// </summary>
        public string MaxSpeedLabel
        {
            // The stored maximum is multiplied by the configured speed-unit factor and rounded up,
            // so a product of 99.2 shows as "0-100".
            get { return "0-" + Math.Ceiling(_MaxSpeed * SettingHelper.GetSettingSpeedUnit()).ToString(); }
        }
        #endregion

        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local first, so a subscriber leaving between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #region 百轉時間
        /// <summary>
        /// 0-100秒數
        /// </summary>
        private TimeSpan? _ZeroToMaxSpeedTime { get; set; }
        /// <summary>
        /// 0-100秒數
        /// </summary>
        public TimeSpan? ZeroToMaxSpeedTime
        {
            get { return _ZeroToMaxSpeedTime; }
            set { _ZeroToMaxSpeedTime = value; OnPropertyChanged("ZeroToMaxSpeedTimeLabel"); }
        }
        public string ZeroToMaxSpeedTimeLabel
        {
            get
            {
                // A null value and a value of exactly one hour both show as "N/A". Any other value
                // shows its seconds with one decimal, so 7.46 s shows as "7.5".
                return _ZeroToMaxSpeedTime.HasValue ? _ZeroToMaxSpeedTime.Value == new TimeSpan(1, 0, 0) ? "N/A" : _ZeroToMaxSpeedTime.Value.TotalSeconds.ToString("F1") : "N/A";
            }
        }
        private TimeSpan? _ZeroTo100Time { get; set; }
        /// <summary>
        /// 0-100秒數
        /// </summary>
        public TimeSpan? ZeroTo100Time
        {
            get { return _ZeroTo100Time; }
            set { _ZeroTo100Time = value; OnPropertyChanged("ZeroTo100TimeLabel"); }
        }
        public string ZeroTo100TimeLabel
        {
            get
            {
                // This follows the same rule as ZeroToMaxSpeedTimeLabel: null or exactly one hour
                // shows "N/A", and otherwise the seconds are shown to one decimal.
                return _ZeroTo100Time.HasValue ? _ZeroTo100Time.Value == new TimeSpan(1, 0, 0) ? "N/A" : _ZeroTo100Time.Value.TotalSeconds.ToString("F1") : "N/A";
            }
        }
        /// <summary>
        /// 零到最大速度
        /// </summary>
        public decimal ZeroToMaxSpeed { get; set; }

        #endregion
    }
}
