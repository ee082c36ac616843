/*
 * A list entry for one video file that can be bound through INotifyPropertyChanged. It carries an
 * identifier string, a display name, the full path, and flags for whether it is selected or
 * playing. Setting the playing flag makes the BackgroundImage getter return a highlight image from
 * the executable's folder. The setter raises a change for that image, so bound views redraw it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Media.Imaging;

namespace ZALTELIO.Player.ViewModel
{
    public class VideoItem : INotifyPropertyChanged
    {
        private string _guid;
        private string _Name;
        private string _FileFullname;
        private bool _isSelected;
        private bool _IsPlaying;

        /// <summary>
        /// 影片清單索引值
        /// </summary>
        public string guid
        {
            get { return _guid; }
            set { _guid = value; OnPropertyChanged("guid"); }
        }
        /// <summary>
        /// 影片名稱
        /// </summary>
        public string Name
        {
            get { return _Name; }
            // The name setter raises no change notice, so bound views pick up a new name only when
            // they re-read it.
            set
            {
                _Name = value;
            }
        }
        /// <summary>
        /// 影片完整路徑
        /// </summary>
        public string FileFullname
        {
            get { return _FileFullname; }
            set { _FileFullname = value; OnPropertyChanged("FileFullname"); }
        }
        /// <summary>
        /// 是否已選取
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }
        /// <summary>
        /// 是否為播放中
        /// </summary>
        public bool IsPlaying
        {
            get { return _IsPlaying; }
            // The notice is raised for BackgroundImage, the property derived from this flag, and
            // not for IsPlaying itself.
            set { _IsPlaying = value; OnPropertyChanged("BackgroundImage"); }
        }
        /// <summary>
        /// 選取項目背景
        /// </summary>
        public BitmapImage BackgroundImage
        {
            get
            {
                // A new BitmapImage is built on every read while playing. When not playing, null
                // is returned, so no background is drawn.
                if (_IsPlaying)
                {
                    return new BitmapImage(new Uri(exePath + "/images/select-on.png"));
                }
                return null;
            }
        }
        /// <summary>
        /// This is resolved once from the running process's main module, not from the working
        /// directory.
        /// </summary>
        private static string exePath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe made in
        /// between cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string name = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

    }
}
