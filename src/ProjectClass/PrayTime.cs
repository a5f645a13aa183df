using System;

namespace IslamicPrayerTimes.ProjectClass
{
    /// <summary>
    /// Works out a day's prayer times from the sun's position: its declination and the equation
    /// of time for the day, the hour angle at which it stands a given depth below the horizon, and
    /// the length of the Asr shadow, with Fajr and Isha kept to a part of the night by the angle
    /// rule at high latitudes. Times come back as "HH:mm" on the 24-hour clock, in the order
    /// 0 Fajar, 1 Sunrise, 2 Dhuhur, 3 Asr, 4 Sunset, 5 Maghrib, 6 Isha.
    /// </summary>
    public class PrayTime
    {
        /// <summary>
        /// Sunrise and sunset: the sun's upper edge on the horizon, with refraction.
        /// </summary>
        private const double SunsetDepth = 0.833;

        /// <summary>
        /// One row a calculation method, numbered as GetMethodName numbers them: the sun's depth
        /// below the horizon at Fajr, at Isha and at Maghrib, and the minutes from Maghrib to Isha
        /// for a method that counts Isha that way (0 for the others).
        /// </summary>
        private static readonly double[,] methodParams =
        {
            { 16, 14, 4, 0 },                   // 0 Ithna Ashari
            { 18, 18, SunsetDepth, 0 },         // 1 University of Islamic Sciences, Karachi
            { 15, 15, SunsetDepth, 0 },         // 2 ISNA
            { 18, 17, SunsetDepth, 0 },         // 3 MWL
            { 18.5, 0, SunsetDepth, 90 },       // 4 Umm al-Qura, Makkah
            { 19.5, 17.5, SunsetDepth, 0 },     // 5 Egyptian General Authority of Survey
            { 18, 17, SunsetDepth, 0 },         // 6 Custom
            { 17.7, 14, 4.5, 0 }                // 7 Institute of Geophysics, University of Tehran
        };

        private int calcMethod = 0;

        /// <summary>
        /// 0 Standard: the Asr shadow is the object's length plus its noon shadow; 1 Hanafi:
        /// twice the object's length plus its noon shadow.
        /// </summary>
        private int asrMethod = 0;

        public PrayTime()
        {
        }

        public void setCalcMethod(int methodID)
        {
            calcMethod = methodID;
        }

        public void setAsrMethod(int methodID)
        {
            asrMethod = methodID;
        }

        /// <summary>
        /// The seven times of the given day at the given place; timeZone is in hours east of UTC
        /// with any daylight saving already added.
        /// </summary>
        public string[] getDatePrayerTimes(int year, int month, int day, double latitude, double longitude, double timeZone)
        {
            // Julian date of the day's midnight in local solar time.
            double jDate = JulianDate(year, month, day) - longitude / (15 * 24.0);

            // First guesses in hours of local solar time; each pass works the sun out at the
            // times of the pass before.
            double[] times = { 5, 6, 12, 13, 18, 18, 18 };
            for (int i = 0; i < 2; i++)
            {
                times = ComputeTimes(jDate, latitude, times);
            }
            // High latitudes: Fajr and Isha stay within their depth / 60 part of the night, from
            // sunset to the next sunrise, where the sun doesn't reach the depth or reaches it later.
            double night = times[1] + 24 - times[4];
            times[0] = Math.Max(times[0], times[1] - night * methodParams[calcMethod, 0] / 60);
            times[6] = Math.Min(times[6], times[4] + night * methodParams[calcMethod, 1] / 60);
            if (methodParams[calcMethod, 3] > 0)
            {
                times[6] = times[5] + methodParams[calcMethod, 3] / 60;
            }

            string[] result = new string[7];
            for (int i = 0; i < 7; i++)
            {
                result[i] = FormatTime(times[i] + timeZone - longitude / 15);
            }
            return result;
        }

        private double[] ComputeTimes(double jDate, double latitude, double[] guess)
        {
            return new double[]
            {
                SunDepthTime(jDate, latitude, methodParams[calcMethod, 0], guess[0], true),
                SunDepthTime(jDate, latitude, SunsetDepth, guess[1], true),
                MidDay(jDate, guess[2]),
                AsrTime(jDate, latitude, guess[3]),
                SunDepthTime(jDate, latitude, SunsetDepth, guess[4], false),
                SunDepthTime(jDate, latitude, methodParams[calcMethod, 2], guess[5], false),
                SunDepthTime(jDate, latitude, methodParams[calcMethod, 1], guess[6], false)
            };
        }

        /// <summary>
        /// Solar noon, in hours of local solar time, on the day near the given time.
        /// </summary>
        private double MidDay(double jDate, double time)
        {
            double declination, equation;
            SunPosition(jDate + time / 24, out declination, out equation);
            return FixHour(12 - equation);
        }

        /// <summary>
        /// When the sun stands depth degrees below the horizon, before or after noon. Where the
        /// sun never sinks that far, the hour angle stops at midnight, and getDatePrayerTimes then
        /// moves Fajr and Isha to their part of the night; where it never rises that high, at noon.
        /// </summary>
        private double SunDepthTime(double jDate, double latitude, double depth, double time, bool beforeNoon)
        {
            double declination, equation;
            SunPosition(jDate + time / 24, out declination, out equation);
            double noon = FixHour(12 - equation);
            double cosH = (-Sin(depth) - Sin(latitude) * Sin(declination)) / (Cos(latitude) * Cos(declination));
            double hours = ArcCos(Math.Max(-1, Math.Min(1, cosH))) / 15;
            return beforeNoon ? noon - hours : noon + hours;
        }

        /// <summary>
        /// Asr: the sun's altitude at which a shadow is (asrMethod + 1) times the object's length
        /// plus its noon shadow.
        /// </summary>
        private double AsrTime(double jDate, double latitude, double time)
        {
            double declination, equation;
            SunPosition(jDate + time / 24, out declination, out equation);
            double altitude = ArcTan(1 / (asrMethod + 1 + Tan(Math.Abs(latitude - declination))));
            return SunDepthTime(jDate, latitude, -altitude, time, false);
        }

        /// <summary>
        /// The sun's declination in degrees and the equation of time in hours at a Julian date,
        /// from its mean anomaly and mean longitude.
        /// </summary>
        private static void SunPosition(double jd, out double declination, out double equation)
        {
            double d = jd - 2451545.0;
            double anomaly = FixAngle(357.529 + 0.98560028 * d);
            double meanLongitude = FixAngle(280.459 + 0.98564736 * d);
            double eclipticLongitude = FixAngle(meanLongitude + 1.915 * Sin(anomaly) + 0.020 * Sin(2 * anomaly));
            double obliquity = 23.439 - 0.00000036 * d;

            double rightAscension = ArcTan2(Cos(obliquity) * Sin(eclipticLongitude), Cos(eclipticLongitude)) / 15;
            declination = ArcSin(Sin(obliquity) * Sin(eclipticLongitude));
            equation = FixHour(meanLongitude / 15 - rightAscension + 12) - 12;
        }

        /// <summary>
        /// Julian date at 0h UT of a Gregorian date.
        /// </summary>
        private static double JulianDate(int year, int month, int day)
        {
            if (month <= 2)
            {
                year -= 1;
                month += 12;
            }
            double a = Math.Floor(year / 100.0);
            double b = 2 - a + Math.Floor(a / 4);
            return Math.Floor(365.25 * (year + 4716)) + Math.Floor(30.6001 * (month + 1)) + day + b - 1524.5;
        }

        /// <summary>
        /// Hours to the nearest minute, wrapped into 00:00-23:59.
        /// </summary>
        private static string FormatTime(double time)
        {
            int minutes = (int)Math.Round(FixHour(time) * 60) % (24 * 60);
            return (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00");
        }

        private static double FixAngle(double a) { return a - 360 * Math.Floor(a / 360); }
        private static double FixHour(double h) { return h - 24 * Math.Floor(h / 24); }

        private static double Sin(double d) { return Math.Sin(d * Math.PI / 180); }
        private static double Cos(double d) { return Math.Cos(d * Math.PI / 180); }
        private static double Tan(double d) { return Math.Tan(d * Math.PI / 180); }
        private static double ArcSin(double x) { return Math.Asin(x) * 180 / Math.PI; }
        private static double ArcCos(double x) { return Math.Acos(x) * 180 / Math.PI; }
        private static double ArcTan(double x) { return Math.Atan(x) * 180 / Math.PI; }
        private static double ArcTan2(double y, double x) { return Math.Atan2(y, x) * 180 / Math.PI; }
    }
}
