/*
 * Labels each GPS record in a track with a CourseType describing the manoeuvre under way. Parse
 * walks the list in order, and ParseSingle carries the previous record's type, speed and course
 * forward. While no type is active, GetSensor looks ahead over later records to start one. State
 * stays in the instance between Parse calls, so a reused instance continues from the last record
 * it saw.
 */
using ZALTELIO.Utilities.Enum;
using ZALTELIO.Utilities.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZALTELIO.Utilities.Helper
{
    public class CourseHelper
    {
        /// <summary>
        /// Type of the previous record; None makes the next record run the look-ahead.
        /// </summary>
        private CourseType lastCourseType = CourseType.None;
        private decimal SensorForwardAccelerationValue  = 0.5M;
        private decimal SensorBackAccelerationValue = 5M;
        private decimal SensorCourseRightValue = 0.5M;
        private decimal SensorCourseLeftValue = 0.5M;
        private decimal SensorCourseRange = 10M;
        private DateTime lastRecordTime;
        private decimal lastSpeed = 0;
        private decimal lastCourse = 0;
        List<GPRMC> model;

        public List<GPRMC> Parse(List<GPRMC> list)
        {
            // GetSensor reads the list through this field, so it must be set before the loop; the
            // same list is modified and returned.
            model = list;

            foreach (var it in model)
            {
                ParseSingle(it);
            }
        
            return model;
        }

        private GPRMC ParseSingle(GPRMC gprmc)
        {
            CourseType courseType = CourseType.None;
            if (gprmc.Course != null && gprmc.SpeedinKnots != null)
            {
                // An active type continues only while its trend holds: speed not falling for
                // Forward, not rising for Back, course not falling for Right, not rising for Left.
                // Otherwise this record gets None, and the look-ahead runs on the next record, not
                // this one.
                switch (lastCourseType)
                {
                    case CourseType.Forward:
                        if (gprmc.SpeedinKnots >= lastSpeed)
                            courseType = CourseType.Forward;
                        break;
                    case CourseType.Back:
                        if (gprmc.SpeedinKnots <= lastSpeed)
                            courseType = CourseType.Back;
                        break;
                    case CourseType.Right:
                        if (gprmc.Course >= lastCourse)
                            courseType = CourseType.Right;
                        break;
                    case CourseType.Left:
                        if (gprmc.Course <= lastCourse)
                            courseType = CourseType.Left;
                        break;
                    default:
                        courseType = GetSensor(gprmc);
                        break;
                }
            }
            // Records lacking speed or course also get None, which ends any active type.
            lastCourseType = courseType;
           
            // These values are updated only after classification, so GetSensor compares the
            // look-ahead against the previous record's speed and course.
            if (gprmc.SpeedinKnots != null)
                lastSpeed = (decimal)gprmc.SpeedinKnots;

            if (gprmc.Course != null)
                lastCourse = (decimal)gprmc.Course;
           
            lastRecordTime = gprmc.UTC;

            gprmc.CourseType = courseType;
            
            return gprmc;
        }

        private CourseType GetSensor(GPRMC gprmc)
        {
            CourseType type = CourseType.None;

            // Takes up to 30 records with a later UTC, in list order rather than sorted by time.
            var nextSensor = model.Where(it => it.UTC > gprmc.UTC).Take(30).ToList();
            
            // Each later test overwrites the earlier one, so Left outranks Right, Right outranks
            // Back, and Back outranks Forward. For example, lastSpeed 20 with a look-ahead peak of
            // 27 gives Forward, but a course drop of more than 5 as well gives Left. Course is
            // compared as a plain number, and Max and Min ignore null values.
            if (nextSensor.Count > 0)
            {

                var speed = nextSensor.Max(it => it.SpeedinKnots);
                if (speed > lastSpeed + 5)
                {
                    type = CourseType.Forward;
                }

                speed = nextSensor.Min(it => it.SpeedinKnots);
                if (speed < lastSpeed - 5)
                {
                    type = CourseType.Back;
                }

                speed = nextSensor.Max(it => it.Course);
                if (speed > lastCourse + 5)
                {
                    type = CourseType.Right;
                }

                speed = nextSensor.Min(it => it.Course);
                if (speed < lastCourse - 5)
                {
                    type = CourseType.Left;
                }
            }

            return type;
        }
    }
}
