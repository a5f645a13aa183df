namespace IslamicPrayerTimes.ProjectClass
{
    /// <summary>
    /// It is a class for country that has name.
    /// </summary>
    public class Country
    {
        /// <summary>
        /// It is the name of country.
        /// </summary>
        private string _name;
        /// <summary>
        /// Getter & Setter of the name of country.
        /// </summary>
        public string name 
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// It is the constructor of Country class that assign "" to the name of the country.
        /// </summary>
        public Country()
        {
            // Starting with an empty string means name is not null after construction unless a
            // caller later sets it to null.
            name = "";
        }
    }
}
