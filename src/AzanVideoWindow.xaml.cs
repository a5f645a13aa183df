/*
 * Shows the azan video in its own window and closes it when the clip ends or the user dismisses
 * it. The constructor stores the prayer name and scene flag, sets a compact or maximized layout,
 * starts a four-second timer and builds a two-item context menu. Window_Loaded then picks the
 * video file, starts playback and fills the hadees text from ReadWriteXML.GetHadess. Each timer
 * tick is passed to the UI thread, where Show and showLableNamaz flip their label between fading
 * out and fading in. Window_Closing stops the media and the timer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Timers;
namespace IslamicPrayerTimes
{
    /// <summary>
    /// Interaction logic for AzanVideoWindow.xaml
    /// </summary>
    public partial class AzanVideoWindow : Window
    {
        /// <summary>
        /// Elapsed fires on a thread-pool thread, not the UI thread, so timer_Elapsed goes through
        /// each label's Dispatcher instead of touching the labels directly.
        /// </summary>
        System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Compared with the exact lowercase string "true" in Window_Loaded; any other value,
        /// including "True", takes the muted default-video branch.
        /// </summary>
        string randomScenes = "false";
        /// <summary>
        /// Holds the lowercased prayer name; the default "-" means no prayer, which leaves the
        /// title and prayer label unchanged and leads to the default video.
        /// </summary>
        string namaz = "-";
        /// <summary>
        /// Tells which way the next fade of lblTime goes; Show flips it before starting the
        /// animation, so "hidden" means a fade-out is under way or done.
        /// </summary>
        string labelTimestate = "visible";
        /// <summary>
        /// Same toggle as labelTimestate, for lblNamaz, flipped by showLableNamaz.
        /// </summary>
        string labelNamazstate = "visible";

        /// <summary>
        /// namazVal must not be null, since it is lowercased and trimmed at once. The layout is set
        /// before the window is shown, so fullview false opens it docked near the top right and
        /// true opens it maximized.
        /// </summary>
        public AzanVideoWindow(string namazVal, string IsRandomChecked, string path, bool fullview)
        {
            InitializeComponent();
            namaz = namazVal.ToLower();
            randomScenes = IsRandomChecked;
            if (fullview == false)
            {
                ForceCompactView();
            }
            else
            {
                ForceFullView();
            }
            // Trim is used only for this check, so " - " also counts as no prayer, while the label
            // uses the untrimmed value upper-cased, e.g. "asr" gives "Salaat-e-ASR  ".
            if(namazVal.Trim() != "-")
            {
                lblNamaz.Content = "Salaat-e-" + namazVal.ToUpper() + "  ";
                this.Title = "Salaat-e-" + namazVal.ToUpper();
               
            }
            // Every 4000 ms both labels toggle; with the 2 s delay and 1 s fade in Show, each fade
            // ends 3 s into its 4 s cycle.
            timer.Interval = 4000;
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Start();
            // Set once here; the timer only fades the label and never refreshes the clock text,
            // which follows the current culture's short time format.
            lblTime.Content = "  " + System.DateTime.Now.ToShortTimeString().ToLower();
         
            // Right-click menu: "Close Azan" goes through closeAzan_Click and OnClose, "Close
            // Window" just closes.
            System.Windows.Controls.ContextMenu cm = new System.Windows.Controls.ContextMenu();
            System.Windows.Controls.MenuItem mi = new System.Windows.Controls.MenuItem();
            mi.Header = "Close Azan";
            mi.Click += new RoutedEventHandler(closeAzan_Click);
            cm.Items.Add(mi);

            System.Windows.Controls.MenuItem win = new System.Windows.Controls.MenuItem();
            win.Header = "Close Window";
            win.Click += new RoutedEventHandler(closeWindow_Click);
            cm.Items.Add(win);
            this.ContextMenu = cm;
        }

        public void  Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Built from the application root plus a fixed videos folder; the file name is
            // appended below.
            string path = ProjectClass.Connection.GetRootDirectory() + @"\MyConfigurations\videos\";
               // With random scenes on, the clip plays at full volume and is chosen by prayer
               // name, e.g. "maghrib" gives Maghrib.mp4; an unknown name falls back to
               // AzanVideo.mp4.
               if (randomScenes == "true")
                {
                   mediaElement1.Volume = 1.0;
                if (namaz == "fajar")
                    path += "Fajar.mp4";
                else if ( namaz == "dhuhur")
                    path += "Dhuhur.mp4";
                else if (namaz == "asr")
                    path += "Asr.mp4";
                else if (namaz == "maghrib")
                    path += "Maghrib.mp4";
                else if (namaz == "isha")
                    path += "Isha.mp4";
                else
                    path += "AzanVideo.mp4";
                }
               else
               {
                   // With random scenes off, the default clip always plays muted.
                   mediaElement1.Volume = 0.0;
                   path += "AzanVideo.mp4";
               }
               // Play and Stop only control playback when LoadedBehavior is Manual, so this must
               // be set before the Play call here and the Stop in Window_Closing.
               mediaElement1.LoadedBehavior = System.Windows.Controls.MediaState.Manual;
               mediaElement1.Source = new Uri(path, UriKind.RelativeOrAbsolute);
               mediaElement1.HorizontalAlignment = HorizontalAlignment.Stretch;
               mediaElement1.Stretch = Stretch.Fill;
               mediaElement1.Play();
               // On any read failure GetHadess returns null and the text box keeps its existing
               // content.
               GetHadeesOfTheDay();
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stops playback and the label timer whatever the close path: Escape, the menu, the
            // image, or the end of the clip.
            mediaElement1.Stop();
            timer.Stop();
        }

        /// <summary>
        /// Picks one random entry from the hadees file each time it runs, so the text can change
        /// between windows; detail and reference are trimmed and joined under a heading with line
        /// breaks.
        /// </summary>
        private void GetHadeesOfTheDay()
        {
            ProjectClass.ReadWriteXML xml = new ProjectClass.ReadWriteXML();
            ProjectClass.Hadess h;
            h = xml.GetHadess();
            if (h != null)
            {
                this.txtHadees.Text = "Hadees-e-mubarak \n" + h.detail.Trim()
                    + "\nRef: " + h.reference.Trim();
            }
        }
        /// <summary>
        /// Closes the window when the azan video ends
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mediaElement1_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Closing here also runs Window_Closing, which stops the timer so no further fade
            // ticks are queued.
            this.Close();
        }

        /// <summary>
        /// BeginInvoke queues both fades at Normal priority without making this pool thread wait on
        /// the UI; the two labels fade in step because they share one tick.
        /// </summary>
        private void timer_Elapsed(object sender, EventArgs args)
        {
            lblTime.Dispatcher.BeginInvoke(new FadeDelegate(Show), System.Windows.Threading.DispatcherPriority.Normal, new object[] { });
            lblNamaz.Dispatcher.BeginInvoke(new FadeDelegate(this.showLableNamaz), System.Windows.Threading.DispatcherPriority.Normal, new object[] { });
        }

        

        private void closeWindow_Click(object sender, EventArgs args)
        {
            this.Close();
        }

        private void closeAzan_Click(object sender, EventArgs args)
        {
            // Both raising OnClose and closing depend on a subscriber being attached; subscribers
            // receive a null sender and null args.
            if (OnClose != null)
            {
                OnClose(null, null);
                this.Close();
            }
        }
        /// <summary>
        /// Raised by the Close Azan menu item before the window closes, so subscribers run while
        /// the window is still open.
        /// </summary>
        public event CloseAzanDelegate OnClose;
        public delegate void CloseAzanDelegate(object sender, EventArgs e);

        public delegate void FadeDelegate();
        /// <summary>
        /// Runs on the UI thread via timer_Elapsed and alternates lblTime between the two branches
        /// on successive ticks, starting with a fade-out because labelTimestate starts as
        /// "visible".
        /// </summary>
        private void Show()
        {

            if (labelTimestate == "visible")
            {
                labelTimestate = "hidden";
                DoubleAnimation opacitydouble = new DoubleAnimation();
                opacitydouble.From = 1.0;
                opacitydouble.To = 0.0;
                // Stop returns opacity to its base value when the fade ends, so the Completed
                // handler's Visibility change is what keeps the label hidden.
                opacitydouble.FillBehavior = FillBehavior.Stop;
                // Waits 2 s, then fades over 1 s, finishing 1 s before the next 4 s tick.
                opacitydouble.BeginTime = TimeSpan.FromSeconds(2);
                opacitydouble.Duration = new Duration(TimeSpan.FromSeconds(1));
                Storyboard sb = new Storyboard();
                sb.Children.Add(opacitydouble);
                Storyboard.SetTarget(opacitydouble, lblTime);
                Storyboard.SetTargetProperty(opacitydouble, new PropertyPath(Label.OpacityProperty));
                sb.Completed += delegate
                {
                    lblTime.Visibility = Visibility.Hidden;
                };
                sb.Begin();
            }
            else
            {
                labelTimestate = "visible";
                DoubleAnimation opacitydouble = new DoubleAnimation();
                opacitydouble.From = 0.0;
                opacitydouble.To = 1.0;
                opacitydouble.FillBehavior = FillBehavior.Stop;
                opacitydouble.BeginTime = TimeSpan.FromSeconds(2);
                opacitydouble.Duration = new Duration(TimeSpan.FromSeconds(1));
                Storyboard sb = new Storyboard();
                sb.Children.Add(opacitydouble);
                Storyboard.SetTarget(opacitydouble, lblTime);
                Storyboard.SetTargetProperty(opacitydouble, new PropertyPath(Label.OpacityProperty));
                sb.Completed += delegate
                {
                    // The label is made visible only when this fade-in completes, 3 s after the
                    // tick.
                    lblTime.Visibility = Visibility.Visible;
                };
                sb.Begin();
            }
        }

        /// <summary>
        /// Same toggle and timing as Show, applied to lblNamaz with its own state field, so the
        /// prayer label and the clock fade together.
        /// </summary>
        public void showLableNamaz()
        {
            if (labelNamazstate == "visible")
            {
                labelNamazstate = "hidden";
                DoubleAnimation opacitydouble = new DoubleAnimation();
                opacitydouble.From = 1.0;
                opacitydouble.To = 0.0;
                opacitydouble.FillBehavior = FillBehavior.Stop;
                opacitydouble.BeginTime = TimeSpan.FromSeconds(2);
                opacitydouble.Duration = new Duration(TimeSpan.FromSeconds(1));
                Storyboard sb = new Storyboard();
                sb.Children.Add(opacitydouble);
                Storyboard.SetTarget(opacitydouble, lblNamaz);
                Storyboard.SetTargetProperty(opacitydouble, new PropertyPath(Label.OpacityProperty));
                sb.Completed += delegate
                {
                    lblNamaz.Visibility = Visibility.Hidden;
                };
                sb.Begin();
            }
            else
            {
                labelNamazstate = "visible";
                DoubleAnimation opacitydouble = new DoubleAnimation();
                opacitydouble.From = 0.0;
                opacitydouble.To = 1.0;
                opacitydouble.FillBehavior = FillBehavior.Stop;
                opacitydouble.BeginTime = TimeSpan.FromSeconds(2);
                opacitydouble.Duration = new Duration(TimeSpan.FromSeconds(1));
                Storyboard sb = new Storyboard();
                sb.Children.Add(opacitydouble);
                Storyboard.SetTarget(opacitydouble, lblNamaz);
                Storyboard.SetTargetProperty(opacitydouble, new PropertyPath(Label.OpacityProperty));
                sb.Completed += delegate
                {
                    lblNamaz.Visibility = Visibility.Visible;
                };
                sb.Begin();
               
            }
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws if the left button is no longer pressed when it runs; the empty
            // catch keeps such a click from raising an exception.
            try
            {
                if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                {
                    // Hand cursor while dragging; Window_MouseUp restores the arrow.
                    this.Cursor = System.Windows.Input.Cursors.Hand;
                    this.DragMove();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Double-click toggles between maximized and the docked compact layout; a minimized window
        /// is left as it is.
        /// </summary>
        private void Window_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
            {
                ForceCompactView();
            }
            else if (this.WindowState == WindowState.Normal)
            {
                ForceFullView();
            }
        }

        /// <summary>
        /// Leaves maximized state and docks the window 10 px from the right edge of the primary
        /// screen and 150 px from the top, e.g. a 1920 px wide screen and Width 400 give Left 1510.
        /// Manual start location lets Left and Top apply when called from the constructor.
        /// </summary>
        public void ForceCompactView()
        {
            this.ResizeMode = System.Windows.ResizeMode.CanResize;
            this.WindowState = System.Windows.WindowState.Normal;
            this.ResizeMode = System.Windows.ResizeMode.CanResize;
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            this.Left = SystemParameters.PrimaryScreenWidth - this.Width - 10;
            this.Top = 150;
        }

        /// <summary>
        /// Only the window state changes; Left and Top are recomputed by ForceCompactView on the
        /// way back.
        /// </summary>
        public void ForceFullView()
        {
            this.ResizeMode = System.Windows.ResizeMode.CanResize;
            this.WindowState = System.Windows.WindowState.Maximized;
            this.ResizeMode = System.Windows.ResizeMode.CanResize;
        }

        private void Window_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void image1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking image1 closes the window without raising OnClose.
            this.Close();
        }
    }
}
