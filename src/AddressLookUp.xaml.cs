using System;
using System.Configuration;
using System.Web;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;

namespace IslamicPrayerTimes
{
    /// <summary>
    /// Interaction logic for AddressLookUp.xaml. Lists the addresses that the geocoding service
    /// finds for a text; choosing one hands it to OnEnter.
    /// </summary>
    public partial class AddressLookUp : Window
    {
        /// <summary>
        /// Subscribers get this window as sender, a null EventArgs and the chosen address.
        /// </summary>
        public delegate void SaveDelegate(object sender, EventArgs e, string s);
        public event SaveDelegate OnEnter;

        private string postalCode_;
        /// <summary>
        /// The text to look up; the caller sets it before Show.
        /// </summary>
        public string PostalCode { get { return postalCode_; } set { postalCode_ = value; } }

        public AddressLookUp()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtPostalCode.Text = PostalCode;
            Search();
        }

        private void buttonSearch_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Asks the geocoding service at the GeocodeUrl setting for the text and lists each
        /// result's formatted_address. A failed call lists nothing.
        /// </summary>
        private void Search()
        {
            listBoxAddresses.Items.Clear();
            try
            {
                string uri = String.Format(ConfigurationManager.AppSettings["GeocodeUrl"], HttpUtility.UrlEncode(txtPostalCode.Text));
                XDocument document = XDocument.Load(uri);
                foreach (XElement address in document.Descendants("formatted_address"))
                {
                    listBoxAddresses.Items.Add(address.Value);
                }
            }
            catch (Exception ex)
            {
            }
            lblNoResult.Visibility = listBoxAddresses.Items.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void listBoxAddresses_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Choose();
            }
        }

        private void listBoxAddresses_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Choose();
        }

        /// <summary>
        /// Hands the selected address to OnEnter and closes.
        /// </summary>
        private void Choose()
        {
            if (listBoxAddresses.SelectedItem != null)
            {
                if (OnEnter != null)
                {
                    OnEnter(this, null, (string)listBoxAddresses.SelectedItem);
                }
                this.Close();
            }
        }
    }
}
