/*
 * Pairs a detail text with a reference text as plain settable properties.
 */
namespace IslamicPrayerTimes.ProjectClass
{
    public class Hadess
    {
        private string detail_;
        public string detail { get { return detail_; } set { detail_ = value; } }

        private string reference_;
        public string reference { get { return reference_; } set { reference_ = value; } }
    }
}
