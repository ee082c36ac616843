/*
 * Pairs a VideoData with a string Id and a ColorHex value.
 */
namespace ZALTELIO.Utilities.Model
{
    public class PathListData
    {
        public string Id { get; set; }

        public string ColorHex { get; set; }

        public VideoData VideoData { get; set; }
    }
}
