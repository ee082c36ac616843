// Stand-in for the Vlc.DotNet.Forms and Vlc.DotNet.Wpf packages, which are not served here. A media
// renderer is not rebuilt: the controls keep the state that the player reads and decode nothing.
using System.IO;

namespace Vlc.DotNet.Forms
{
    public class VlcControl : System.Windows.Forms.Control
    {
        public bool IsPlaying { get; private set; }

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public long Time { get; set; }

        /// <summary>
        /// Milliseconds; 0 while nothing is decoded.
        /// </summary>
        public long Length { get; private set; }

        public VlcAudio Audio { get; } = new VlcAudio();

        public void Play(FileInfo file)
        {
            IsPlaying = true;
            Time = 0;
        }
    }

    public class VlcAudio
    {
        public int Volume { get; set; }
    }
}

namespace Vlc.DotNet.Wpf
{
    public class VlcControl : System.Windows.Forms.Integration.WindowsFormsHost
    {
        public VlcControl()
        {
            Child = MediaPlayer;
        }

        public Forms.VlcControl MediaPlayer { get; } = new Forms.VlcControl();
    }
}
