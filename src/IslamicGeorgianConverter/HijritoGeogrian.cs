using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace IslamicGeorgianConverter
{
    /// <summary>
    /// Turns a Hijri date into its Gregorian date. The Hijri calendar is Umm al-Qura, the calendar
    /// of the ar-SA culture that the main window writes its Hijri date in.
    /// </summary>
    public class HijritoGeogrian : Form
    {
        /// <summary>
        /// The screen position the form opens at; the caller sets both before Show.
        /// </summary>
        public int top;
        public int left;

        UmAlQuraCalendar hijri = new UmAlQuraCalendar();
        CultureInfo enUs = new CultureInfo("en-US");
        NumericUpDown numDay;
        NumericUpDown numMonth;
        NumericUpDown numYear;
        Button btnConvert;
        Label lblGregorian;

        /// <summary>
        /// Lays the form out and starts at today's Hijri date.
        /// </summary>
        public HijritoGeogrian()
        {
            this.Text = "Date Converter";
            this.StartPosition = FormStartPosition.Manual;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ClientSize = new Size(300, 110);
            this.Load += new EventHandler(HijritoGeogrian_Load);

            DateTime today = DateTime.Today;
            numDay = AddNumber("numDay", "Day", 10, 1, 30, hijri.GetDayOfMonth(today));
            numMonth = AddNumber("numMonth", "Month", 80, 1, 12, hijri.GetMonth(today));
            numYear = AddNumber("numYear", "Year", 150, hijri.GetYear(hijri.MinSupportedDateTime),
                hijri.GetYear(hijri.MaxSupportedDateTime), hijri.GetYear(today));

            btnConvert = new Button();
            btnConvert.Name = "btnConvert";
            btnConvert.Text = "Convert";
            btnConvert.Location = new Point(220, 30);
            btnConvert.Click += new EventHandler(btnConvert_Click);
            this.Controls.Add(btnConvert);

            lblGregorian = new Label();
            lblGregorian.Name = "lblGregorian";
            lblGregorian.Location = new Point(10, 70);
            lblGregorian.Size = new Size(280, 30);
            this.Controls.Add(lblGregorian);
        }

        /// <summary>
        /// Adds a labelled number box at the given left edge.
        /// </summary>
        private NumericUpDown AddNumber(string name, string caption, int x, int minimum, int maximum, int value)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(x, 10);
            label.AutoSize = true;
            this.Controls.Add(label);

            NumericUpDown number = new NumericUpDown();
            number.Name = name;
            number.Location = new Point(x, 32);
            number.Width = 60;
            number.Minimum = minimum;
            number.Maximum = maximum;
            number.Value = value;
            this.Controls.Add(number);
            return number;
        }

        private void HijritoGeogrian_Load(object sender, EventArgs e)
        {
            this.Location = new Point(left, top);
        }

        /// <summary>
        /// Writes the Gregorian date as the main window writes its date, or a short message when
        /// the month has no such day.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            int year = (int)numYear.Value;
            int month = (int)numMonth.Value;
            int day = (int)numDay.Value;
            int daysInMonth = hijri.GetDaysInMonth(year, month);
            if (day > daysInMonth)
            {
                lblGregorian.Text = "This month has only " + daysInMonth + " days.";
                return;
            }
            lblGregorian.Text = hijri.ToDateTime(year, month, day, 0, 0, 0, 0).ToString("dddd, MMMM dd, yyyy", enUs);
        }
    }
}
