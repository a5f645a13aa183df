using System.Windows;

namespace IslamicPrayerTimes
{
    /// <summary>
    /// Interaction logic for Help.xaml. Every text starts collapsed; the caller shows the label
    /// and text block that it needs.
    /// </summary>
    public partial class Help : Window
    {
        /// <summary>
        /// It is the constructor of Help class.
        /// </summary>
        public Help()
        {
            InitializeComponent();
        }
    }
}
