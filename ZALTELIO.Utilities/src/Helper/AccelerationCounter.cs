/*
 * Computes acceleration figures from a decoded GPS track: the shortest standstill-to-100 interval,
 * the time from standstill to peak speed, the peak speed itself, and a speed-over-time ratio.
 * Records are paired by comparing their UTC values, not by their position in the list. The three
 * track methods turn any exception, including a search that finds nothing, into null or zero.
 */
using ZALTELIO.Utilities.Model;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ZALTELIO.Utilities.Helper
{
   public static class AccelerationCounter
    {
        public static TimeSpan? GetZeroTo100Time(List<GPRMC> model) 
        {
            try
            {
                var maxGPRMC = model.Where(it => it.SpeedinKnots > 100);
                var datas = model.Where(it => it.SpeedinKnots < 1); 
                // For each record under 1 that precedes some record over 100, this takes the gap
                // to the nearest later record over 100, then the smallest of those gaps. For
                // example, 0 at 10:00:00, 0.5 at 10:00:05 and 105 at 10:00:12 give 7 s. If no such
                // pair exists, Min throws on an empty sequence and the catch returns null.
                var result = datas.Where(it=>maxGPRMC.Any(max=>it.UTC < max.UTC)).Min(it => maxGPRMC.Where(max => it.UTC < max.UTC).Min(max => max.UTC.Subtract(it.UTC)));
                return result;
            }
            catch  
            {
                return null;
            }
        
        }

       public static TimeSpan? GetZeroToMaxTime(List<GPRMC> model,out decimal maxSpeed)
       {
           try
           {
                decimal maxSpeeds = model.Max(it => it.SpeedinKnots).Value;
               maxSpeed = maxSpeeds;
               var maxGPRMC = model.First(it => it.SpeedinKnots == maxSpeeds);

               var datas = model.Where(it => it.SpeedinKnots <= 1); 
               // The smallest gap belongs to the last standstill before the peak. For example, 0
               // at 10:00:00, 1 at 10:00:03 and a peak of 50 at 10:00:10 give 7 s. With no earlier
               // standstill, Min throws and maxSpeed is reset to 0.
               var result = datas.Where(it => it.UTC < maxGPRMC.UTC).Min(it => maxGPRMC.UTC.Subtract(it.UTC));
               return result;
           }
           catch
           {
               maxSpeed = 0;
               return null;
           }

       }

        public static decimal GetMaxSpeed(List<GPRMC> model)
        {
            
            try
            {
                // Null records are skipped. If no speed is set or the list is empty, Max yields
                // null, .Value throws and 0 is returned.
                var max = model.Where(it => it != null).Max(it => it.SpeedinKnots);
                return max.Value;
            }
            catch  
            {
                return 0M;
            }
        }

        public static decimal AccelerationCalculation(decimal vSpeed,int vMillisecond)
        {
            // The unit factors cancel, so the result is vSpeed / vMillisecond up to decimal
            // rounding; 36 over 1000 gives 0.036. A zero vMillisecond throws
            // DivideByZeroException.
            decimal kmPerHour = vSpeed * 1000 / 3600;
            decimal meterPerSecSquared = kmPerHour / 1000 / vMillisecond;
            decimal gValue = meterPerSecSquared * 1000 * 3600 / 1000;
            return gValue;       
        }
    }
}
