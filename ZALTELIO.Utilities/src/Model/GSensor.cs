/*
 * Holds one three-axis sample; ToGSensor fills each axis as the raw reading divided by 256.
 */
namespace ZALTELIO.Utilities.Model
{
    public class GSensor
    {
        public decimal X { get; set; }

        public decimal Y { get; set; }

        public decimal Z { get; set; }
    }
}
