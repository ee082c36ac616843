/*
 * Reads a video file in 512 KiB chunks, looks for the ASCII marker "freeGPS" in each chunk, and
 * decodes the bytes after each hit into GPRMC fixes and G-sensor readings on one VideoData. If the
 * first fix that has coordinates falls inside a fixed latitude/longitude box, all fixes go through
 * GPRMCHelper.ConvertToChinaGPS. Invalid fixes then take the coordinates of the last valid one,
 * CourseHelper runs last, and the result is cached under the file path. The static register fields
 * carry state between calls to find_String_format, and the nested classes give a shape for JSON
 * results with address components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.IO;
using System.Text;
using ZALTELIO.Utilities.Model;

namespace ZALTELIO.Utilities.Helper
{
    public static class ParserHelper
    {
        public static string GPS_TXT;
        /// <summary>
        /// Twelve-byte search window for find_String_format: the tail of the current input followed
        /// by the head of the previous input. It is static, so it is shared by every caller.
        /// </summary>
        public static byte[] find_String_Register = new byte[12];
        /// <summary>
        /// Holds the first six bytes of the last input passed to find_String_format, so the next
        /// call can search across that boundary.
        /// </summary>
        public static byte[] find_String_Register_1 = new byte[6];
        public static int find_String_format_value;
        public static VideoData Excute(string filePath)
        {
            var videoData = new VideoData();
            // A cached result for the same path is returned directly, and the file is not read
            // again.
            if (GPSCache.Get(filePath) != null)
            {
                return GPSCache.Get(filePath);
            }

            byte[] gpsMarker = Encoding.ASCII.GetBytes(@"freeGPS");
            StreamReader FilesRead;
            BinaryReader File_stream;
            FilesRead = new StreamReader(filePath);
            File_stream = new BinaryReader(FilesRead.BaseStream);
            // The start moves by 0x80000 (524288) bytes each pass, and IndexOf returns only the
            // first marker in each chunk. With `<=`, a file whose length is an exact multiple of
            // the step gets a final pass that reads zero bytes.
            for (int i = 0; i <= File_stream.BaseStream.Length; i += 0x80000)
            {
                File_stream.BaseStream.Position = i;
                byte[] total_bytes = File_stream.ReadBytes(0x80000);
                var startSearchLocate = IndexOf(total_bytes, gpsMarker);
                if (startSearchLocate > -1)
                {
                    // The guard compares the chunk start with the length, not the marker position,
                    // so Take(500) can return fewer than 500 bytes when the marker sits near the
                    // end of a chunk.
                    if ((i + 500) < File_stream.BaseStream.Length)
                    {

                        total_bytes = total_bytes.Skip(startSearchLocate).Take(500).ToArray();
                        GetGPSData(ref videoData, total_bytes, 0);
                    }
                }
            }
            File_stream.Close();

            // If no fix has both coordinates, FirstOrDefault yields null. IsInChina then throws
            // inside its own try and returns false.
            var isInChina = IsInChina(videoData.GPRMCs.Where(it => it.Latitude.HasValue && it.Longitude.HasValue).FirstOrDefault());

            if (isInChina)
            {
                // The conversion runs before the gap filling and the course calculation, so both
                // of those work on converted coordinates.
                GPRMCHelper.ConvertToChinaGPS(videoData.GPRMCs);
                videoData.IsInChina = true;
            }

            videoData.GPRMCs = CheckGPSData(videoData.GPRMCs);

            CourseHelper courseHelper = new CourseHelper();
            videoData.GPRMCs = courseHelper.Parse(videoData.GPRMCs);

            GPSCache.Set(filePath, videoData);
            return videoData;
        }

        /// <summary>
        /// Copies the first 184 bytes from locate into a zeroed 374-byte buffer. If fewer than 184
        /// bytes are available, BlockCopy throws, the catch swallows the error, and data is
        /// returned unchanged.
        /// </summary>
        public static VideoData GetGPSData(ref VideoData data, byte[] buffer, int locate)
        {
            try
            {
                byte[] GPS_Bytes = new byte[374];
                Buffer.BlockCopy(buffer, locate, GPS_Bytes, 0, 184);
                ParseGPSData(ref data, GPS_Bytes, 0);
            }
            catch { }
            return data;
        }

        public static VideoData ParseGPSData(ref VideoData data, byte[] buffer, int locate)
        {
            // A byte value of 136 at index 8 gives offset 32, so the record starts at byte 44. Any
            // other value gives offset 0, so the record starts at byte 12.
            int offset = buffer[8] - 104; //                '104为gps_str长度
            if (offset != 32)
            {
                offset = 0;
            }
            List<byte> GPRMCBuffer = buffer.Skip(12 + offset).Take(120).ToList();

            var record = GPRMCHelper.ToGPRMC(GPRMCBuffer);
            
            // Ten copies of the fix are added for each marker, against one G-sensor entry. The
            // JSON round trip makes each copy a separate object, so later in-place edits touch
            // only that entry.
            for (var i = 0; i < 10; i++)
            {
                data.GPRMCs.Add(JsonConvert.DeserializeObject<GPRMC>(JsonConvert.SerializeObject(record)));
            }

            var gSensor = GPRMCHelper.ToGSensor(GPRMCBuffer.ToArray());
            data.GSensors.Add(gSensor);
            return data;
        }

        private static bool _hasCheckChina = false;
        private static bool _inChina = false;
            public static bool IsInChina(GPRMC data)
            {
                bool result = false;
                try
                {
                    // The box is inclusive. For example, longitude 116.4 and latitude 39.9 fall
                    // inside it, while longitude 140 falls outside. Any exception, such as null
                    // data, leaves the result false.
                    if (Convert.ToDouble(data.Longitude) < 72.004 || Convert.ToDouble(data.Longitude) > 135.000 || Convert.ToDouble(data.Latitude) < 0.8293 || Convert.ToDouble(data.Latitude) > 55.8271)
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                catch { }

                return result;
            }

            public static List<GPRMC> CheckGPSData(List<GPRMC> data)
            {
                // Fixes that come before the first valid one are filled from that first valid fix.
                // If no fix is valid, the seed is null, each invalid item throws inside the try,
                // and it is left as it was.
                var defautGPRMC =
                   data.Where(it => it.IsValid).FirstOrDefault();
                foreach (var item in data)
                {
                    try
                    {
                        if (item.IsValid)
                        {
                            // Each valid fix becomes the source for the invalid fixes that follow
                            // it, so every gap takes the most recent valid position. The list is
                            // changed in place and then returned.
                            defautGPRMC = item;
                        }
                        else
                        {
                            item.Latitude = defautGPRMC.Latitude;
                            item.Longitude = defautGPRMC.Longitude;
                            item.North = defautGPRMC.North;
                            item.East = defautGPRMC.East;
                        }
                    }
                    catch { }
                }

                return data;
            }
            /// <summary>
            /// Search the input array for the pattern
            /// </summary>
            /// <param name="input"></param>
            /// <param name="byte_match"></param>
            /// <returns></returns>
            private static int byteArrayIndexOf(byte[] input, byte[] byte_match, int offset)
            {
                // This is one more than the last start index where a full match still fits. For a
                // 12-byte input and a 7-byte pattern, starts 0 to 5 are tried.
                int ArrayLength = (input.Length - byte_match.Length) + 1;
                for (int i = offset; i < ArrayLength; i++)
                {
                    bool done = true;
                    for (int j = 0; j < byte_match.Length; j++)
                    {
                        if (input[i + j] != byte_match[j])
                        {
                            done = false;
                            break;
                        }
                    }
                    if (done)
                        return i;
                }
                return -1;
            }

            private static long byteArrayIndexOf_Long(byte[] input, byte[] byte_match, long offset)
            {
                // Same search as byteArrayIndexOf, with long indexes and a long start offset.
                long ArrayLength = (input.Length - byte_match.Length) + 1;
                for (long i = offset; i < ArrayLength; i++)
                {
                    bool done = true;
                    for (long j = 0; j < byte_match.Length; j++)
                    {
                        if (input[i + j] != byte_match[j])
                        {
                            done = false;
                            break;
                        }
                    }
                    if (done)
                        return i;
                }
                return -1;
            }

            private static void Write_TXT(string GPSdata)
            {
                FileStream GPS;
                // FileMode.Create overwrites the file on every call. The text is encoded with the
                // system default code page.
                GPS = new FileStream(@"D:\GPS1.txt", FileMode.Create);
                byte[] Gps_Txt = Encoding.Default.GetBytes(GPSdata);
                GPS.Write(Gps_Txt, 0, Gps_Txt.Length);
                GPS.Flush();
                GPS.Close();
            }
            private static int find_String_format(byte[] input, byte[] byte_match, int locate)
            {
                try
                {
                    // If the input is shorter than six bytes, this indexing throws. The catch then
                    // leaves find_String_format_value as the previous call set it, and that value
                    // drives the check below.
                    find_String_Register[0] = input[input.Length - 6];
                    find_String_Register[1] = input[input.Length - 5];
                    find_String_Register[2] = input[input.Length - 4];
                    find_String_Register[3] = input[input.Length - 3];
                    find_String_Register[4] = input[input.Length - 2];
                    find_String_Register[5] = input[input.Length - 1];

                    find_String_Register[6] = find_String_Register_1[0];
                    find_String_Register[7] = find_String_Register_1[1];
                    find_String_Register[8] = find_String_Register_1[2];
                    find_String_Register[9] = find_String_Register_1[3];
                    find_String_Register[10] = find_String_Register_1[4];
                    find_String_Register[11] = find_String_Register_1[5];

                    //填充至数组
                    find_String_format_value = byteArrayIndexOf(find_String_Register, byte_match, 0);

                    // Saves the head of this input after the search, so the next call's window
                    // joins this call's first six bytes with the next input's last six bytes.
                    find_String_Register_1[0] = input[0];
                    find_String_Register_1[1] = input[1];
                    find_String_Register_1[2] = input[2];
                    find_String_Register_1[3] = input[3];
                    find_String_Register_1[4] = input[4];
                    find_String_Register_1[5] = input[5];

                }
                //异常处理
                catch (Exception) { };

                //搜索
                if (find_String_format_value != -1)
                {
                    // A match in the 12-byte window returns 2, not an index into input.
                    return 2;
                }
                find_String_format_value = byteArrayIndexOf(input, byte_match, 0);
                return find_String_format_value;
            }

            /// <summary>
            /// Searches an array for a given pattern.
            /// </summary>
            /// <param name="arrayToSearchThrough">The array to search</param>
            /// <param name="patternToFind">The pattern to look for</param>
            /// <returns>Index to location if found, -1 otherwise</returns>
            public static int IndexOf(byte[] arrayToSearchThrough, byte[] patternToFind)
            {
                // An empty pattern matches at index 0, because the inner loop never runs.
                if (patternToFind.Length > arrayToSearchThrough.Length)
                    return -1;
                for (int i = 0; i <= arrayToSearchThrough.Length - patternToFind.Length; i++)
                {
                    bool found = true;
                    for (int j = 0; j < patternToFind.Length; j++)
                    {
                        if (arrayToSearchThrough[i + j] != patternToFind[j])
                        {
                            found = false;
                            break;
                        }
                    }
                    if (found)
                    {
                        return i;
                    }
                }
                return -1;
            }



            /// <summary>
            /// The lowercase property names match the JSON keys, so JsonConvert binds them without
            /// attributes.
            /// </summary>
            public class RootObject
            {
                public List<Result> results { get; set; }
                public string status { get; set; }
            }

            public class Result
            {
                public List<AddressComponents> address_components { get; set; }
                public string formatted_address { get; set; }
                public Geometry geometry { get; set; }
                public string place_id { get; set; }
                public List<object> types { get; set; }
            }

            public class AddressComponents
            {
                public string long_name { get; set; }
                public string short_name { get; set; }
                public List<object> types { get; set; }
            }

            /// <summary>
            /// Geometry has no properties, so any geometry content is dropped when deserializing.
            /// </summary>
            public class Geometry
            {
            }
        }
}
