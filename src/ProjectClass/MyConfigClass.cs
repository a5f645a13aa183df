/*
 * Holds one stored configuration record, which ChangeLocation reads with
 * ReadWriteXML().GetAll()[0], changes and writes back through ClearXML and Insert. It covers
 * calculation settings, location, display and alert flags and the last computed prayer times.
 * Every property is a plain field accessor with no validation.
 */
using System;

namespace IslamicPrayerTimes.ProjectClass
{
    public class MyConfigClass
    {
        /// <summary>
        /// ChangeLocation passes 1 to the calculator directly and never reads or writes this value.
        /// </summary>
        private int calculationMethod;

        public int CalculationMethod
        {
            get { return calculationMethod; }
            set { calculationMethod = value; }
        }

        private int juristicMethod;

        public int JuristicMethod
        {
            get { return juristicMethod; }
            set { juristicMethod = value; }
        }


        private string city_;
        public string City { get { return city_; } set { city_ = value; } }

        private string state_;
        public string State { get { return state_; } set { state_ = value; } }
        private string country_;
        public string Country { get { return country_; } set { country_ = value; } }

        private double latitude;
        public double Latitude { get { return latitude; } set { latitude = value; } }

        private double longitude;
        public double Longitude { get { return longitude; } set { longitude = value; } }

        /// <summary>
        /// The city's base offset without daylight saving; with TimeZone 3 and DayLightSaving 1,
        /// the saved times were computed at offset 4.
        /// </summary>
        private double timeZone;
        public double TimeZone { get { return timeZone; } set { timeZone = value; } }


        private int dayLightSaving;
        /// <summary>
        /// Whole hours only, since it is parsed with Convert.ToInt32 from the label text.
        /// </summary>
        public int DayLightSaving { get { return dayLightSaving; } set { dayLightSaving = value; } }

        private string randomScence;
        public string RandomScence { get { return randomScence; } set { randomScence = value; } }



        private string qiblaLoc_;
        public string qiblaLoc { get { return qiblaLoc_; } set { qiblaLoc_ = value; } }

        private bool checkS_;
        public bool checkS { get { return checkS_; } set { checkS_ = value; } }

        private bool enableDua_;
        public bool enableDua { get { return enableDua_; } set { enableDua_ = value; } }


        private bool enableIqama_;
        public bool enableIqama { get { return enableIqama_; } set { enableIqama_ = value; } }

        private bool checkBisImg_;
        public bool checkBisImg { get { return checkBisImg_; } set { checkBisImg_ = value; } }

        private bool enablePopUpAlert_;
        public bool enablePopUpAlert { get { return enablePopUpAlert_; } set { enablePopUpAlert_ = value; } }


        private int startImg_;
        public int startImg { get { return startImg_; } set { startImg_ = value; } }


        private int prayerTime_;
        public int prayerTime { get { return prayerTime_; } set { prayerTime_ = value; } }

        private int install_;
        public int install { get { return install_; } set { install_ = value; } }

        private double qiblaDeg_;
        public double qiblaDeg { get { return qiblaDeg_; } set { qiblaDeg_ = value; } }

        private string azzanAccent;

        public string AzzanAccent
        {
            get { return azzanAccent; }
            set { azzanAccent = value; }
        }
        /// <summary>
        /// Fajar through Isha hold the calculator's output strings in array order 0 to 6, as saved
        /// for the date of the save.
        /// </summary>
        private string fajar;

        public string Fajar
        {
            get { return fajar; }
            set { fajar = value; }
        }
        private string sunrise;

        public string Sunrise
        {
            get { return sunrise; }
            set { sunrise = value; }
        }
        private string dhuhur;

        public string Dhuhur
        {
            get { return dhuhur; }
            set { dhuhur = value; }
        }
        private string asr;

        public string Asr
        {
            get { return asr; }
            set { asr = value; }
        }
        private string sunset;

        public string Sunset
        {
            get { return sunset; }
            set { sunset = value; }
        }
        private string maghrib;

        public string Maghrib
        {
            get { return maghrib; }
            set { maghrib = value; }
        }
        private string isha;

        public string Isha
        {
            get { return isha; }
            set { isha = value; }
        }
        /// <summary>
        /// The shown save path sets neither Time nor Date, so they keep the values from the record
        /// that was read.
        /// </summary>
        private string time;

        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        private string date;

        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        
    }
}
