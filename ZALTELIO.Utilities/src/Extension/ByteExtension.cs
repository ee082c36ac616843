using System;

namespace ZALTELIO.Utilities.Extension
{
    public static class ByteExtension
    {
        /// <summary>
        /// 32-bit little-endian integer at index.
        /// </summary>
        public static int ToInt(this byte[] bytes, int index)
        {
            return BitConverter.ToInt32(bytes, index);
        }

        /// <summary>
        /// 32-bit little-endian float at index.
        /// </summary>
        public static float ToSingle(this byte[] bytes, int index)
        {
            return BitConverter.ToSingle(bytes, index);
        }
    }
}
