/*
 * Holds one chart point: an integer Index paired with a double Data value.
 */
using System;

namespace ZALTELIO.Utilities.Model
{
    public class LineChartData
    {
        public int Index { get; set; }

        public double Data { get; set; }
    }
}
