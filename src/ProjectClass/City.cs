/*
 * Holds one city's name, state, coordinates, time zone offset and whole-hour daylight saving
 * offset. The constructor gives empty strings and zeros, so a new City never has a null name for
 * the prefix search.
 */
namespace IslamicPrayerTimes.ProjectClass
{
    public class City
    {
        string name_, state_;
        double longitude_, latitude_, timezone_;
        int daylightsaving_;

        public string name { get { return name_; } set { name_ = value; } }
        public string state { get { return state_; } set { state_ = value; } }
        public double longitude { get { return longitude_; } set { longitude_ = value; } }
        public double latitude { get { return latitude_; } set { latitude_ = value; } }
        public double timezone { get { return timezone_; } set { timezone_ = value; } }
        /// <summary>
        /// Added to timezone by GetPrayTime before times are computed.
        /// </summary>
        public int daylightsaving { get { return daylightsaving_; } set { daylightsaving_ = value; } }

        public City()
        {
            name = "";
            state = "";
            longitude = 0;
            latitude = 0;
            timezone = 0;
            daylightsaving = 0;
        }
    }
}
