using IslamicPrayerTimes.ProjectClass;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace IslamicPrayerTimes
{
    /// <summary>
    /// Interaction logic for selectAzaan.xaml
    /// </summary>
    public partial class selectAzaan : Window
    {
        #region Delegate

        /// <summary>
        /// Subscribers get the saved MyConfigClass as sender and a null EventArgs.
        /// </summary>
        public delegate void SaveDelegate(object sender, EventArgs e);

        /// <summary>
        /// It is an event of type SaveDelegate.
        /// </summary>
        public event SaveDelegate OnSave;
        #endregion

        /// <summary>
        /// It is the constructor of selectAzaan class.
        /// </summary>
        public selectAzaan()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chooses the saved accent; each choice's text is the AzzanAccent value it stands for.
        /// </summary>
        public void Window_Loaded(object sender, RoutedEventArgs e)
        {
            List<MyConfigClass> myList = new ReadWriteXML().GetAll();
            foreach (RadioButton accent in panelAccents.Children)
            {
                accent.IsChecked = (string)accent.Content == myList[0].AzzanAccent;
            }
        }

        /// <summary>
        /// Saves the chosen accent into the saved record, then closes this window and invokes an
        /// event.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            lblError.Visibility = Visibility.Hidden;
            // Reading the saved record again keeps its other fields; only the accent is replaced.
            List<MyConfigClass> myList = new ReadWriteXML().GetAll();
            foreach (RadioButton accent in panelAccents.Children)
            {
                if (accent.IsChecked == true)
                {
                    myList[0].AzzanAccent = (string)accent.Content;
                }
            }
            bool b = new ReadWriteXML().ClearXML();
            b = new ReadWriteXML().Insert(myList[0]);
            if (b)
            {
                if (OnSave != null)
                {
                    OnSave(myList[0], null);
                }
                this.Close();
            }
            else
            {
                lblError.Visibility = Visibility.Visible;

                lblError.Foreground = Brushes.Red;
                lblError.Content = "Error! Azan has not been saved please try again.";
            }
        }

        /// <summary>
        /// It closes this form without saving.
        /// </summary>
        private void lblCancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // With no title bar, this lets the window be moved by dragging with the left button,
            // the only one that DragMove takes.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }
    }
}
