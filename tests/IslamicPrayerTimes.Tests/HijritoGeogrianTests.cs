using System.Windows.Forms;
using IslamicGeorgianConverter;
using Xunit;

namespace IslamicPrayerTimes.Tests
{
    /// <summary>
    /// The date converter through its own controls and Convert button.
    /// </summary>
    public class HijritoGeogrianTests
    {
        private static string Convert(int day, int month, int year)
        {
            using (HijritoGeogrian form = new HijritoGeogrian())
            {
                // Show makes the form visible, which PerformClick needs before it raises the
                // button's Click event.
                form.Show();
                ((NumericUpDown)form.Controls["numYear"]).Value = year;
                ((NumericUpDown)form.Controls["numMonth"]).Value = month;
                ((NumericUpDown)form.Controls["numDay"]).Value = day;
                ((Button)form.Controls["btnConvert"]).PerformClick();
                return form.Controls["lblGregorian"].Text;
            }
        }

        [Fact]
        public void FirstOfRamadan1447IsFebruary18_2026()
        {
            Assert.Equal("Wednesday, February 18, 2026", Convert(1, 9, 1447));
        }

        [Fact]
        public void DayTheMonthDoesNotHaveGivesAMessage()
        {
            // In this converter month 8 of 1447 has 29 days, so day 30 gives the message instead
            // of a date.
            Assert.Equal("This month has only 29 days.", Convert(30, 8, 1447));
        }
    }
}
