/*
 * Lets the user pick a country and then a city from lists read through ReadWriteXML, shows the
 * chosen city's details, and on save writes them with freshly computed prayer times into the
 * stored configuration. Loading the window fills the country list and selects its first entry.
 * That selection loads the country's cities, and the first city's selection fills the detail
 * boxes. Saving takes location values from the detail boxes but computes times from the selected
 * city item. It then replaces the stored record, raises OnSave with the time array and closes.
 * Exceptions in most handlers are caught, so the window stays open.
 */
using IslamicPrayerTimes.ProjectClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace IslamicPrayerTimes
{
    /// <summary>
    /// Interaction logic for ChangeLocation.xaml
    /// </summary>
    public partial class ChangeLocation : Window
    {
        /// <summary>
        /// Cities of the country last passed to LoadCities; null until then. The city key handler
        /// searches it, so it must stay the list box's source.
        /// </summary>
        List<City> CityList;
        /// <summary>
        /// Loaded once when the window loads and bound directly to listBoxCountries, so an index
        /// into this list is also a list box index.
        /// </summary>
        List<Country> Countrylist;

        public delegate void SaveDelegate(object sender, EventArgs e);
        /// <summary>
        /// Raised after a successful save with the prayer time array as sender and null event args;
        /// the window closes only when a handler is attached.
        /// </summary>
        public event SaveDelegate OnSave;

        public ChangeLocation()
        {
            InitializeComponent();
        }




        #region Buttons Even
        /// <summary>
        /// Only countries are loaded here; cities and details follow from the selection changes
        /// that LoadCountries sets off.
        /// </summary>
        public void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadCountries();
        }
        private void listBoxCountries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedItem is null while nothing is selected, so the cast gives null, cn.name
                // throws, and the catch shows "-" as the country.
                Country cn = (Country)listBoxCountries.SelectedItem;
                // LoadCities selects the first city, which fills the detail boxes, so choosing a
                // country alone updates every field.
                LoadCities(cn.name);
                txtCountry.Text = cn.name;

            }
            catch (Exception tr)
            {
                txtCountry.Text = "-";
            }
        }
        private void listBoxCountries_KeyDown(object sender, KeyEventArgs e)
        {

            // For letter keys Key.ToString() is one capital letter (Key.K gives "K"), and
            // StartsWith is case-sensitive, so K picks the first country, in list order, whose
            // name starts with a capital K.
            string input = e.Key.ToString();
            if ((e.Key >= Key.A) && (e.Key <= Key.Z))
            {
                Country CurCountry = Countrylist.Where(p => p.name.StartsWith(input)).FirstOrDefault();
                if (CurCountry != null)
                {

                    int pos = Countrylist.IndexOf(CurCountry);
                    listBoxCountries.SelectedIndex = pos;
                    listBoxCountries.ItemsSource = Countrylist;
                    listBoxCountries.DisplayMemberPath = "name";
                }
            }

        }
        private void listBoxCities_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null selection makes cn.name throw; the catch shows dashes but leaves the
                // daylight saving label at its previous value.
                City cn = (City)listBoxCities.SelectedItem;
                txtCity.Text = cn.name;
                txtState.Text = cn.state;
                txtLatitude.Text = cn.latitude + "";
                txtLongitude.Text = cn.longitude + "";
                txtTimeZone.Text = cn.timezone + "";
                lblDaylightSaving.Content = cn.daylightsaving + "";
            }
            catch (Exception tr)
            {
                txtCity.Text = "-";
                txtState.Text = "-";
                txtLatitude.Text = "-";
                txtLongitude.Text = "-";
                txtTimeZone.Text = "-";
            }
        }
        private void listBoxCities_KeyDown(object sender, KeyEventArgs e)
        {

            string input = e.Key.ToString();
            if ((e.Key >= Key.A) && (e.Key <= Key.Z))
            {
                // Same first-capital-letter search over the current country's cities; a letter
                // that matches no city leaves the selection as it is.
                City CurCity = CityList.Where(p => p.name.StartsWith(input)).FirstOrDefault();
                if (CurCity != null)
                {

                    int pos = CityList.IndexOf(CurCity);
                    listBoxCities.SelectedIndex = pos;
                    listBoxCities.ItemsSource = CityList;
                    listBoxCities.DisplayMemberPath = "name";
                }
            }

        }

        private void lblSave_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A missing stored record, a null time array or unparsable box text throws inside this
            // block and is caught at its end, leaving the window open with no message.
            try
            {
                bool result = false;
                // Computed from the selected city item rather than the boxes; a null return makes
                // time[0] below throw.
                string[] time = GetPrayTime();

                // Starts from the first stored record, so settings other than location and times
                // keep their stored values.
                MyConfigClass config = new ReadWriteXML().GetAll()[0];


                config.City = txtCity.Text.Trim();
                config.State = txtState.Text.Trim();
                config.Country = txtCountry.Text.Trim();
                config.Latitude = Convert.ToDouble(txtLatitude.Text.Trim());
                config.Longitude = Convert.ToDouble(txtLongitude.Text.Trim());
                // Stores the base offset only; daylight saving is stored separately, although the
                // times were computed with both added.
                config.TimeZone = Convert.ToDouble(txtTimeZone.Text.Trim());
                config.DayLightSaving = Convert.ToInt32(lblDaylightSaving.Content.ToString().Trim());

                // Positions 0 to 6 of the calculator's array map to Fajar through Isha, so this
                // order must match getDatePrayerTimes.
                config.Fajar = time[0];
                config.Sunrise = time[1];
                config.Dhuhur = time[2];
                config.Asr = time[3];
                config.Sunset = time[4];
                config.Maghrib = time[5];
                config.Isha = time[6];


                // Insert runs only when ClearXML returns true; otherwise result stays false and
                // the window stays open with its fields intact.
                if (new ReadWriteXML().ClearXML() == true)
                {
                    result = new ReadWriteXML().Insert(config);
                }

                if (result)
                {

                    // Clearing is safe here because config already holds the box values.
                    ClearFields();
                    if (OnSave != null)
                    {
                        OnSave(time, null);
                        this.Close();
                    }
                }
                else
                {

                }
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Closes without saving or raising OnSave.
        /// </summary>
        private void lblCancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
        #endregion


        public void LoadCountries()
        {
            try
            {
                Countrylist = new ReadWriteXML().LoadCountries();

                listBoxCountries.ItemsSource = Countrylist;
                listBoxCountries.DisplayMemberPath = "name";
                // Selecting index 0 raises SelectionChanged and so loads the first country's
                // cities; with an empty list, Countrylist[0] throws and the catch leaves the city
                // list empty.
                listBoxCountries.SelectedIndex = 0;
                txtCountry.Text = Countrylist[0].name;


            }
            catch (Exception ex)
            {

            }
        }

        public void LoadCities(string countryName)
        {

            try
            {
                // Turns the shown name into the lookup key, e.g. " United States" becomes
                // "united_states".
                countryName = countryName.Trim().ToLower().Replace(' ', '_');
                CityList = new ReadWriteXML().LoadCitiesByCountryName(countryName);
                listBoxCities.ItemsSource = CityList;
                listBoxCities.DisplayMemberPath = "name";
                listBoxCities.SelectedIndex = 0;
                // Shows how many cities the chosen country has.
                lblTotal.Content = CityList.Count;
            }
            catch (Exception ex)
            {

            }
        }

        public string[] GetPrayTime()
        {
            try
            {
                // Follows the highlighted city even if the boxes show dashes; with no selection,
                // curCity is null and the next line throws.
                City curCity = (City)listBoxCities.SelectedItem;
                double longitude = curCity.longitude;
                double latitude = curCity.latitude;

                PrayTime newPT = new PrayTime();

                int ayear = 0;
                int amonth = 0;
                int aday = 0;
                double timezone = 0;
                String[] prayerTimes;
                // Times are computed for today's local date only.
                DateTime dt = System.DateTime.Now;
                ayear = dt.Year;
                amonth = dt.Month;
                aday = dt.Day;

                timezone = curCity.timezone;
                // The daylight saving hours are added to the base offset; timezone 5 with
                // daylightsaving 1 passes 6 to the calculator.
                if (curCity.daylightsaving != 0)
                {
                    timezone += curCity.daylightsaving;
                }

                // Passes 1 to both setters directly; the stored CalculationMethod and
                // JuristicMethod are not read here.
                newPT.setCalcMethod(1);
                newPT.setAsrMethod(1);

                prayerTimes = newPT.getDatePrayerTimes(
                    ayear,
                    amonth,
                    aday,
                    latitude,
                    longitude,
                    timezone);

                return prayerTimes;
            }
            catch (Exception ex)
            {

                // Any failure gives null, which the save handlers cannot index.
                return null;
            }
        }

        /// <summary>
        /// Text fields are emptied and numeric fields set to "0". The shown code calls this only
        /// after a successful save.
        /// </summary>
        public void ClearFields()
        {
            txtCity.Text = "";
            txtCountry.Text = "";
            txtLatitude.Text = "0";
            txtLongitude.Text = "0";
            txtState.Text = "";
            txtTimeZone.Text = "0";
            lblDaylightSaving.Content = "0";
            lblTotal.Content = "0";
        }

        private void imgClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left mouse button is down, so other buttons do nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();

        }

        /// <summary>
        /// Repeats lblSave_MouseDown step for step: compute times, copy the boxes into the first
        /// stored record, clear and insert, then clear the fields, raise OnSave and close.
        /// </summary>
        private void lblSave_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                bool result = false;
                string[] time = GetPrayTime();

                MyConfigClass config = new ReadWriteXML().GetAll()[0];


                config.City = txtCity.Text.Trim();
                config.State = txtState.Text.Trim();
                config.Country = txtCountry.Text.Trim();
                config.Latitude = Convert.ToDouble(txtLatitude.Text.Trim());
                config.Longitude = Convert.ToDouble(txtLongitude.Text.Trim());
                config.TimeZone = Convert.ToDouble(txtTimeZone.Text.Trim());
                config.DayLightSaving = Convert.ToInt32(lblDaylightSaving.Content.ToString().Trim());

                config.Fajar = time[0];
                config.Sunrise = time[1];
                config.Dhuhur = time[2];
                config.Asr = time[3];
                config.Sunset = time[4];
                config.Maghrib = time[5];
                config.Isha = time[6];


                if (new ReadWriteXML().ClearXML() == true)
                {
                    result = new ReadWriteXML().Insert(config);
                }

                if (result)
                {

                    ClearFields();
                    if (OnSave != null)
                    {
                        OnSave(time, null);
                        this.Close();
                    }
                }
                else
                {

                }
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Closes without saving or raising OnSave.
        /// </summary>
        private void lblCancel_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            this.Close();

        }
    }
}
