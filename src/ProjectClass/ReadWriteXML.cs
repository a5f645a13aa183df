/*
 * Reads and writes the XML files under the MyConfigurations folder of the application root.
 * LoadCountries and LoadCitiesByCountryName fill Country and City lists. Insert, ClearXML and
 * GetAll keep a list of saved Configuration entries in MyConfig.xml, and GetHadess returns one
 * random entry from the hadees file. Each method loads its file fresh on every call and catches
 * every exception, returning null or false instead of a partial result. GetAll reads by element
 * name what Insert writes, so the two must keep the same names, including "CalcutalionMethod".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using IslamicPrayerTimes.ProjectClass;

namespace IslamicPrayerTimes.ProjectClass
{
    public class ReadWriteXML
    {
        /// <summary>
        /// Used only by LoadCountries; every other method builds its own file path, and Insert,
        /// ClearXML and GetAll declare a local path that hides this field.
        /// </summary>
        string path;

        /// <summary>
        /// Constructor, initializes file path
        /// </summary>
        public ReadWriteXML()
        {
            // Default target is countries.xml, the file LoadCountries reads.
            path = Connection.GetRootDirectory() + @"\MyConfigurations\countries.xml";            
        }

        /// <summary>
        /// Overloaded Constructor, initializes file path
        /// </summary>
        public ReadWriteXML(string fileName)
        {
            // fileName is appended as given under MyConfigurations, e.g. "other.xml" gives the
            // file MyConfigurations\other.xml under the root.
            path = Connection.GetRootDirectory() + @"\MyConfigurations\" + fileName;
        }

        /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Load countries from the XML file
        /// </summary>        
        public List<Country> LoadCountries()
        {
            // Builds one Country per child node of the root element, in file order, with only the
            // name set.
            List<Country> countries = new List<Country>();
            try
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops XmlDocument from fetching external DTDs or entities while
                // loading.
                doc.XmlResolver = null;
                // Reads the path field, so which file is loaded depends on the constructor used.
                doc.Load(path);

                XmlElement root = doc.DocumentElement;

                XmlNodeList elemCountries = root.ChildNodes;

                // ChildNodes includes comment nodes, whose Attributes is null, and an element
                // without a name attribute makes the indexer return null; either way a
                // NullReferenceException reaches the outer catch and the whole list comes back
                // null.
                foreach (XmlNode node in elemCountries)
                {
                    Country country = new Country();
                    country.name = node.Attributes["name"].Value == null ? "" : node.Attributes["name"].Value;
                    countries.Add(country);
                }
            }
            catch (Exception ex)
            {
                // A missing file, malformed XML or an unnamed node all end here, so callers must
                // check for null as well as for an empty list.
                return null;
            }
            return countries;
        }

        /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Load cities from the XML file by country name
        /// </summary>        
        public List<City> LoadCitiesByCountryName(string countryName)
        {
            List<City> cities = new List<City>();
            try
            {
                // Each country has its own file named after it, e.g. countryName "Pakistan" loads
                // country\Pakistan.xml under MyConfigurations; the name is used as given.
                string path_CityList = Connection.GetRootDirectory() + @"\MyConfigurations\country\" + countryName + ".xml";

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path_CityList);

                XmlElement root = doc.DocumentElement;

                // Cities are the children of the root's first child; later children of the root
                // are not read, and if the first child is a comment the result is an empty list.
                XmlNode elemCountry = root.FirstChild;
                XmlNodeList elemCities = elemCountry.ChildNodes;

                //level 1 (CountryName)
                //level 2 (City)
                //level 3 CityName, state, latitude, longitude, timezone, daylightsaving

                String cityname = "";
                // Declared once outside the loop, but each field is assigned on every path for
                // every city, so no value carries over from the previous city.
                String state = "";
                double latitude = 0;
                double longitude = 0;
                double timezone = 0;
                int daylightsaving =0;

                foreach (XmlNode node in elemCities)
                {
                    // Only elements named city count; comments and other element names are
                    // skipped.
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        if (node.Name == "city")
                        {
                            XmlNodeList child = node.ChildNodes;
                            // Each field has its own try so one bad or missing value falls back to
                            // its default, "-" for text and 0 for numbers, without losing the
                            // city.
                            try
                            {
                                cityname = node.Attributes["name"].Value;
                            }
                            catch (Exception ex)
                            {
                                cityname = "-";
                            }
                            try
                            {
                                // Fields are read by position, not by name: child 0 is the state,
                                // 1 latitude, 2 longitude, 3 time zone and 4 daylight saving; a
                                // missing child throws and takes the fallback.
                                state = child[0].InnerText;
                            }
                            catch (Exception ex)
                            {
                                state = "-";
                            }
                            try
                            {
                                // An empty or whitespace-only field gives 0 without going through
                                // Convert.
                                if (child[1].InnerText.Trim() == "")
                                {
                                    latitude = 0;
                                }
                                else
                                {
                                    // Latitude is stored as an integer scaled by 10000, e.g.
                                    // "245000" gives 24.5; text that Convert cannot parse in the
                                    // current culture falls back to 0.
                                    latitude = (Convert.ToDouble(child[1].InnerText.Trim()) / 10000);
                                }
                            }
                            catch (Exception ex)
                            {
                                latitude = 0;
                            }
                            try
                            {
                                if (child[2].InnerText.Trim() == "")
                                {
                                    longitude = 0;
                                }
                                else
                                {
                                    // Same 10000 scale, e.g. "-740060" gives -74.006.
                                    longitude = Convert.ToDouble(child[2].InnerText.Trim()) / 10000;
                                }                                
                            }
                            catch (Exception ex)
                            {
                                longitude = 0;
                            }
                            try
                            {
                                if (child[3].InnerText.Trim() == "")
                                {
                                    timezone = 0;
                                }
                                else
                                {
                                    // Time zone is stored in hundredths of an hour, e.g. "550"
                                    // gives 5.5 and "-500" gives -5.
                                    timezone = Convert.ToDouble(child[3].InnerText.Trim()) / 100;
                                }                            
                            }
                            catch (Exception ex)
                            {
                                timezone = 0;
                            }
                            try
                            {
                                if (child[4].InnerText.Trim() == "")
                                {
                                    daylightsaving = 0;
                                }
                                else
                                {
                                    // Must be a whole number; "1.5" fails to parse and becomes 0.
                                    daylightsaving = Convert.ToInt32(child[4].InnerText.Trim());
                                }
                                
                            }
                            catch (Exception ex)
                            {
                                daylightsaving = 0;
                            }
                            
                            City objCity = new City();
                            objCity.name = cityname;
                            objCity.state = state;
                            objCity.latitude = latitude;
                            objCity.longitude = longitude;
                            objCity.timezone = timezone;
                            objCity.daylightsaving = daylightsaving;

                            cities.Add(objCity);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // File or structure errors, such as a missing file or a root with no first child,
                // return null; errors inside one field never reach here.
                return null;
            }
            return cities;
        }


        /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// XML To INSERT
        /// </summary>
        public bool Insert(MyConfigClass obj)
        {

            // Appends one Configuration element under the MyConfigurations root and saves, so
            // repeated calls pile up entries until ClearXML removes them. If the root is missing,
            // Element returns null, Add throws and nothing is written. In the Date format the
            // slashes are replaced by the current culture's date separator, and Time uses a
            // 24-hour clock.
            try
            {
                // path to my configuration xml file
                string path = Connection.GetRootDirectory() + @"\MyConfigurations\MyConfig.xml";
                // current date
                string currentDate = DateTime.Now.ToString("yyyy/MM/dd");
                // current time
                string currentTime = DateTime.Now.ToString("HH:mm:ss"); 

                // load document
                XDocument doc = XDocument.Load(path);
                // add element
                doc.Element("MyConfigurations")
                    .Add(
                
                            new XElement("Configuration",
                                        new XElement("CalcutalionMethod", obj.CalculationMethod),
                                        new XElement("JuristicMethod", obj.JuristicMethod),
                                        new XElement("City", obj.City),
                                        new XElement("State", obj.State),
                                        new XElement("Country", obj.Country),
                                        new XElement("Latitude", obj.Latitude),
                                        new XElement("Longitude", obj.Longitude),
                                        new XElement("TimeZone", obj.TimeZone),
                                        new XElement("DaylightSaving", obj.DayLightSaving),
                                        new XElement("RandomScenes", obj.RandomScence),
                                        new XElement("checkS", obj.checkS),
                                        new XElement("install", obj.install),
                                        new XElement("enablePopUp", obj.enablePopUpAlert),
                                        new XElement("prayerTime", obj.prayerTime),
                                        new XElement("startImg", obj.startImg),
                                        new XElement("enableDua", obj.enableDua),
                                        new XElement("enableIqama", obj.enableIqama),
                                        new XElement("checkBisImg", obj.checkBisImg),
                                        new XElement("qiblaDeg", obj.qiblaDeg),
                                        new XElement("qiblaLoc", obj.qiblaLoc),
                                        new XElement("AzanAccent", obj.AzzanAccent),

                                        new XElement("Fajar", obj.Fajar),
                                        new XElement("Sunrise", obj.Sunrise),
                                        new XElement("Dhuhur", obj.Dhuhur),
                                        new XElement("Asr", obj.Asr),
                                        new XElement("Sunset", obj.Sunset),
                                        new XElement("Maghrib", obj.Maghrib),
                                        new XElement("Isha", obj.Isha),
                                        new XElement("Date", currentDate),
                                        new XElement("Time", currentTime)
                                )
                            );
                // save
                doc.Save(path);

                // True only after Save returns; a failure before Save leaves the file as it was.
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// XML To Clear Config Values stored
        /// </summary>
        public bool ClearXML()
        {

            // path to my configuration xml file
            string path = Connection.GetRootDirectory() + @"\MyConfigurations\MyConfig.xml";

            // A missing or malformed file makes this return false with nothing changed.
            try
            {
                // load document
                XDocument doc = XDocument.Load(path);

                // Removes Configuration elements at any depth but keeps the root, so a later
                // Insert still finds MyConfigurations.
                doc.Descendants("Configuration").Remove();
                
                // save
                doc.Save(path);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Gets All Configuration STored in the MyConfig.xml file 
        /// </summary>
        /// <returns> list of MyConfig </returns>
        public List<MyConfigClass> GetAll()
        {

            // path to my configuration xml file
            string path = Connection.GetRootDirectory() + @"\MyConfigurations\MyConfig.xml";

            // An empty list, not null, means the file loaded but held no entry with a City.
            try
            {
                // load document
                XDocument configuration = XDocument.Load(path);
                
                // Element + "" yields the element's outer XML; stripping the tags leaves the inner
                // text. A missing element gives "". An empty element serialises as "<RandomScenes />"
                // and is not stripped. The place names, which a user can type, are read as the
                // element's text instead, so entities such as &amp; come back unescaped and a
                // missing or empty element gives "". Numbers are read in the invariant form that
                // Insert writes. One empty or malformed numeric or boolean field throws, and the
                // whole list comes back null.
                var configurations = ((from p in configuration.Descendants("Configuration")
                                       select new MyConfigClass
                                       {
                                           // Casting a missing XElement to string gives null, so
                                           // ?? "" turns a missing City into "", which the filter
                                           // at the end then drops.
                                           City = (string)p.Element("City") ?? "",
                                           State = (string)p.Element("State") ?? "",
                                           Country = (string)p.Element("Country") ?? "",
                                           Latitude = Convert.ToDouble((p.Element("Latitude") + "").Replace("<Latitude>", "").Replace("</Latitude>", ""), CultureInfo.InvariantCulture),
                                           Longitude = Convert.ToDouble((p.Element("Longitude") + "").Replace("<Longitude>", "").Replace("</Longitude>", ""), CultureInfo.InvariantCulture),
                                           qiblaDeg = Convert.ToDouble((p.Element("qiblaDeg") + "").Replace("<qiblaDeg>", "").Replace("</qiblaDeg>", ""), CultureInfo.InvariantCulture),
                                           CalculationMethod = Convert.ToInt32((p.Element("CalcutalionMethod") + "").Replace("<CalcutalionMethod>", "").Replace("</CalcutalionMethod>", "")),
                                           JuristicMethod = Convert.ToInt32((p.Element("JuristicMethod") + "").Replace("<JuristicMethod>", "").Replace("</JuristicMethod>", "")),
                                           TimeZone = Convert.ToDouble((p.Element("TimeZone") + "").Replace("<TimeZone>", "").Replace("</TimeZone>", ""), CultureInfo.InvariantCulture),
                                           DayLightSaving = Convert.ToInt32((p.Element("DaylightSaving") + "").Replace("<DaylightSaving>", "").Replace("</DaylightSaving>", "")),
                                           RandomScence = (p.Element("RandomScenes") + "").Replace("<RandomScenes>", "").Replace("</RandomScenes>", ""),
                                           qiblaLoc = (string)p.Element("qiblaLoc") ?? "",
                                           checkS = Convert.ToBoolean((p.Element("checkS") + "").Replace("<checkS>", "").Replace("</checkS>", "")),
                                           enableDua = Convert.ToBoolean((p.Element("enableDua") + "").Replace("<enableDua>", "").Replace("</enableDua>", "")),
                                           enablePopUpAlert = Convert.ToBoolean((p.Element("enablePopUp") + "").Replace("<enablePopUp>", "").Replace("</enablePopUp>", "")),
                                           enableIqama = Convert.ToBoolean((p.Element("enableIqama") + "").Replace("<enableIqama>", "").Replace("</enableIqama>", "")),
                                           checkBisImg = Convert.ToBoolean((p.Element("checkBisImg") + "").Replace("<checkBisImg>", "").Replace("</checkBisImg>", "")),
                                           AzzanAccent = (p.Element("AzanAccent") + "").Replace("<AzanAccent>", "").Replace("</AzanAccent>", ""),
                                           startImg = Convert.ToInt32((p.Element("startImg") + "").Replace("<startImg>", "").Replace("</startImg>", "")),
                                           install = Convert.ToInt32((p.Element("install") + "").Replace("<install>", "").Replace("</install>", "")),
                                           prayerTime = Convert.ToInt32((p.Element("prayerTime") + "").Replace("<prayerTime>", "").Replace("</prayerTime>", "")),

                                           Fajar = (p.Element("Fajar") + "").Replace("<Fajar>", "").Replace("</Fajar>", ""),
                                           Sunrise = (p.Element("Sunrise") + "").Replace("<Sunrise>", "").Replace("</Sunrise>", ""),
                                           Dhuhur = (p.Element("Dhuhur") + "").Replace("<Dhuhur>", "").Replace("</Dhuhur>", ""),
                                           Asr = (p.Element("Asr") + "").Replace("<Asr>", "").Replace("</Asr>", ""),
                                           Sunset = (p.Element("Sunset") + "").Replace("<Sunset>", "").Replace("</Sunset>", ""),
                                           Maghrib = (p.Element("Maghrib") + "").Replace("<Maghrib>", "").Replace("</Maghrib>", ""),
                                           Isha = (p.Element("Isha") + "").Replace("<Isha>", "").Replace("</Isha>", ""),
                                           Date = (p.Element("Date") + "").Replace("<Date>", "").Replace("</Date>", ""),
                                           Time = (p.Element("Time") + "").Replace("<Time>", "").Replace("</Time>", "")
                                       }).ToList()).Where(p => p.City != "").ToList();

                // Entries keep document order, which is the order Insert appended them.
                return configurations;
                
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Collects every hadees element anywhere in Ahadess.xml and returns one of them at random.
        /// </summary>
        public Hadess GetHadess()
        {
            try
            {
                Random r = new Random();
                XDocument doc = XDocument.Load(Connection.GetRootDirectory() + @"\MyConfigurations\ahadees\Ahadess.xml");
                var hadeess = ((from p in doc.Descendants("hadees")
                                       select new Hadess
                                       {
                                           // Tags are stripped from the serialised element, so a
                                           // missing Detail or Ref gives "" and entities such as
                                           // &amp; stay escaped in the text.
                                           detail = (p.Element("Detail") + "").Replace("<Detail>", "").Replace("</Detail>", ""),
                                           reference = (p.Element("Ref") + "").Replace("<Ref>", "").Replace("</Ref>", "")   
                                       })).ToList();
                // The upper bound of Next is exclusive, so i runs from 0 to Count - 1; with no
                // hadees elements Next(0, 0) returns 0, hadeess[0] throws, and the catch returns
                // null.
                int i = r.Next(0,hadeess.Count);
                return hadeess[i];

            }
            catch (Exception ex)
            {
                // A missing or malformed file also ends here; GetHadeesOfTheDay treats null by
                // leaving its text unchanged.
                return null;
            }
            
        }
    }
}
