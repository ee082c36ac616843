/*
 * Formats a coordinate as degrees, whole minutes and seconds to one decimal.
 */
using System;

namespace ZALTELIO.Utilities.Extension
{
    public static class DecimalExtension
    {
        /// <summary>
        /// Degrees, minutes and seconds. For example, 39.9 gives 39°54'0.0".
        /// </summary>
        public static string ToCoordinateToString(this decimal value)
        {
            var degrees = Math.Floor(value);
            var minutes = (value - degrees) * 60;
            // Seconds come from the fraction of the minutes: 39.91 gives 54.6 minutes, so
            // 39°54'36.0".
            var seconds = (minutes - Math.Floor(minutes)) * 60;
            return string.Format("{0:0}°{1:0}'{2:0.0}\"", degrees, Math.Floor(minutes), seconds);
        }
    }
}
