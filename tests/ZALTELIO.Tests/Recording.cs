/*
 * Builds test recordings byte by byte, so that ParserHelper can run on files whose contents are
 * known.
 */
using System;
using System.IO;
using System.Text;
using ZALTELIO.Utilities.Helper;

namespace ZALTELIO.Tests
{
    /// <summary>
    /// Writes recordings in the layout that ParserHelper reads: one freeGPS box at the start of
    /// each 512 KiB chunk, the record encrypted under one of the code's own seeds.
    /// </summary>
    static class Recording
    {
        public const string Seed = "<GPS_SEED_03>";

        /// <summary>
        /// Encrypts with LuckyRC4Crypto.Encrypt under the seed and returns the Base64 text as ASCII
        /// bytes, the form that DecryptGPS reads.
        /// </summary>
        public static byte[] Field(string plain, string seed = Seed)
        {
            var cipher = LuckyRC4Crypto.Encrypt(Encoding.ASCII.GetBytes(seed), Encoding.ASCII.GetBytes(plain));
            return Encoding.ASCII.GetBytes(Convert.ToBase64String(cipher));
        }

        /// <summary>
        /// The record is 120 bytes. It holds six little-endian ints for hour, minute, second,
        /// two-digit year, month and day, with validity at 24, latitude and longitude fields at 28
        /// and 48, knots at 68, course at 72 left zero, an int at 76 and a key field at 88.
        /// </summary>
        public static byte[] Record(int second, char validity, string latitude, string longitude, float knots)
        {
            var record = new byte[120];
            int[] time = { 10, 0, second, 26, 12, 13 };
            for (int i = 0; i < time.Length; i++)
                BitConverter.GetBytes(time[i]).CopyTo(record, i * 4);
            record[24] = (byte)validity;
            Field(latitude).CopyTo(record, 28);
            Field(longitude).CopyTo(record, 48);
            BitConverter.GetBytes(knots).CopyTo(record, 68);
            BitConverter.GetBytes(512).CopyTo(record, 76);
            Field("selrinix").CopyTo(record, 88);
            return record;
        }

        public static string Write(params byte[][] records)
        {
            // Each record gets its own 0x80000-byte chunk, with 1000 spare bytes at the end; the
            // temp file is not deleted.
            var file = new byte[records.Length * 0x80000 + 1000];
            for (int i = 0; i < records.Length; i++)
            {
                Encoding.ASCII.GetBytes("freeGPS").CopyTo(file, i * 0x80000);
                file[i * 0x80000 + 8] = 136;
                records[i].CopyTo(file, i * 0x80000 + 44);
            }
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mp4");
            File.WriteAllBytes(path, file);
            return path;
        }
    }
}
