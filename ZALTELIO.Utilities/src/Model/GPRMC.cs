/*
 * Defines the record type for one decoded GPS fix, filled by GPRMCHelper and labelled by
 * CourseHelper.
 */
using System;
using System.Xml.Serialization;
using ZALTELIO.Utilities.Enum;


namespace ZALTELIO.Utilities.Model
{
    /// <summary>
    /// One decoded GPS record. ToGPRMC stores SpeedinKnots as the raw value times 1.852 and
    /// Course as the raw value.
    /// </summary>
    public class GPRMC
    {
        public GPRMC()
        {
           
        }

        public byte[] Original { get; set; }

        /// <summary>
        /// Built from the record's own date and time bytes; the resulting DateTime Kind is
        /// Unspecified.
        /// </summary>
        public DateTime  UTC { get; set; }

        public bool Validity { get; set; }

        public decimal? Latitude { get; set; }

        /// <summary>
        /// Keeps the decoded latitude when ConvertToChinaGPS rewrites Latitude.
        /// </summary>
        public decimal? OriginLatitude { get; set; }

        public bool North { get; set; }

        public decimal? Longitude { get; set; }

        public decimal? OriginLongitude { get; set; }

        public bool East { get; set; }

        /// <summary>
        /// ToGPRMC leaves this null only on a failed decode; AccelerationCounter compares it
        /// against 1 and 100.
        /// </summary>
        public decimal? SpeedinKnots { get; set; }

        public decimal? Course { get; set; }

        public decimal? Variation { get; set; }

        public bool Variation_East { get; set; }

        public string Mode { get; set; }

        public bool IsValid { get; set; }

        /// <summary>
        /// Set by CourseHelper.Parse.
        /// </summary>
        public CourseType CourseType { get; set; }
 
    }
}
