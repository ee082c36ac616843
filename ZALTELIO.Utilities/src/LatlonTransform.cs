/*
 * Shifts a latitude/longitude pair by a position-dependent offset inside a fixed bounding box.
 * transform checks the box with outOfChina and gets metre offsets from transformLat and
 * transformLon. It then converts those offsets to degrees using the ellipsoid constants.
 */
using System;
namespace ZALTELIO.Utilities
{
    public class LatlonTransform
    {
        const double pi = Math.PI;
        /// <summary>
        /// a enters the radius formulas below as the ellipsoid's semi-major axis in metres, and ee
        /// as its squared eccentricity.
        /// </summary>
        const double a = 6378245.0;
        const double ee = 0.00669342162296594323;

        /// <summary>
        /// Takes degrees in and gives degrees out. The offsets are computed relative to 35 N, 105
        /// E, turned from metres into degrees at this latitude, and then added to the input. A
        /// position outside the covered region comes back unchanged.
        /// </summary>
        public static  void transform(double wgLat, double wgLon,out double mgLat,out double mgLon)
        
        {
          if (outOfChina(wgLat, wgLon))
          {
              mgLat = wgLat;
              mgLon = wgLon;
              return;
          }
          double dLat = transformLat(wgLon - 105.0, wgLat - 35.0);
          double dLon = transformLon(wgLon - 105.0, wgLat - 35.0);

          double radLat = wgLat / 180.0 * pi;
          double magic = Math.Sin(radLat);
          magic = 1 - ee * magic * magic;
          double sqrtMagic = Math.Sqrt(magic);

          // Latitude is divided by the meridian radius a(1−ee)/(1−ee·sin²φ)^1.5, and longitude by
          // the parallel's radius a·cosφ/√(1−ee·sin²φ). Each metre-to-degree factor is
          // 180/(radius·π).
          dLat = (dLat * 180.0) / ((a * (1 - ee)) / (magic * sqrtMagic) * pi);
          dLon = (dLon * 180.0) / (a / sqrtMagic * Math.Cos(radLat) * pi);

          mgLat = wgLat + dLat;
          mgLon = wgLon + dLon;
              
        }


        private static bool outOfChina(double lat, double lon)
        {
            // A point exactly on a bound counts as inside the box.
            if (lon < 72.004 || lon > 137.8347)
                return true;
            if (lat < 0.8293 || lat > 55.8271)
                return true;
            return false;
        }


        private static double transformLat(double x, double y)
        {
            // x and y are the longitude and latitude offsets from the reference point in degrees.
            // The sine terms add a periodic ripple to the polynomial base.
            double ret = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * pi) + 20.0 * Math.Sin(2.0 * x * pi)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(y * pi) + 40.0 * Math.Sin(y / 3.0 * pi)) * 2.0 / 3.0;
            ret += (160.0 * Math.Sin(y / 12.0 * pi) + 320 * Math.Sin(y * pi / 30.0)) * 2.0 / 3.0;
            return ret;
        }

        private static double transformLon(double x, double y)
        {
            // Same structure as transformLat with different coefficients, but its ripple terms are
            // driven by x instead of y.
            double ret = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * pi) + 20.0 * Math.Sin(2.0 * x * pi)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(x * pi) + 40.0 * Math.Sin(x / 3.0 * pi)) * 2.0 / 3.0;
            ret += (150.0 * Math.Sin(x / 12.0 * pi) + 300.0 * Math.Sin(x / 30.0 * pi)) * 2.0 / 3.0;
            return ret;
        }  

    }
}
