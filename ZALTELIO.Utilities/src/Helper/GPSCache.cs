/*
 * Keeps decoded VideoData per file name in a process-wide static list created on first use. Set
 * stores only the first entry for a name and returns whatever is cached, so a second Set with new
 * data keeps the old data. Get returns null when the name is not cached.
 */
using System.Collections.Generic;
using System.Linq;
using ZALTELIO.Utilities.Model;
using ZALTELIO.Utilities.Enum;

namespace ZALTELIO.Utilities.Helper
{
    public static class GPSCache 
    {
        private static List<VideoDataCache> _dataList;

        public static VideoData Get(string fileName)
        {
            try
            {
                if (_dataList == null)
                {
                    _dataList = new List<VideoDataCache>();
                }

                // On a miss, FirstOrDefault returns null, the .Data access throws, and the catch
                // turns that into null.
                var data = _dataList.FirstOrDefault(it => it.FileName == fileName).Data;

                return data;
            }
            catch 
            {
                return null;
            }
        }

        public static VideoData Set(string fileName, VideoData Data)
        {
            if (_dataList == null)
            {
                _dataList = new List<VideoDataCache>();
            }

            if (_dataList.FirstOrDefault(it => it.FileName == fileName) == null)
            {
                _dataList.Add(new VideoDataCache()
                {
                    Data = Data,
                    FileName = fileName
                });
            }

            return _dataList.FirstOrDefault(it => it.FileName == fileName).Data;
        }

    }




    /// <summary>
    /// One cache entry, matched by exact FileName equality.
    /// </summary>
    public class VideoDataCache
    {
        public string FileName { get; set; }

        public VideoData Data { get; set; }
    }
}
