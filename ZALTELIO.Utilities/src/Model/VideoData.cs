/*
 * Aggregates decoded GPS records, sensor samples and summary figures such as peak speed and
 * acceleration times for one file.
 */
using System;
using System.Collections.Generic;

namespace ZALTELIO.Utilities.Model
{
    public class VideoData
    {
        /// <summary>
        /// Both lists start empty, so they are non-null unless a caller assigns null.
        /// </summary>
        public VideoData()
        {
            GPRMCs = new List<GPRMC>();
            GSensors = new List<GSensor>();
        
        }

        public List<GPRMC> GPRMCs { get; set; }

        public List<GSensor> GSensors { get; set; }

        public int MaxSpeed { get; set; }

        public bool IsInChina { get; set; }

        public TimeSpan? ZeroToMaxSpeedTime { get; set; }

        public TimeSpan? ZeroTo100Time { get; set; }


    }
}
