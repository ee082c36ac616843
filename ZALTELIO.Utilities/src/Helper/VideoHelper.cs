/*
 * Extracts a thumbnail image from a video file with NReco's FFMpegConverter, collecting the output
 * in memory and returning it as a byte array.
 */
using NReco.VideoConverter;
using System;
using System.IO;
using System.Linq;

namespace ZALTELIO.Utilities.Helper
{
    public static class VideoHelper
    {
        /// <summary>
        /// 获取视频首帧缩略图
        /// </summary>
        /// <param name="videoPath">视频路径</param>
        /// <returns></returns>
        public static byte[] GetThumbnail2(string videoPath)
        {
            byte[] bytes = new byte[] { };
            try
            {
                using (var stream = new MemoryStream())
                {
                    // The converter writes into the memory stream; any error propagates to the
                    // caller.
                    new FFMpegConverter().GetVideoThumbnail(videoPath, stream);
                    bytes = stream.ToArray();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bytes;
        }
    }
}
