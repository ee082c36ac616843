/*
 * Runs ParserHelper.Excute on recordings written by Recording and checks the decoded track and the
 * position shift for tracks in China. It also checks record decoding under another culture, the
 * results of failed decoding, and the cipher and Base64 helpers.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Xunit;
using ZALTELIO.Utilities.Enum;
using ZALTELIO.Utilities.Helper;

namespace ZALTELIO.Tests
{
    public class ParserTests
    {
        [Fact]
        public void ExcuteReadsShiftsFillsLabelsAndCachesTrackInChina()
        {
            var path = Recording.Write(
                Recording.Record(0, 'A', "3954.0000", "11624.0000", 0),
                Recording.Record(1, 'V', "0000.0000", "0000.0000", 5),
                Recording.Record(2, 'A', "3954.6000", "11624.6000", 20));

            var data = ParserHelper.Excute(path);

            // Each of the three records yields ten track records and one G-sensor entry.
            Assert.Equal(30, data.GPRMCs.Count);
            Assert.Equal(3, data.GSensors.Count);
            Assert.Equal(2M, data.GSensors[0].X);
            Assert.True(data.IsInChina);
            var first = data.GPRMCs[0];
            // Fields hold degrees and minutes, so 3954.0000 is 39 + 54/60 = 39.9. The Origin
            // values keep this, while Latitude and Longitude are shifted by 0.0005 to 0.01
            // degrees.
            Assert.Equal(39.9M, first.OriginLatitude);
            Assert.Equal(116.4M, first.OriginLongitude);
            Assert.InRange(Math.Abs(first.Latitude.Value - 39.9M), 0.0005M, 0.01M);
            Assert.InRange(Math.Abs(first.Longitude.Value - 116.4M), 0.0005M, 0.01M);
            // Record 10, which comes from the V record, is invalid, and records 10 and 19 repeat
            // record 9's position.
            Assert.False(data.GPRMCs[10].IsValid);
            Assert.Equal(data.GPRMCs[9].Latitude, data.GPRMCs[10].Latitude);
            Assert.Equal(data.GPRMCs[9].Longitude, data.GPRMCs[19].Longitude);
            Assert.Equal(CourseType.Forward, first.CourseType);
            // A second call on the same path returns the cached object.
            Assert.Same(data, ParserHelper.Excute(path));
        }

        [Fact]
        public void ExcuteLeavesTrackOutsideChinaUnshifted()
        {
            var data = ParserHelper.Excute(Recording.Write(Recording.Record(0, 'A', "4851.0000", "0221.0000", 0)));

            Assert.False(data.IsInChina);
            // 4851.0000 is 48 + 51/60 = 48.85, left unshifted because the point lies outside
            // China.
            Assert.Equal(48.85M, data.GPRMCs[0].Latitude);
            Assert.Equal(data.GPRMCs[0].OriginLongitude, data.GPRMCs[0].Longitude);
        }

        [Fact]
        public void RecordKeepsCourseInDegreesFullYearAndPointDecimalsUnderAnyCulture()
        {
            var record = Recording.Record(0, 'A', "3954.6000", "11624.0000", 0);
            BitConverter.GetBytes(90f).CopyTo(record, 72);
            var culture = CultureInfo.CurrentCulture;
            // German uses a comma for decimals, yet 3954.6000 must still give 39 + 54.6/60 =
            // 39.91, and the float at offset 72 becomes the course.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var gprmc = record.ToGPRMC();
                Assert.Equal(90M, gprmc.Course);
                // The two-digit year that Recording writes gains its century.
                Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), gprmc.UTC);
                Assert.Equal(39.91M, gprmc.Latitude);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DecodingFailuresGiveInvalidRecordEmptyKeyOrZero()
        {
            var shortRecord = new byte[50];
            var garbled = new byte[120];
            Assert.False(shortRecord.ToGPRMC().IsValid);
            // A record too short to decode is invalid and still keeps its input bytes as Original.
            Assert.Same(shortRecord, shortRecord.ToGPRMC().Original);
            Assert.False(garbled.ToGPRMC().IsValid);

            // A key field encrypted under another seed gives an empty key, and text that is not
            // Base64 decrypts to zero.
            Assert.Equal("", LuckyRC4Crypto.GetKey(Recording.Field("selrinix", "another seed")));
            Assert.Equal(0M, LuckyRC4Crypto.DecryptGPS(Encoding.ASCII.GetBytes("not base64!"), Recording.Seed));
        }

        [Fact]
        public void CipherAndBase64FollowTheirStandards()
        {
            var cipher = LuckyRC4Crypto.Encrypt(Encoding.ASCII.GetBytes("Key"), Encoding.ASCII.GetBytes("Plaintext"));
            // Encrypt must give this fixed ciphertext, and Decrypt must restore the plaintext;
            // invalid Base64 throws FormatException.
            Assert.Equal("BBF316E8D940AF0AD3", BitConverter.ToString(cipher).Replace("-", ""));
            Assert.Equal("Plaintext", Encoding.ASCII.GetString(LuckyRC4Crypto.Decrypt(Encoding.ASCII.GetBytes("Key"), cipher)));

            Assert.Equal("c2VscmluaXg=", GPRMCHelper.Base64Encode("selrinix"));
            Assert.Equal("selrinix", GPRMCHelper.Base64Decode("c2VscmluaXg="));
            Assert.Throws<FormatException>(() => GPRMCHelper.Base64Decode("%%"));
        }
    }
}
