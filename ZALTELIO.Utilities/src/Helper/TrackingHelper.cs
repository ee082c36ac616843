/*
 * Measures track length from GPS records. The pairwise overload finds the central angle between
 * two positions by the spherical law of cosines and scales it. The list overload sums that over
 * consecutive records, skipping any pair with a null coordinate.
 */
using ZALTELIO.Utilities.Model;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ZALTELIO.Utilities.Helper
{
   public static class TrackingHelper
   {
       private static double DegreesToRadians(double degrees)
       {
           return degrees * Math.PI / 180;
       }

       public static double CalculateDistance(GPRMC gprmc1 ,GPRMC gprmc2)
       {
           // The distance is the angle's share of a full turn times R: points 90° apart give c =
           // π/2, and 40000 × (π/2) / (2π) = 10000.
           var R = 40000d;
           var distance = 0d;
           // A null coordinate makes the cast throw, so this overload needs both positions set.
           double lat1 = DegreesToRadians((double)gprmc1.Latitude);
           double lon1 = DegreesToRadians((double)gprmc1.Longitude);
           double lat2 = DegreesToRadians((double)gprmc2.Latitude);
           double lon2 = DegreesToRadians((double)gprmc2.Longitude);
           double dLon = Math.Abs(lon1 - lon2);

           if (dLon > Math.PI)
           {
               dLon = (2 * Math.PI) - dLon;
           }
           double c = Math.Acos(Math.Sin(lat2) * Math.Sin(lat1) + Math.Cos(lat2) * Math.Cos(lat1) * Math.Cos(dLon));

           distance = R * c / (2 * Math.PI);
           // Rounding can push the Acos argument just past 1, which gives NaN. NaN is the only
           // value unequal to itself, and it is reported as 0.
           if (distance != distance)
           {
               return 0;
           }
           return distance;
       }

       public static double CalculateDistance(List<GPRMC> gprmcs)
       {
           try
           {
               var distance = 0d;
               for (int i = 0; i < gprmcs.Count() - 1; i++)
               {
                   var gprmc1 = gprmcs[i];
                   var gprmc2 = gprmcs[i + 1];

                   if (gprmc1.Latitude != null && gprmc1.Longitude != null && gprmc2.Latitude != null &&gprmc2.Longitude != null)
                   {
                       distance += CalculateDistance(gprmc1, gprmc2);
                   }                
               }
               return distance;
           }
           catch (Exception )
           {
               // Any exception, such as a null list or null record, returns 0 for the whole track
               // rather than a partial sum.
               return 0;
           }
       }
    }
}
