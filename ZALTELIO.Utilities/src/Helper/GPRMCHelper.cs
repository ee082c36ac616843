/*
 * Decodes fixed-layout binary records into GPRMC and GSensor objects and adjusts decoded tracks.
 * ToGPRMC reads a 16-byte key block and recovers the key through LuckyRC4Crypto.GetKey. It then
 * decrypts the latitude and longitude fields with that key and reads speed, course, time and a
 * validity flag from fixed offsets. ConvertToChinaGPS rewrites positions in place through
 * LatlonTransform, leaving the Origin values as decoded. The Base64 helpers convert through ASCII
 * text.
 */
using ZALTELIO.Utilities.Enum;
using ZALTELIO.Utilities.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using ZALTELIO.Utilities.Extension;

namespace ZALTELIO.Utilities.Helper
{
    public static class GPRMCHelper
    {
        public static GPRMC ToGPRMC(this List<byte> byteList)
        {
            return ToGPRMC(byteList.ToArray());
        }

        public static GPRMC ToGPRMC(this byte[] bytes)
        {
            
                try{
                var keyBlock = new byte[16];

            

                // Bytes 88 to 103 hold the encoded key block. The latitude and longitude
                // ciphertexts follow at 28 and 48, 20 bytes each.
                Buffer.BlockCopy(bytes, 88, keyBlock, 0, 16);

                var key = LuckyRC4Crypto.GetKey(keyBlock);

                // Only the sign of these two values is used, to set North and East.
                var rawLatitude = (decimal)bytes.ToInt(15) / 10000000;
                var rawLongitude = (decimal)bytes.ToInt(19) / 10000000;

            
                var bLatitude = new byte[20];

                Buffer.BlockCopy(bytes, 28, bLatitude, 0, 20);
                var latitude = LuckyRC4Crypto.DecryptGPS(bLatitude,key);
            
                var bLongitude = new byte[20];

                Buffer.BlockCopy(bytes, 48, bLongitude, 0, 20);

                var longitude = LuckyRC4Crypto.DecryptGPS(bLongitude, key);

                // Turns degrees-and-minutes into decimal degrees: a decrypted 31.30 becomes 31 +
                // 0.30 × 10 / 6 = 31.5. The trailing % 1 keeps only the fractional part of the
                // converted minutes.
                latitude = Math.Floor(latitude) + (latitude % 1) * 10 / 6 % 1;
                longitude = Math.Floor(longitude) + (longitude % 1) * 10 / 6 % 1;

                // Byte 24 is compared with the ASCII character 'A' to set IsValid.
                var validity = bytes[24];
            
                // Time fields are single bytes: 0, 4 and 8 hold hour, minute and second; 12, 16
                // and 20 hold years after 2000, month and day. An impossible date makes the
                // DateTime constructor throw, which lands in the catch.
                var gprmc = new GPRMC()
                {
                    Original = bytes,
                    OriginLatitude = latitude,
                    Latitude = latitude,
                    North = rawLatitude >= 0,
                    OriginLongitude = longitude,
                    Longitude = longitude,
                    East = rawLongitude >= 0,
                    SpeedinKnots = Convert.ToDecimal(bytes.ToSingle(68) * 1.852),
                    Course = Convert.ToDecimal(bytes.ToSingle(72)),
                    UTC = new DateTime(2000 + bytes[12], bytes[16], bytes[20], bytes[0], bytes[4], bytes[8]),
                    IsValid = validity == 'A'
                };

                return gprmc;
            }
            catch (Exception)
            {
                // Any exception, such as a short array or a bad date, yields a record with only
                // Original set and IsValid false, so Latitude and Longitude stay null. A failed
                // coordinate decryption does not reach here, because DecryptGPS returns 0 instead
                // of throwing.
                return new GPRMC()
                {
                    Original = bytes,
                    IsValid = false
                };
            }
        }


        public static GSensor ToGSensor(this byte[] bytes)
        {
            // Each axis is read at offset 76, 80 or 84 and divided by 256, so a raw 512 gives 2.
            var gSensor = new GSensor()
            {
                X = (decimal)bytes.ToInt(76) / 256,
                Y = (decimal)bytes.ToInt(80) / 256,
                Z = (decimal)bytes.ToInt(84) / 256
            };

            return gSensor;
        }



       public static List<GPRMC> ConvertToChinaGPS(this List<GPRMC> model)
        {
            // Records lacking either coordinate are skipped. The rest are changed in place, and
            // the same list is returned.
            foreach (var it in model.Where(it => it.Latitude.HasValue && it.Longitude.HasValue))
            {
                LatlonTransform.transform((double)it.Latitude, (double)it.Longitude, out double lat, out double lon);
                it.Latitude = (decimal)lat;
                it.Longitude = (decimal)lon;
            }
            return model;
        }

        private static decimal? TryConvertDecimal(string input)
        {
            try
            {
                // A null string converts to 0, and unparseable text gives null.
                return Convert.ToDecimal(input);
            }
            catch
            {
                return null;
            }
        }

        public static string Base64Encode(string plainText)
        {
            // ASCII encoding replaces characters outside 0 to 127 with '?', so non-ASCII text does
            // not round-trip.
            var plainTextBytes = System.Text.Encoding.ASCII.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        public static string Base64Decode(string base64EncodedData)
        {
            byte[] data = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.ASCII.GetString(data);
        }

  


    }
}
