/*
 * Holds a country, state and city with coordinates, time zone and daylight offset as plain
 * settable properties, with no defaults or validation. Unlike City, the daylight offset is a
 * double, so fractional hours fit.
 */
namespace IslamicPrayerTimes.ProjectClass
{
    public class InfoBank
    {
        private string country_;
        public string country { get { return country_; } set { country_ = value; } }

        private string state_;
        public string state { get { return state_; } set { state_ = value; } }

        private string city_;
        public string city { get { return city_; } set { city_ = value; } }

        private double longitude_;
        public double longitude { get { return longitude_; } set { longitude_ = value; } }

        private double latitude_;
        public double latitude { get { return latitude_; } set { latitude_ = value; } }

        private double timeZone_;
        public double timeZone { get { return timeZone_; } set { timeZone_ = value; } }

        private double daylight_;
        public double daylight { get { return daylight_; } set { daylight_ = value; } }
    }
}
