using System;
using System.Globalization;
using System.IO;
using System.Linq;
using IslamicPrayerTimes.ProjectClass;
using Xunit;

namespace IslamicPrayerTimes.Tests
{
    /// <summary>
    /// ReadWriteXML on the shipped MyConfigurations copied beside the tests, as the windows call it.
    /// The tests of one class run one at a time, and each one that changes a file puts it back.
    /// </summary>
    public class ReadWriteXMLTests
    {
        /// <summary>
        /// The tests read and write the real files in this folder, so a failed restore would leave
        /// other tests reading changed data.
        /// </summary>
        private static readonly string Root = Path.Combine(Connection.GetRootDirectory(), "MyConfigurations");

        /// <summary>
        /// Runs the test with the file holding content, then puts the file back as it was.
        /// </summary>
        private static void WithFile(string file, string content, Action test)
        {
            string path = Path.Combine(Root, file);
            // A null marks a file that did not exist, so the finally block deletes it rather than
            // writing it back.
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                File.WriteAllText(path, content);
                test();
            }
            finally
            {
                if (saved == null)
                    File.Delete(path);
                else
                    File.WriteAllText(path, saved);
            }
        }

        private static string ShippedConfig()
        {
            return File.ReadAllText(Path.Combine(Root, "MyConfig.xml"));
        }

        [Fact]
        public void SaveRoundTripGivesBackEveryField()
        {
            WithFile("MyConfig.xml", ShippedConfig(), () =>
            {
                MyConfigClass config = new MyConfigClass
                {
                    CalculationMethod = 1, JuristicMethod = 1, City = "Karachi", State = "Sindh", Country = "Pakistan",
                    Latitude = 24.8607, Longitude = 67.0011, TimeZone = 5, DayLightSaving = 1, RandomScence = "true",
                    qiblaLoc = "Karachi, Pakistan", checkS = false, enableDua = false, enableIqama = true,
                    checkBisImg = false, enablePopUpAlert = true, startImg = 2, prayerTime = 30, install = 1,
                    qiblaDeg = 267.651, AzzanAccent = "Pakistan", Fajar = "05:20", Sunrise = "06:36", Dhuhur = "12:40",
                    Asr = "16:06", Sunset = "18:43", Maghrib = "18:43", Isha = "19:59"
                };

                // Clearing first leaves the inserted record as the only one that GetAll can
                // return.
                Assert.True(new ReadWriteXML().ClearXML());
                Assert.Empty(new ReadWriteXML().GetAll());
                Assert.True(new ReadWriteXML().Insert(config));

                MyConfigClass saved = Assert.Single(new ReadWriteXML().GetAll());
                // Date and Time are skipped because they are stamped when the record is saved;
                // Date is checked against today below.
                foreach (var property in typeof(MyConfigClass).GetProperties().Where(p => p.Name != "Date" && p.Name != "Time"))
                {
                    Assert.Equal(property.GetValue(config), property.GetValue(saved));
                }
                Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), saved.Date);

                // Where the decimal separator is a comma, the stored numbers still read back.
                CultureInfo culture = CultureInfo.CurrentCulture;
                // de-DE uses a comma as decimal separator, so culture-dependent parsing would
                // misread "24.8607".
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    saved = Assert.Single(new ReadWriteXML().GetAll());
                    Assert.Equal(new[] { 24.8607, 67.0011, 267.651 }, new[] { saved.Latitude, saved.Longitude, saved.qiblaDeg });
                }
                finally
                {
                    CultureInfo.CurrentCulture = culture;
                }
            });
        }

        [Fact]
        public void GetAllLeavesOutEmptyCityAndFailsOnMalformedNumber()
        {
            string shipped = ShippedConfig();
            // This cuts out the first Configuration element, end tag included, so it can be copied
            // as a second record.
            string record = shipped.Substring(shipped.IndexOf("<Configuration>"),
                shipped.IndexOf("</Configuration>") + "</Configuration>".Length - shipped.IndexOf("<Configuration>"));
            string withEmptyCity = shipped.Replace("</MyConfigurations>",
                record.Replace("<City>Makkah</City>", "<City></City>") + "</MyConfigurations>");
            // The copy with an empty City is left out, so the original Makkah record is the only
            // result.
            WithFile("MyConfig.xml", withEmptyCity, () =>
                Assert.Equal("Makkah", Assert.Single(new ReadWriteXML().GetAll()).City));

            // A non-numeric latitude makes GetAll return null rather than skip that record.
            WithFile("MyConfig.xml", shipped.Replace("<Latitude>21.4225</Latitude>", "<Latitude>north</Latitude>"), () =>
                Assert.Null(new ReadWriteXML().GetAll()));
        }

        [Fact]
        public void LoadCountriesListsShippedCountriesEachWithCities()
        {
            var countries = new ReadWriteXML().LoadCountries().Select(c => c.name).ToList();
            Assert.Equal(new[] { "Egypt", "Pakistan", "Saudi Arabia", "United Kingdom", "United States" }, countries);
            foreach (string country in countries)
            {
                // City files are named after the country in lower case with spaces as underscores,
                // as in "Saudi Arabia" to "saudi_arabia".
                Assert.NotEmpty(new ReadWriteXML().LoadCitiesByCountryName(country.ToLower().Replace(' ', '_')));
            }

            // A country element without a name makes the whole list null.
            WithFile("countries_test.xml", "<countries><country /></countries>", () =>
                Assert.Null(new ReadWriteXML("countries_test.xml").LoadCountries()));
        }

        [Fact]
        public void LoadCitiesScalesValuesAndFallsBackToDefaults()
        {
            City makkah = new ReadWriteXML().LoadCitiesByCountryName("saudi_arabia").First(c => c.name == "Makkah");
            Assert.Equal(21.4225, makkah.latitude);
            Assert.Equal(3, makkah.timezone);

            // A blank latitude and missing elements read as 0, and a city with no name or state
            // gets "-".
            WithFile(Path.Combine("country", "testland.xml"),
                "<countries><country name=\"Testland\"><city name=\"Nowhere\"><state>North</state><latitude> </latitude>"
                + "</city><city /></country></countries>", () =>
                {
                    var cities = new ReadWriteXML().LoadCitiesByCountryName("testland");
                    Assert.Equal(new object[] { "Nowhere", "North", 0.0, 0.0, 0.0, 0 },
                        new object[] { cities[0].name, cities[0].state, cities[0].latitude, cities[0].longitude, cities[0].timezone, cities[0].daylightsaving });
                    Assert.Equal(new[] { "-", "-" }, new[] { cities[1].name, cities[1].state });
                });

            // A country with no file gives null, not an empty list.
            Assert.Null(new ReadWriteXML().LoadCitiesByCountryName("atlantis"));
        }

        [Fact]
        public void GetHadessGivesAnEntryOrNullForNone()
        {
            string file = Path.Combine("ahadees", "Ahadess.xml");
            string shipped = File.ReadAllText(Path.Combine(Root, file));
            Hadess hadess = new ReadWriteXML().GetHadess();
            // Removing newlines and four-space indents puts Detail and Ref side by side, as they
            // are compared here.
            Assert.Contains("<Detail>" + hadess.detail + "</Detail><Ref>" + hadess.reference + "</Ref>",
                shipped.Replace("\n", "").Replace("    ", ""));

            // A file with no entries gives null.
            WithFile(file, "<ahadees />", () => Assert.Null(new ReadWriteXML().GetHadess()));
        }
    }
}
