using IslamicPrayerTimes.ProjectClass;
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace IslamicPrayerTimes
{
    /// <summary>
    /// Interaction logic for ChangeMethods.xaml
    /// </summary>
    public partial class ChangeMethods : Window
    {
        #region Delegate

        /// <summary>
        /// It is a delegate.
        /// </summary>
        /// <param name="sender">
        /// It is an object.
        /// </param>
        /// <param name="e">
        /// It is an EventArgs.
        /// </param>
        public delegate void SaveDelegate(object sender, EventArgs e);

        /// <summary>
        /// It is an event of type SaveDelegate.
        /// </summary>
        public event SaveDelegate OnSave;
        #endregion
        /// <summary>
        /// It is the constructor of ChangeMethods class.
        /// </summary>
        public ChangeMethods()
        {
            InitializeComponent();
        }
        /// <summary>
        /// It sets the saved calculation method and juristic method into the fields after loading the window.
        /// </summary>
        /// <param name="sender">
        /// It is an object that invokes this event.
        /// </param>
        /// <param name="e">
        /// It is the EventArg of this event.
        /// </param>
        public void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The settings are read fresh and only the first record is used, so an empty list
            // throws ArgumentOutOfRangeException here.
            List<MyConfigClass> myList = new ReadWriteXML().GetAll();
            // Stored numbers map to boxes in this order, from 0 for Ithna Ashari to 7 for Tehran,
            // and must match the numbers button1_Click writes.
            if (myList[0].CalculationMethod == 0)
            {
                // Checking a box here raises its Checked handler, which clears the other method
                // boxes.
                rdbtnIthnaAshari.IsChecked = true;
            }
            else if (myList[0].CalculationMethod == 1)
            {
                rdbtnKarachi.IsChecked = true;
            }
            else if (myList[0].CalculationMethod == 2)
            {
                rdbtnISNA.IsChecked = true;
            }
            else if (myList[0].CalculationMethod == 3)
            {
                rdbtnMWL.IsChecked = true;
            }
            else if (myList[0].CalculationMethod == 4)
            {
                rdbtnUmmAlQuraMakkah.IsChecked = true;
            }
            else if (myList[0].CalculationMethod == 5)
            {
                rdbtnEgypt.IsChecked = true;
            }
            else if (myList[0].CalculationMethod == 6)
            {
                rdbtnCustom.IsChecked = true;
            }
            else if (myList[0].CalculationMethod == 7)
            {
                rdbtnTehran.IsChecked = true;
            }
            else
            {
                // An unknown number leaves every method box unchecked; setting 1 only changes this
                // loaded copy, which is not saved here.
                myList[0].CalculationMethod = 1;            
            }
            if (myList[0].JuristicMethod == 0)
            {
                rdbtnStandard.IsChecked = true;
            }
            else if (myList[0].JuristicMethod == 1)
            {
                rdbtnHanafi.IsChecked = true;
            }
            else
            {
                 // An unknown juristic number shows Standard, the same default of 0 that saving
                 // uses.
                 rdbtnStandard.IsChecked = true;
            }

        }
        /// <summary>
        /// It checks the fields and if it is not empty or valid it saves method. then closes this window and invokes an event.
        /// </summary>
        /// <param name="sender">
        /// It is an object that invokes this event.
        /// </param>
        /// <param name="e">
        /// It is the EventArg of this event.
        /// </param>
        private void lblSave_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            lblError.Visibility = Visibility.Hidden;
            List<MyConfigClass> myList = new ReadWriteXML().GetAll();            
             if (rdbtnIthnaAshari.IsChecked == true)
            {
                myList[0].CalculationMethod = 0;
            }
            else if (rdbtnKarachi.IsChecked == true)
            {
                myList[0].CalculationMethod = 1;
            }
            else if (rdbtnISNA.IsChecked ==true)
            {
                myList[0].CalculationMethod = 2;
            }
            else if (rdbtnMWL.IsChecked == true)
            {
                myList[0].CalculationMethod = 3;
            }
            else if (rdbtnUmmAlQuraMakkah.IsChecked == true)
            {
                myList[0].CalculationMethod = 4;
            }
            else if (rdbtnEgypt.IsChecked == true)
            {
                myList[0].CalculationMethod = 5;
            }
            else if (rdbtnCustom.IsChecked == true)
            {
                myList[0].CalculationMethod = 6;
            }
            else if (rdbtnTehran.IsChecked == true)
            {
                myList[0].CalculationMethod = 7;
            }
            else
            {
                myList[0].CalculationMethod = 1;
            }


             if (rdbtnStandard.IsChecked == true)
             {
                 myList[0].JuristicMethod = 0;
             }
             else if (rdbtnHanafi.IsChecked == true)
             {
                 myList[0].JuristicMethod = 1;
             }
             else
             {
                 myList[0].JuristicMethod = 0;
             }
            bool b = new ReadWriteXML().ClearXML();
            b = new ReadWriteXML().Insert(myList[0]);
            if (b)
            {
                
                if (OnSave != null)
                {
                    OnSave(myList[0], null);
                    
                    this.Close();
                }
            }
            else
            {
                lblError.Visibility = Visibility.Visible;

                lblError.Foreground = Brushes.Red;
                lblError.Content = "Error! Calculation method has not been saved please try again.";
            }
        }
        /// <summary>
        /// It closes this form.
        /// </summary>
        /// <param name="sender">
        /// It is an object that invokes this event.
        /// </param>
        /// <param name="e">
        /// It is the EventArg of this event.
        /// </param>
        private void lblCancel_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Closing here drops the current choice, since nothing has been written yet.
            this.Close();
        }

        private void button1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            
        }
        /// <summary>
        /// It checks the fields and if it is not empty or valid it saves method. then closes this window and invokes an event.
        /// </summary>
        /// <param name="sender">
        /// It is an object that invokes this event.
        /// </param>
        /// <param name="e">
        /// It is the EventArg of this event.
        /// </param>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            lblError.Visibility = Visibility.Hidden;
           // Reading the saved record again keeps its other fields; only the two method numbers
           // below are replaced before it is written back.
           List<MyConfigClass> myList = new ReadWriteXML().GetAll();             
             // The boxes are not a true radio group, but each Checked handler clears the others,
             // so only one is checked here.
             if (rdbtnIthnaAshari.IsChecked == true)
            {
                myList[0].CalculationMethod = 0;
            }
            else if (rdbtnKarachi.IsChecked == true)
            {
                myList[0].CalculationMethod = 1;
            }
            else if (rdbtnISNA.IsChecked ==true)
            {
                myList[0].CalculationMethod = 2;
            }
            else if (rdbtnMWL.IsChecked == true)
            {
                myList[0].CalculationMethod = 3;
            }
            else if (rdbtnUmmAlQuraMakkah.IsChecked == true)
            {
                myList[0].CalculationMethod = 4;
            }
            else if (rdbtnEgypt.IsChecked == true)
            {
                myList[0].CalculationMethod = 5;
            }
            else if (rdbtnCustom.IsChecked == true)
            {
                myList[0].CalculationMethod = 6;
            }
            else if (rdbtnTehran.IsChecked == true)
            {
                myList[0].CalculationMethod = 7;
            }
            else
            {
                // Having no method box checked saves 1, the Karachi number.
                myList[0].CalculationMethod = 1;
            }


             // Standard and Hanafi clear each other when checked; having neither checked saves 0.
             if (rdbtnStandard.IsChecked == true)
             {
                 myList[0].JuristicMethod = 0;
             }
             else if (rdbtnHanafi.IsChecked == true)
             {
                 myList[0].JuristicMethod = 1;
             }
             else
             {
                 myList[0].JuristicMethod = 0;
             }
            // The ClearXML result is overwritten, so only the Insert result decides between
            // closing and showing the error.
            bool b = new ReadWriteXML().ClearXML();
            b = new ReadWriteXML().Insert(myList[0]);
            if (b)
            {
                
                // The window closes only when OnSave has a subscriber; with none, the choice is
                // still saved and the window stays open.
                if (OnSave != null)
                {
                    // Subscribers get the saved MyConfigClass as sender and a null EventArgs, so
                    // they must not read e.
                    OnSave(myList[0], null);
                    
                    this.Close();
                }
            }
            else
            {
                // The label is hidden again at the start of each attempt, so this message shows
                // only after the latest failure.
                lblError.Visibility = Visibility.Visible;

                lblError.Foreground = Brushes.Red;
                lblError.Content = "Error! Calculation method has not been saved please try again.";
            }
        }

        private void imgClose_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {

        }

        /// <summary>
        /// The close image works like Cancel and saves nothing.
        /// </summary>
        private void imgClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // With no title bar, this lets the window be moved by dragging; DragMove throws
            // InvalidOperationException unless the left button is down, so other buttons do nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        /// <summary>
        /// These Checked handlers make the method boxes act as one choice by clearing the others.
        /// </summary>
        private void rdbtnIthnaAshari_Checked(object sender, RoutedEventArgs e)
        {
            rdbtnKarachi.IsChecked = false;
            rdbtnEgypt.IsChecked = false;
            rdbtnISNA.IsChecked = false;
            rdbtnUmmAlQuraMakkah.IsChecked = false;
            rdbtnMWL.IsChecked = false;
            rdbtnTehran.IsChecked = false;
            rdbtnEgypt.IsChecked = false;
            rdbtnCustom.IsChecked = false;
        }

        /// <summary>
        /// Unchecking a box checks no other, so all method boxes can end up clear, which saving
        /// turns into 1.
        /// </summary>
        private void rdbtnKarachi_Checked(object sender, RoutedEventArgs e)
        {
            rdbtnIthnaAshari.IsChecked = false;
            rdbtnEgypt.IsChecked = false;
            rdbtnISNA.IsChecked = false;
            rdbtnUmmAlQuraMakkah.IsChecked = false;
            rdbtnMWL.IsChecked = false;
            rdbtnTehran.IsChecked = false;
            rdbtnCustom.IsChecked = false;
        }

        private void rdbtnISNA_Checked(object sender, RoutedEventArgs e)
        {
            rdbtnKarachi.IsChecked = false;
            rdbtnEgypt.IsChecked = false;
            rdbtnIthnaAshari.IsChecked = false;
            rdbtnUmmAlQuraMakkah.IsChecked = false;
            rdbtnMWL.IsChecked = false;
            rdbtnTehran.IsChecked = false;
            rdbtnCustom.IsChecked = false;
        }

        private void rdbtnMWL_Checked(object sender, RoutedEventArgs e)
        {
            rdbtnKarachi.IsChecked = false;
            rdbtnEgypt.IsChecked = false;
            rdbtnISNA.IsChecked = false;
            rdbtnUmmAlQuraMakkah.IsChecked = false;
            rdbtnIthnaAshari.IsChecked = false;
            rdbtnTehran.IsChecked = false;
            rdbtnCustom.IsChecked = false;
        }

        private void rdbtnUmmAlQuraMakkah_Checked(object sender, RoutedEventArgs e)
        {
            rdbtnKarachi.IsChecked = false;
            rdbtnEgypt.IsChecked = false;
            rdbtnISNA.IsChecked = false;
            rdbtnIthnaAshari.IsChecked = false;
            rdbtnMWL.IsChecked = false;
            rdbtnTehran.IsChecked = false;
            rdbtnCustom.IsChecked = false;

        }

        private void rdbtnEgypt_Checked(object sender, RoutedEventArgs e)
        {
            rdbtnKarachi.IsChecked = false;
            rdbtnISNA.IsChecked = false;
            rdbtnUmmAlQuraMakkah.IsChecked = false;
            rdbtnMWL.IsChecked = false;
            rdbtnTehran.IsChecked = false;
            rdbtnIthnaAshari.IsChecked = false;
            rdbtnCustom.IsChecked = false;
        }

        private void rdbtnTehran_Checked(object sender, RoutedEventArgs e)
        {
            rdbtnKarachi.IsChecked = false;
            rdbtnEgypt.IsChecked = false;
            rdbtnISNA.IsChecked = false;
            rdbtnUmmAlQuraMakkah.IsChecked = false;
            rdbtnMWL.IsChecked = false;
            rdbtnIthnaAshari.IsChecked = false;
            rdbtnCustom.IsChecked = false;
        }

        private void rdbtnCustom_Checked(object sender, RoutedEventArgs e)
        {
            rdbtnKarachi.IsChecked = false;
            rdbtnEgypt.IsChecked = false;
            rdbtnISNA.IsChecked = false;
            rdbtnUmmAlQuraMakkah.IsChecked = false;
            rdbtnMWL.IsChecked = false;
            rdbtnIthnaAshari.IsChecked = false;
            rdbtnTehran.IsChecked = false;
        }

        /// <summary>
        /// Standard and Hanafi clear each other in the same way.
        /// </summary>
        private void rdbtnStandard_Checked(object sender, RoutedEventArgs e)
        {
            rdbtnHanafi.IsChecked = false;
        }

        private void rdbtnHanafi_Checked(object sender, RoutedEventArgs e)
        {
            rdbtnStandard.IsChecked = false;
        }
    }
}
