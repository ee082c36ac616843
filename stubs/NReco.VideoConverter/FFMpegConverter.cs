// Stand-in for the NReco.VideoConverter package, which is not served here: only the member that
// VideoHelper calls, doing the work by running the machine's ffmpeg (on PATH).
using System;
using System.Diagnostics;
using System.IO;

namespace NReco.VideoConverter
{
    public class FFMpegConverter
    {
        /// <summary>
        /// Writes the video's first frame as JPEG into output. Throws when ffmpeg fails.
        /// </summary>
        public void GetVideoThumbnail(string inputFile, Stream output)
        {
            var info = new ProcessStartInfo("ffmpeg", $"-nostdin -loglevel error -i \"{inputFile}\" -vframes 1 -f image2pipe -vcodec mjpeg -")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                process.StandardOutput.BaseStream.CopyTo(output);
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new Exception("ffmpeg failed: " + error.Result);
                }
            }
        }
    }
}
