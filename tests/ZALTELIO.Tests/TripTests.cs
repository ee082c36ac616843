/*
 * Checks AccelerationCounter's trip statistics, TrackingHelper's distances and the labels that
 * CourseHelper gives. It builds records that hold only a time, speed and course, or only a
 * position.
 */
using System;
using System.Collections.Generic;
using Xunit;
using ZALTELIO.Utilities.Enum;
using ZALTELIO.Utilities.Helper;
using ZALTELIO.Utilities.Model;

namespace ZALTELIO.Tests
{
    public class TripTests
    {
        static GPRMC At(int second, decimal? speed, decimal course = 0)
        {
            return new GPRMC { UTC = new DateTime(2026, 12, 13, 10, 0, second), SpeedinKnots = speed, Course = course };
        }

        static GPRMC Point(decimal? latitude, decimal? longitude)
        {
            return new GPRMC { Latitude = latitude, Longitude = longitude };
        }

        [Fact]
        public void StatisticsMeasureFromLatestStopBeforeFirstPeak()
        {
            var trip = new List<GPRMC> { At(3, 0), At(5, 0.5M), At(12, 105), At(20, 130), At(25, 0), At(40, 130) };

            // Timing starts at the latest stop before the first peak. Speed 0.5 at second 5 counts
            // as stopped and 100 is passed at 12, giving 7 s. Speed 130 is first reached at 20,
            // giving 15 s, and the later 130 at 40 is ignored.
            Assert.Equal(TimeSpan.FromSeconds(7), AccelerationCounter.GetZeroTo100Time(trip));
            Assert.Equal(TimeSpan.FromSeconds(15), AccelerationCounter.GetZeroToMaxTime(trip, out decimal maxSpeed));
            Assert.Equal(130M, maxSpeed);
            // Null speeds and null records are skipped; 36 over 1000 gives 0.036.
            Assert.Equal(130M, AccelerationCounter.GetMaxSpeed(new List<GPRMC> { At(0, null), null, At(1, 130) }));
            Assert.Equal(0.036M, AccelerationCounter.AccelerationCalculation(36, 1000));
        }

        [Fact]
        public void StatisticsWithoutEarlierStopAreNull()
        {
            var trip = new List<GPRMC> { At(0, 120), At(5, 0) };

            // With no stop before the speed, both times are null and the out speed is 0.
            Assert.Null(AccelerationCounter.GetZeroTo100Time(trip));
            Assert.Null(AccelerationCounter.GetZeroToMaxTime(trip, out decimal maxSpeed));
            Assert.Equal(0M, maxSpeed);
        }

        [Fact]
        public void DistanceSumsLegsAndSkipsMissingCoordinates()
        {
            // One degree of latitude comes to about 111.1 at one decimal. In the list, the point
            // without a latitude is skipped, which leaves one leg.
            Assert.Equal(111.1, TrackingHelper.CalculateDistance(Point(0, 0), Point(1, 0)), 1);
            Assert.Equal(111.1, TrackingHelper.CalculateDistance(new List<GPRMC> { Point(0, 0), Point(1, 0), Point(null, 1) }), 1);
            Assert.Equal(0, TrackingHelper.CalculateDistance(Point(39.9M, 116.4M), Point(39.9M, 116.4M)));
        }

        [Fact]
        public void ForwardLastsWhileSpeedDoesNotDropAndMissingSpeedGivesNone()
        {
            var trip = new CourseHelper().Parse(new List<GPRMC> { At(0, 0), At(1, 10), At(2, 20), At(3, 15) });
            // The rising speeds 0, 10 and 20 are Forward, while the drop to 15 gives None, as does
            // a missing speed.
            Assert.Equal(new[] { CourseType.Forward, CourseType.Forward, CourseType.Forward, CourseType.None }, trip.ConvertAll(it => it.CourseType).ToArray());

            var gap = new CourseHelper().Parse(new List<GPRMC> { At(0, 0), At(1, 10), At(2, null) });
            Assert.Equal(CourseType.Forward, gap[1].CourseType);
            Assert.Equal(CourseType.None, gap[2].CourseType);
        }

        [Fact]
        public void GradualBrakingIsBackAndGradualLeftTurnIsLeft()
        {
            var braking = new CourseHelper().Parse(new List<GPRMC> { At(0, 60), At(1, 58), At(2, 57), At(3, 56), At(4, 40) });
            // Small steady drops in speed mark record 2 Back, and the same pattern in course, with
            // speed 0, marks it Left.
            Assert.Equal(CourseType.Back, braking[2].CourseType);

            var turn = new CourseHelper().Parse(new List<GPRMC> { At(0, 0, 90), At(1, 0, 88), At(2, 0, 87), At(3, 0, 86), At(4, 0, 70) });
            Assert.Equal(CourseType.Left, turn[2].CourseType);
        }
    }
}
