namespace IslamicPrayerTimes.ProjectClass
{
    /// <summary>
    /// A geocoded place in degrees.
    /// </summary>
    public class GeocoderLocation
    {
        /// <summary>
        /// No range is enforced; any double is stored as given, in degrees.
        /// </summary>
        private double latitude_;
        public double Latitude { get { return latitude_; } set { latitude_ = value; } }

        private double longitude_;
        public double Longitude { get { return longitude_; } set { longitude_ = value; } }
    }
}
