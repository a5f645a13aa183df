using System;
using IslamicPrayerTimes.ProjectClass;
using Xunit;

namespace IslamicPrayerTimes.Tests
{
    /// <summary>
    /// PrayTime against times from an independent calculation, within 2 minutes.
    /// </summary>
    public class PrayTimeTests
    {
        private static string[] Times(int calcMethod, int asrMethod, int year, int month, int day,
            double latitude, double longitude, double timeZone)
        {
            PrayTime prayTime = new PrayTime();
            prayTime.setCalcMethod(calcMethod);
            prayTime.setAsrMethod(asrMethod);
            return prayTime.getDatePrayerTimes(year, month, day, latitude, longitude, timeZone);
        }

        private static double Minutes(string time)
        {
            // "05:20" parses as 5 hours 20 minutes, which is 320 minutes.
            return TimeSpan.Parse(time).TotalMinutes;
        }

        /// <summary>
        /// Only indexes present in expected are compared, so a one-item array checks a single time.
        /// The 2-minute tolerance is inclusive.
        /// </summary>
        private static void AssertNear(string[] expected, string[] actual)
        {
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.True(Math.Abs(Minutes(expected[i]) - Minutes(actual[i])) <= 2,
                    "time " + i + ": expected " + expected[i] + ", got " + actual[i]);
            }
        }

        [Fact]
        public void KarachiWithStandardAndHanafiAsr()
        {
            AssertNear(new[] { "05:20", "06:36", "12:40", "16:06", "18:43", "18:43", "19:59" },
                Times(1, 0, 2026, 3, 20, 24.8607, 67.0011, 5));
            // Asr method 1 changes Asr, index 3, from 16:06 to 17:01 for the same day and place.
            AssertNear(new[] { "17:01" }, new[] { Times(1, 1, 2026, 3, 20, 24.8607, 67.0011, 5)[3] });
        }

        [Fact]
        public void LondonInWinterWithMwl()
        {
            AssertNear(new[] { "05:55", "07:59", "11:55", "13:35", "15:51", "15:51", "17:49" },
                Times(3, 0, 2026, 12, 14, 51.5074, -0.1278, 0));
        }

        [Fact]
        public void UmmAlQuraIshaIsNinetyMinutesAfterMaghrib()
        {
            string[] times = Times(4, 0, 2026, 6, 21, 21.4225, 39.8262, 3);
            AssertNear(new[] { "19:06" }, new[] { times[4] });
            // Exact equality means the 90-minute Isha offset must come out whole, with no rounding
            // drift.
            Assert.Equal(90, Minutes(times[6]) - Minutes(times[5]));
        }

        [Fact]
        public void FajrAndIshaKeepToTheirPartOfTheNightNearMidsummerInLondon()
        {
            string[] times = Times(3, 0, 2026, 6, 21, 51.5074, -0.1278, 0);
            AssertNear(new[] { "01:31", "22:27" }, new[] { times[0], times[6] });
            // Near midsummer at this latitude Fajr falls after midnight and Isha before it, and
            // the two must stay distinct.
            Assert.NotEqual(times[0], times[6]);
        }
    }
}
