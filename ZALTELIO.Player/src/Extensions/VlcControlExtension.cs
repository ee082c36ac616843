/*
 * Extension methods on the Windows Forms VLC control that read and set playback position, length
 * and volume in TimeSpan and integer form. The control reports times in milliseconds, which are
 * converted to and from TimeSpan ticks. Most methods catch exceptions from the player and return a
 * neutral value instead. The Time getter keeps its state in static fields, so repeated reads
 * between player updates still advance.
 */
using System;

namespace ZALTELIO.Player.Extensions
{
    public static class VlcControlExtension
    {

        /// <summary>
        /// 是否為播放
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static bool IsPlaying(this Vlc.DotNet.Forms.VlcControl control)
        {
            try
            {
                return control.IsPlaying;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// These two fields are static, so one value is shared by reads on every control instance.
        /// </summary>
        static long lastControlTime = 0;
        static long lastTimeValue = 0;
        /// <summary>
        /// 當前影片影格時間
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static TimeSpan Time(this Vlc.DotNet.Forms.VlcControl control)
        {
            try
            {
                // If the player reports the same time as on the previous read, the estimate is
                // advanced by 10 ms. Example: reads seeing 5000, 5000, 5000 and then 5400 return
                // 5000, 5010, 5020 and 5400 ms.
                if (control.Time != lastControlTime)
                {
                    lastControlTime = control.Time;
                    lastTimeValue = lastControlTime;
                }
                else
                {
                    lastTimeValue += 10;
                }
                return new TimeSpan(lastTimeValue * TimeSpan.TicksPerMillisecond);
            }
            catch
            {
                // Any failure reading the player reports a position of zero.
                return new TimeSpan(0);
            }
        }
        /// <summary>
        /// 影片時間
        /// </summary>
        /// <param name="control"></param>
        /// <param name="ts"></param>
        public static void Time(this Vlc.DotNet.Forms.VlcControl control, TimeSpan ts)
        {
            try
            {
                // Whole TimeSpan ticks are divided down to milliseconds, so any part below one
                // millisecond is dropped.
                control.Time = ts.Ticks / TimeSpan.TicksPerMillisecond;
            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// 影片長度
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static TimeSpan Length(this Vlc.DotNet.Forms.VlcControl control)
        {
            // Unlike the other members, this has no exception handling, so errors from the control
            // reach the caller.
            return new TimeSpan(control.Length * TimeSpan.TicksPerMillisecond);
        }
        /// <summary>
        /// 影像音量
        /// </summary>
        /// <param name="control"></param>
        /// <param name="v"></param>
        public static void Volume(this Vlc.DotNet.Forms.VlcControl control, int v)
        {
            try
            {
                // A missing control or audio object is skipped without raising an error.
                if (control != null && control.Audio != null)
                {
                    control.Audio.Volume = v;
                }
            }
            catch
            {

            }
        }
    }
}
