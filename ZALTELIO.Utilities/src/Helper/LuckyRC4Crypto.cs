/*
 * Decrypts GPS fields with an RC4 stream cipher. GetKey base64-decodes a key block and tries a
 * fixed list of twenty seeds until one decrypts it to a known marker string. DecryptGPS then uses
 * that seed to decrypt a base64 coordinate field and parse it as a number. Encrypt and Decrypt are
 * the same operation, since the cipher XORs a keystream into the data.
 */
using System;
using System.Text;

namespace ZALTELIO.Utilities.Helper
{
    public class LuckyRC4Crypto
    {
        public static decimal DecryptGPS(byte[] gps, string key)
        {
            try
            {
                // Fields are NUL-padded ASCII base64, and the padding is stripped before decoding.
                // The plaintext is parsed with the invariant culture and divided by 100, so the
                // text 3130 gives 31.30; any failure returns 0.
                string base64 = Encoding.ASCII.GetString(gps);
                var data = Convert.FromBase64String(base64.Replace("\0", ""));

                var plain = Decrypt(Encoding.ASCII.GetBytes(key), data);

                var value = Convert.ToDecimal(Encoding.ASCII.GetString(plain), System.Globalization.CultureInfo.InvariantCulture);

                return value / 100M;
            }
            catch (Exception)
            {
                return 0M;
            }
        }

        public static string GetKey(byte[] keyBytes)
        {
            string base64 = Encoding.ASCII.GetString(keyBytes);
            var data = Convert.FromBase64String(base64.Replace("\0", ""));

            // Seeds are tried in array order, and the first whose decryption matches the marker
            // wins; otherwise the method falls through to its final return.
            foreach (var seed in seeds())
            {
                var plain = Decrypt(Encoding.ASCII.GetBytes(seed), data);
                if (Encoding.ASCII.GetString(plain) == "selrinix")
                {
                    return seed;
                }
            }

            return "";
        }

        private static string[] seeds()
        {
            var seeds = new string[] { 
            "<GPS_SEED_01>", 
            "<GPS_SEED_02>", 
            "<GPS_SEED_03>", 
            "<GPS_SEED_04>", 
            "<GPS_SEED_05>", 
            "<GPS_SEED_06>", 
            "<GPS_SEED_07>", 
            "<GPS_SEED_08>",
            "<GPS_SEED_09>", 
            "<GPS_SEED_10>", 
            "<GPS_SEED_11>", 
            "<GPS_SEED_12>", 
            "<GPS_SEED_13>", 
            "<GPS_SEED_14>", 
            "<GPS_SEED_15>", 
            "<GPS_SEED_16>", 
            "<GPS_SEED_17>", 
            "<GPS_SEED_18>", 
            "<GPS_SEED_19>",
            "<GPS_SEED_20>" };

            return seeds;
        }

        public static byte[] Encrypt(byte[] pwd, byte[] data)
        {
            int a, i, j, t;
            int[] s = new int[256];
            int[] k = new int[256];

            byte[] cipher = new byte[data.Length];

            // Key schedule: s repeats the key across 256 slots and k starts as the identity
            // permutation. pwd needs at least one byte, or the modulo divides by zero.
            for (i = 0; i < 256; i++)
            {
                s[i] = pwd[i % pwd.Length];
                k[i] = i;
            }

            // Shuffles k using the key, as in RC4's key-scheduling step.
            for (j = i = 0; i < 256; i++)
            {
                j = (j + k[i] + s[i]) % 256;
                t = k[i];
                k[i] = k[j];
                k[j] = t;
            }

            a = j = i = 0;

            // Each step advances a and j, swaps k[a] and k[j], and XORs the byte at k[(k[a]+k[j])
            // % 256] into the data. The state is rebuilt on every call, so each call starts the
            // keystream afresh.
            for (i = 0; i < data.Length; i++)
            {
                a++;
                a %= 256;
                j += k[a];
                j %= 256;
                t = k[a];
                k[a] = k[j];
                k[j] = t;
                int tmp = k[(k[a] + k[j]) % 256];
                cipher[i] = (byte)(data[i] ^ tmp);
            }

            return cipher;
        }

        public static byte[] Decrypt(byte[] pwd, byte[] data)
        {
            // Applying the same keystream twice restores the input, so decryption reuses Encrypt.
            return Encrypt(pwd, data);
        }
    }
}
