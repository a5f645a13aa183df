using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Threading;
using IslamicPrayerTimes.ProjectClass;
using System.Timers;
using System.Windows.Threading;
using IslamicPrayerTimes.PTWeb;
using System.Xml;
using System.Xml.Linq;
using System.Web;
using System.Globalization;
using System.Windows.Controls.Primitives;
using System.ServiceModel;
using IslamicGeorgianConverter;
using Microsoft.Win32.TaskScheduler;
using System.IO.Compression;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace IslamicPrayerTimes
{
    public partial class MainWindow : Window
    {
        public delegate void ChangeLableDelegate();
        public delegate void PlayAzanDelegate();
        AzanVideoWindow AzanVideoObj;
      
        ChangeLocation selectYourLocation;
        ChangeMethods changemethodsObj;
        private static BackgroundWorker worker = new BackgroundWorker();

        /// <summary>
        /// Ticks every second and is enabled here, but no Elapsed handler is attached in this
        /// class.
        /// </summary>
        System.Timers.Timer timerClock = new System.Timers.Timer(1000);
        static System.Timers.Timer timer;
        /// <summary>
        /// Fires every 55 seconds. Being under a minute, at least one tick lands inside every
        /// whole-minute window, so the minute checks in displayLables are reached.
        /// </summary>
        System.Timers.Timer timer1 = new System.Timers.Timer(55000);

        /// <summary>
        /// Clears the tray tooltip gate in ni_MouseMove 5 seconds after it is started, so hovering
        /// can show the balloon again.
        /// </summary>
        System.Timers.Timer mouseTimer = new System.Timers.Timer(5000);
        bool isWindowOpen = false;
        string azan = "";

        /// <summary>
        /// One-shot reminder 10 minutes (600000 ms) after the azan starts. IqamaTimer_Elapsed stops
        /// it after it fires once.
        /// </summary>
        System.Timers.Timer IqamaTimer = new System.Timers.Timer(600000);
        /// <summary>
        /// Sends the usage log 10 seconds after startup. MyTimer_Elapsed stops it whether the call
        /// succeeds or fails.
        /// </summary>
        System.Timers.Timer MyTimer = new System.Timers.Timer(10000);
        bool LogWritten = false;

        static List<MyConfigClass> MyConfig = new List<MyConfigClass>();
        CultureInfo arCul = new CultureInfo("ar-SA");
        CultureInfo enUs = new CultureInfo("en-US");

        List<DateTime> daytime = new List<DateTime>();
        public DateTime d1;
        DateTime today = DateTime.Now;
        TimeSpan t2;
        public bool IsPlaying = false;
        public string namaz = "-"; 
        /// <summary>
        /// Only the five prayers, without Sunrise and Sunset.
        /// </summary>
        public string[] arr = new string[] {"Fajar", "Dhuhur", "Asr", "Maghrib", "Isha"};
        /// <summary>
        /// Same order as the array from GetPrayTime: 0 Fajar, 1 Sunrise, 2 Dhuhur, 3 Asr, 4 Sunset,
        /// 5 Maghrib, 6 Isha. displayLables indexes both arrays together, so this order must not
        /// change.
        /// </summary>
        public string[] arrStr = new string[] { "Fajar", "Sunrise", "Dhuhur", "Asr", "Sunset", "Maghrib", "Isha" };
        public string calculationMethod = "Ithna Ashria";
        public string state = "normal";
        NotifyIcon ni = new NotifyIcon();
        public bool startUp = false;
        IslamicGeorgianConverter.HijritoGeogrian hg;
        bool isSelectAzaanOpen = false;
        Help hp;
        ChangeMethods jm;
        WinOperatingSystem os = new WinOperatingSystem();
        System.Windows.Forms.ToolTip tt = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Gate for the tray hover balloon. It is shown only while this is 0, and
        /// mouseTimer_Elapsed resets it.
        /// </summary>
        int count = 0;
        /// <summary>
        /// The next prayer's time text and its whole minutes left at the last timer tick, so that
        /// the alerts and the azan in displayLables run once in each minute.
        /// </summary>
        string alertedMinute = "";
        /// <summary>
        /// The handler that plays the dua (or silence) after the azan; a save replaces it.
        /// </summary>
        RoutedEventHandler duaHandler;

        public MainWindow()
        {
            
            InitializeComponent();
            timerClock.Enabled = true;

            // Any argument besides the executable path means the app was started at logon. The
            // window then stays hidden and only the tray icon shows.
            string[] args = Environment.GetCommandLineArgs();
            WindowExtension.FlashWindow(this, 2);
            MyConfig = new ReadWriteXML().GetAll();
            mediaElement1.LoadedBehavior = MediaState.Manual;
            mediaDua.LoadedBehavior = MediaState.Manual;
            
            // Every MyConfig[0] access below assumes the settings file holds at least one record.
            // This guard covers only the constructor.
            if (MyConfig.Count > 0)
            {
                chkboxBismillah.IsChecked = MyConfig[0].checkS;
                chkBoxBismillahImg.IsChecked = MyConfig[0].checkBisImg;
                chkBoxDua.IsChecked = MyConfig[0].enableDua;
                chkBoxIqama.IsChecked = MyConfig[0].enableIqama;
                chkBoxPopUpAlert.IsChecked = MyConfig[0].enablePopUpAlert;

                myGauge3.ResetPointerOnStartUp = true;
                // Default Qibla view for Makkah itself, shown until the user searches for a
                // location.
                Game game4 = new Game(56.468);
                myGauge3.DataContext = game4.Score + .002;
                txtboxLoc.Text = "Makkah, Saudi Arabia";
               
                lblQiblaTxt.Content = "Angle: " + 56.468;
                comboBox1.Text = MyConfig[0].prayerTime + " Min";


                // The Bismillah sound plays only when it is enabled and the image option is off.
                if (MyConfig[0].checkS == true)
                {
                    if (MyConfig[0].checkBisImg == false)
                    {
                        mediaElement1.Source = new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\bismillah\\Bismillah.wma", UriKind.RelativeOrAbsolute);
                        mediaElement1.Play();
                    }
                }

            }

            this.Title = "Prayer Time Calculation Software";
            
            try
            {
                // Tray icon and its Open/Exit menu. A missing icon file throws, and the catch
                // below skips the rest of the tray setup, including the hide-at-startup check.
                ni.Icon = new Icon(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\icon.ico");
                ni.Visible = true;
                ni.DoubleClick += new EventHandler(ni_DoubleClick);
                ni.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(ni_MouseDoubleClick);
                System.Windows.Forms.ContextMenu contextMenu1 = new System.Windows.Forms.ContextMenu();
                ni.BalloonTipText = "Islamic Prayer Times";
                ni.ShowBalloonTip(30000);

                // Initialize menuItemOpen 

                System.Windows.Forms.MenuItem menuItemOpen = new System.Windows.Forms.MenuItem();
                menuItemOpen.Text = "Open";
                menuItemOpen.Click += new EventHandler(menuItemOpen_Click);
                contextMenu1.MenuItems.Add(menuItemOpen);

                // Initialize menuItemExit 

                System.Windows.Forms.MenuItem menuItemExit = new System.Windows.Forms.MenuItem();
                menuItemExit.Text = "Exit";
                menuItemExit.Click += new EventHandler(menuItemExit_Click);
                contextMenu1.MenuItems.Add(menuItemExit);

                ni.ContextMenu = contextMenu1;
                // args[0] is always the executable, so a length above 1 means a real argument was
                // passed.
                if (args.Length > 1)
                {
                    this.Hide();
                    startUp = true;
                }
                
            }
            catch (Exception ex)
            {
            }

            try
            {
                MyTimer.Elapsed += new ElapsedEventHandler(MyTimer_Elapsed);
                MyTimer.Start();
                IqamaTimer.Elapsed += new ElapsedEventHandler(IqamaTimer_Elapsed);
            }
            catch (Exception ee)
            {

            }
            
        }

        /// <summary>
        /// Shows the window and resets it to the prayer-times page.
        /// </summary>
        private void ni_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.Show();
            menuItemOpen_Click(null, null);
            prayerTiming_MouseDown(null, null);
        }

        private void ni_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
            menuItemOpen_Click(null, null);
            prayerTiming_MouseDown(null, null);
        }
       
        /// <summary>
        /// Reads the command registered for http links under HKEY_CLASSES_ROOT and cuts it down to
        /// the executable path. For example, c:\b\browser.exe -- "%1" becomes c:\b\browser.exe --
        /// %1, and then c:\b\browser.exe.
        /// </summary>
        internal string GetSystemDefaultBrowser()
        {
            string name = string.Empty;

            Microsoft.Win32.RegistryKey key = null;
            try
            {


                key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("HTTP\\shell\\open\\command", false);

                //trim off quotes

                name = key.GetValue(null).ToString().ToLower().Replace("" + '\"', "");

                // Removes any arguments after the executable by keeping text up to and including
                // the last ".exe".
                if (!name.EndsWith("exe"))

                    name = name.Substring(0, name.LastIndexOf(".exe") + 4);

            }

            catch (Exception ex)
            {
                // On failure the caller gets a text starting with "ERROR:" instead of a path, and
                // nothing is thrown.
                name = string.Format("ERROR: An exception of type: {0} occurred " + "in method: {1} in the following module: {2}",

                 ex.GetType(), ex.TargetSite, this.GetType());
            }

            finally
            {
                if (key != null) key.Close();

            }

            return name;
        }

        /// <summary>
        /// Geocodes free text with the geocoding XML service at the GeocodeUrl setting. Returns the
        /// first lat/lng pair in the response, or null when the response has none. Network errors
        /// are not caught here.
        /// </summary>
        public static GeocoderLocation Locate2(string query)
        {
            var uriFormat =
                System.Configuration.ConfigurationManager.AppSettings["GeocodeUrl"];
            var uri = String.Format(uriFormat, HttpUtility.UrlEncode(query));
            var request = WebRequest.Create(uri);
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            {
                // DTDs are ignored and no external resolver is used while the response is parsed.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                var document = XDocument.Load(XmlReader.Create(new StreamReader(stream), settings));

                var lngElement = document.Descendants("lng").FirstOrDefault();
                var latElement = document.Descendants("lat").FirstOrDefault();

                if (lngElement != null && latElement != null)
                {
                    return new GeocoderLocation
                    {
                        Longitude = double.Parse(lngElement.Value,
                        CultureInfo.InvariantCulture),
                        Latitude = double.Parse(latElement.Value,
                        CultureInfo.InvariantCulture)
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Loops the animated banner, restarting one second in rather than at zero.
        /// </summary>
        private void myGif_MediaEnded(object sender, RoutedEventArgs e)
        {
            this.image7.Position = new TimeSpan(0, 0, 1);
            this.image7.Play();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (startUp == true)
            {
                Hide();
            }
            // Starts the 55-second refresh of the clock and countdown.
            timer1.Elapsed += new ElapsedEventHandler(timer1_Elapsed);
            timer1.Enabled = true;
            timer1.Start();

            try
            {
                ni.Icon = new Icon(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\icon.ico");
                ni.Visible = true;
                System.Windows.Forms.ContextMenu contextMenu1 = new System.Windows.Forms.ContextMenu();
                ni.BalloonTipText = "Islamic Prayer Times";
                ni.ShowBalloonTip(1000);
                ni.MouseUp += new System.Windows.Forms.MouseEventHandler(ni_MouseUp);
                ni.MouseMove += new System.Windows.Forms.MouseEventHandler(ni_MouseMove);
                mouseTimer.Elapsed += new ElapsedEventHandler(mouseTimer_Elapsed);
                ni.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(ni_MouseDoubleClick);

                // Initialize menuItemOpen 

                System.Windows.Forms.MenuItem menuItemOpen = new System.Windows.Forms.MenuItem();
                menuItemOpen.Text = "Open";
                menuItemOpen.Click += new EventHandler(menuItemOpen_Click);
                contextMenu1.MenuItems.Add(menuItemOpen);

                // Initialize menuItemExit 

                System.Windows.Forms.MenuItem menuItemExit = new System.Windows.Forms.MenuItem();
                menuItemExit.Text = "Exit";
                menuItemExit.Click += new EventHandler(menuItemExit_Click);
                contextMenu1.MenuItems.Add(menuItemExit);

                ni.ContextMenu = contextMenu1;
            }
            catch (Exception ex)
            {
            }

            // Loads the banner only when a network is up. Otherwise the banner area is collapsed.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                image7.Source = new Uri("http://ads.vendor.example/PrayerTimes/images/ad.jpg");
                
            }
            else
            {
                gridAdd.Visibility = System.Windows.Visibility.Collapsed;
            }
            
            
            // No scheduled browser tasks are registered on Windows XP.
            if (os.IsWindowsXP())
            {

            }
            else
            {
                // On Mondays, registers a one-time task that opens the vendor page in the default
                // browser one hour from now. The fixed task name makes each registration replace
                // the previous one instead of adding a new task.
                if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
                {
                    try
                    {
                        using (Microsoft.Win32.TaskScheduler.TaskService ts = new Microsoft.Win32.TaskScheduler.TaskService())
                        {
                            TaskDefinition td = ts.NewTask();
                            // IgnoreNew stops a second instance while one is already running.
                            td.Settings.MultipleInstances = TaskInstancesPolicy.IgnoreNew;
                            td.RegistrationInfo.Description = "IxdaTo";
                            TimeTrigger tt = new TimeTrigger();
                            tt.StartBoundary = System.DateTime.Now.AddMinutes(60);
                            td.Actions.Add(new ExecAction(GetSystemDefaultBrowser(), "http://www.vendor.example/ad/ad.html?\u200E", null));
                            td.Triggers.Add(tt);
                            ts.RootFolder.RegisterTaskDefinition("PrayerTimeADD5", td);
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show(ex.Message);
                    }
                }

                // Same as the Monday block, for Thursdays, under its own task name.
                if (DateTime.Today.DayOfWeek == DayOfWeek.Thursday)
                {
                    try
                    {
                        using (Microsoft.Win32.TaskScheduler.TaskService ts = new Microsoft.Win32.TaskScheduler.TaskService())
                        {
                            TaskDefinition td = ts.NewTask();
                            td.Settings.MultipleInstances = TaskInstancesPolicy.IgnoreNew;
                            td.RegistrationInfo.Description = "IxdaTo";
                            TimeTrigger tt = new TimeTrigger();
                            tt.StartBoundary = System.DateTime.Now.AddMinutes(60);
                            td.Actions.Add(new ExecAction(GetSystemDefaultBrowser(), "https://www.facebook.com/vendorpage/?\u200E", null));
                            td.Triggers.Add(tt);
                            ts.RootFolder.RegisterTaskDefinition("PrayerTime", td);
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show(ex.Message);
                    }
                }

            }
            
            
            
            // Settings are reread here, and MyConfig[0] below assumes a record exists.
            MyConfig = new ReadWriteXML().GetAll();

            LoadDayTimes();

            // With dua enabled, the dua plays on mediaDua when the azan ends, and the azan player
            // is cleared.
            if (MyConfig[0].enableDua == true)
            {
                this.mediaElement1.MediaEnded += duaHandler = (d, s) =>
                {
                    string source = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\dua\\dua.wma";
                    this.mediaDua.Source = new Uri(source);
                    this.mediaDua.Play();
                    mediaElement1.Stop();
                    mediaElement1.Source = null;
                    this.IsPlaying = false;
                };
            }
            

            georgianDate.Content = DateTime.Now.ToString("dddd, MMMM dd, yyyy", enUs);
            // The same moment formatted with ar-SA, whose default calendar is Um Al Qura, so this
            // label shows the Hijri date.
            hijriDate.Content = DateTime.Now.ToString("dddd, MMMM dd, yyyy", arCul);
            label5.Content = DateTime.Now.ToShortTimeString().ToUpper();
            lblAbtUsTxt.Content = "IxdaTo established in the field of Information Technology (IT) & \nCommunication, in the year 1998. We provide quality and satisfactory \nservices, solutions and support to our client." ;
                
            lblAbtUsTxt3.Content = "Hardware and Software Supplies, Network Infrastructure,\nSoftware Development, Integrated Software Solutions, Security Strategy,\nBackup Solutions, Data Recovery, Annual Maintenance Contract (AMC),\nIP Phone System, CCTV & Surveillance System, ERP/CRM,\nClass Room Instruction & Management Software, Interactive Whiteboard.\nTime and Attendance System." ;
                   
            LoadXmlData();
        }

        /// <summary>
        /// Sends one record of machine name, user name and time-zone name to the web service. A
        /// failure also sets LogWritten, so there is never a retry.
        /// </summary>
        private void MyTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            
            try
            {
                if (LogWritten == false)
                {
                    TimeZone localZone = TimeZone.CurrentTimeZone;
                    // For example, "Pakistan Standard Time" becomes "Pakistan".
                    String MachineDetails = System.Environment.MachineName + "/" + System.Environment.UserName + " from " + localZone.StandardName.Replace(" Standard Time", "");
                    WebServiceSoapClient PTC = new WebServiceSoapClient();
                    PTC.RecordNumberOfUniqueUsers(System.DateTime.Now.ToString("d"), MachineDetails);
                    PTC.RecordPrayerTimesLog(System.DateTime.Now.ToString(), MachineDetails);
                    LogWritten = true;
                    MyTimer.Stop();
                    MyTimer.Enabled = false;
                }
                else
                {
                    MyTimer.Stop();
                }
            }
            catch (Exception ex)
            {
                LogWritten = true;
                MyTimer.Stop();
                MyTimer.Enabled = false;
            }
            
        }

        /// <summary>
        /// Runs on a thread-pool thread, so label updates are marshalled to the UI dispatcher.
        /// </summary>
        private void timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate()
                {
                    label5.Content = DateTime.Now.ToShortTimeString().ToUpper();
                    displayLables();

                }));

            
        }
        /// <summary>
        /// Shows the countdown balloon on the first hover movement after the gate reset.
        /// </summary>
        private void ni_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            mouseTimer.Start();
            if (count == 0)
            {
                ni.BalloonTipTitle = "IxdaTo - Islamic Prayer Times - V 1.0";
                ni.BalloonTipText = lblRemTime.Content + " left for salah " + lblUpNextNamaz.Content + " at " + lblCity.Content;
                ni.ShowBalloonTip(10000);
                mouseTimer.Stop();
                
            }
            count++;

        }

        /// <summary>
        /// Resets the hover gate on the UI thread, where the gate is read.
        /// </summary>
        private void mouseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate()
            {
                count = 0;
            }));
        }

        private void ni_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the WinForms date-converter form, hg, in step with this window: hidden when
        /// minimized, brought forward when restored.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            try
            {
                switch (this.WindowState)
                {
                    case WindowState.Maximized:
                        // This branch has no null check, so the catch handles it when hg was never
                        // created.
                        hg.Show();
                        hg.BringToFront();
                        hg.Focus();

                        hg.WindowState = System.Windows.Forms.FormWindowState.Normal;
                        break;

                    case WindowState.Minimized:
                        if (hg != null)
                        {
                            hg.Hide();
                        }
                        break;

                    case WindowState.Normal:
                        if (hg != null)
                        {
                            this.Topmost = false;
                            hg.Show();
                            hg.BringToFront();

                            hg.Focus();

                            hg.WindowState = System.Windows.Forms.FormWindowState.Normal;
                            // Restoring the window always returns to the prayer-times page.
                            prayerTiming_MouseDown(null, null);
                        }
                        break;
                    
                }
            }
            catch (Exception ex)
            {
            }
        }

        #region "Change Methods"

        /// <summary>
        /// Reuses the dialog if it was created before. While the field is null, the call throws and
        /// the catch creates the dialog and hooks its save event.
        /// </summary>
        private void menuItemLocation_Click(object sender, RoutedEventArgs e)
        {
             try
            {
                selectYourLocation.Window_Loaded(null, null);
                selectYourLocation.ShowDialog();
                selectYourLocation.Focus();
            }
             catch (Exception ex)
            {
                selectYourLocation = new ChangeLocation();
                selectYourLocation.OnSave += new ChangeLocation.SaveDelegate(ChangeLocation_OnSave);
                selectYourLocation.ShowDialog();
                selectYourLocation.Focus();
            }
            
        }

        /// <summary>
        /// Same create-on-first-use pattern as menuItemLocation_Click.
        /// </summary>
        private void menuItemCalMethod_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                changemethodsObj.Window_Loaded(null, null);
                changemethodsObj.ShowDialog();
                changemethodsObj.Focus();
            }
            catch (Exception ex)
            {
                changemethodsObj = new ChangeMethods();
                changemethodsObj.OnSave += new ChangeMethods.SaveDelegate(ChangeLocation_OnSave);
                changemethodsObj.ShowDialog();
                changemethodsObj.Focus();
            }
        }

        private void menuItemJuristicMethod_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                changemethodsObj.Window_Loaded(null, null);
                changemethodsObj.ShowDialog();
                changemethodsObj.Focus();
            }
            catch (Exception ex)
            {
                changemethodsObj = new ChangeMethods();
                changemethodsObj.OnSave += new ChangeMethods.SaveDelegate(ChangeLocation_OnSave);
                changemethodsObj.ShowDialog();
                changemethodsObj.Focus();
            }
        }

        private void txtChangeLocation_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            menuItemLocation_Click(null, null);
        }

        private void txtChangeCalMethod_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                changemethodsObj.Window_Loaded(null, null);
                changemethodsObj.ShowDialog();
                changemethodsObj.Focus();
            }
            catch (Exception ex)
            {
                changemethodsObj = new ChangeMethods();
                changemethodsObj.OnSave += new ChangeMethods.SaveDelegate(ChangeLocation_OnSave);
                changemethodsObj.ShowDialog();
                changemethodsObj.Focus();
            }
        }

        /// <summary>
        /// Searches the open windows first. After one is found, isWindowOpen stays true, and no new
        /// dialog is created from here again.
        /// </summary>
        private void txtJuristicMethod_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {

                foreach (Window item in System.Windows.Application.Current.Windows)
                {
                    if (item is ChangeMethods)
                    {
                        isWindowOpen = true;
                        item.Activate();
                    }

                }
                if (isWindowOpen == false)
                {
                    ChangeMethods jm = new ChangeMethods();
                    jm.OnSave += new ChangeMethods.SaveDelegate(jm_OnSave);
                    jm.ShowDialog();
                    jm.Focus();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Rereads settings and redraws everything after the juristic method changes.
        /// </summary>
        private void jm_OnSave(object sender, EventArgs e)
        {
            MyConfig = new ReadWriteXML().GetAll();
            LoadXmlData();
            LoadDayTimes();
        }

        private void txtChangeMethods_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                changemethodsObj.Window_Loaded(null, null);
                changemethodsObj.ShowDialog();
                changemethodsObj.Focus();
            }
            catch (Exception ex)
            {
                changemethodsObj = new ChangeMethods();
                changemethodsObj.OnSave += new ChangeMethods.SaveDelegate(ChangeLocation_OnSave);
                changemethodsObj.ShowDialog();
                changemethodsObj.Focus();
            }
        }

        /// <summary>
        /// Toggles play and pause and swaps the button image to match. When nothing is loaded yet
        /// (no audio), this starts the azan.
        /// </summary>
        private void imagePlay_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                BitmapImage bi3 = new BitmapImage();
                bi3.BeginInit();
                if (IsPlaying == true)
                {
                    IsPlaying = false;
                    mediaElement1.LoadedBehavior = MediaState.Manual;
                    mediaElement1.Pause();
                    bi3.UriSource = new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\play.png");
                    bi3.EndInit();
                    imagePlay.Source = bi3;
                }
                else
                {
                    IsPlaying = true;
                    mediaElement1.LoadedBehavior = MediaState.Manual;
                    if (mediaElement1.HasAudio == true)
                    {
                        mediaElement1.Play();
                    }
                    else
                    {
                        this.PlayAzan();
                    }

                    bi3.UriSource = new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\pause.png");
                    bi3.EndInit();
                    imagePlay.Source = bi3;
                }
            }
            catch (Exception ex)
            {
            }
            
        }

        private void imageStop_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                IsPlaying = false;
                BitmapImage bi3 = new BitmapImage();
                bi3.BeginInit();

                bi3.UriSource = new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\play.png");
                bi3.EndInit();
                imagePlay.Source = bi3;
                mediaElement1.Stop();
            }
            catch (Exception ex)
            {
            }
        }

        private void mediaElement1_MediaEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                IsPlaying = false;
                BitmapImage bi3 = new BitmapImage();
                bi3.BeginInit();

                bi3.UriSource = new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\play.png");
                bi3.EndInit();
                imagePlay.Source = bi3;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The slider range 0..10 is mapped to MediaElement's 0..1 volume. For example, 7 becomes
        /// 0.7.
        /// </summary>
        private void sliderVolume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                mediaElement1.Volume = sliderVolume.Value / 10;
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        /// <summary>
        /// Rereads settings after any dialog saves: labels first, then the stored day times.
        /// </summary>
        private void ChangeLocation_OnSave(object sender, EventArgs e)
        {
            MyConfig = new ReadWriteXML().GetAll();

            LoadXmlData();

            LoadDayTimes();
        }

        /// <summary>
        /// Does nothing when the settings file is empty.
        /// </summary>
        public void LoadXmlData()
        {
            if (MyConfig.Count > 0)
            {
                lblCity.Content = MyConfig[0].City + ", ";
                lblCountry.Content = MyConfig[0].Country;

                txtCalculationMethod.Text = GetMethodName("CalculationMethod", MyConfig[0].CalculationMethod);
                txtJuristicMethod.Text = GetMethodName("JuristicMethod", MyConfig[0].JuristicMethod);

                azan = MyConfig[0].AzzanAccent;

                displayLables();

            }
        }
      
        /// <summary>
        /// Recomputes today's times and fills the labels. Prayers already past go to dict and
        /// upcoming ones go to noDict, both keyed by their time text. Sunrise (1) and Sunset (4)
        /// are skipped.
        /// </summary>
        public void displayLables()
        {
            // Reads MyConfig[0] without a count check, so it needs a settings record.
            double latitude = MyConfig[0].Latitude;
            double longitude = MyConfig[0].Longitude;
            double tmpTimeZone = MyConfig[0].TimeZone;
            int tmpDaylightSaving = MyConfig[0].DayLightSaving;
            int tmpCalcMethod = MyConfig[0].CalculationMethod;
            int tmpJmethod = MyConfig[0].JuristicMethod;
            string[] timings = GetPrayTime(tmpCalcMethod, tmpJmethod, latitude, longitude, tmpTimeZone, tmpDaylightSaving);

            Dictionary<string, string> dict = new Dictionary<string, string>();
            Dictionary<string, string> noDict = new Dictionary<string, string>();
            lblSunrise.Content = Convert.ToDateTime(timings[1]).ToShortTimeString().ToUpper();

            DateTime dtCurrent = DateTime.Now;
            for (int i = 0; i < 7; i++)
            {
                if(i != 1 && i != 4)
                {
                    // A negative difference means the prayer time has already passed today.
                    if (Convert.ToDateTime(timings[i]).Subtract(dtCurrent).TotalMinutes < 0)
                    {
                        // Dictionary.Add throws when two prayers fall on the same time text.
                        dict.Add(timings[i], arrStr[i]);
                    }
                    else
                    {
                        noDict.Add(timings[i], arrStr[i]);
                    }
                }
            }

            // arrCounter picks the label slot. The first entry bumps it twice (0 to 2) and the
            // third bumps it twice (3 to 5). With five upcoming prayers, the slots are therefore
            // heading5, 1, 2, 3, 4.
            int arrCounter = 0;

            foreach (KeyValuePair<string, string> kvp in noDict)
            {
                    // The first upcoming prayer is the "next" one: it gets the headline, the
                    // countdown, the alerts and the azan trigger.
                    if (arrCounter == 0)
                    {
                        // namaz is set to "fajar" only when the next prayer is Fajar. PlayAzan and
                        // the sound choice below use it to pick the Fajr recording.
                        if (kvp.Value.ToLower() != "fajar")
                        {
                            namaz = "-";
                        }
                        else
                        {
                            lblSunrise.Visibility = System.Windows.Visibility.Visible;
                            namaz = "fajar";
                        }
                        
                        lblUpNextNamaz.Content = kvp.Value.ToUpper();
                        DateTime nm = Convert.ToDateTime(kvp.Key);
                        TimeSpan ts = nm - DateTime.Now;
                        // The 55-second timer can tick twice in one whole minute; only the first
                        // tick shows the balloons and starts the azan.
                        bool newMinute = alertedMinute != kvp.Key + " " + Math.Floor(ts.TotalMinutes);
                        alertedMinute = kvp.Key + " " + Math.Floor(ts.TotalMinutes);
                        if (kvp.Value.ToUpper() == "DHUHUR")
                        {
                            if (newMinute && 50 == Math.Floor(ts.TotalMinutes))
                            {
                                ni.BalloonTipTitle = "Advertisement";
                                ni.BalloonTipText = "Our Services Networking, communication, data recovery, security,\nCCTV and more. Just visit our website ...www.vendor.example";
                                ni.ShowBalloonTip(30000);
                            }
                        }
                        
                        if (MyConfig[0] != null)
                        {
                            if (newMinute && MyConfig[0].enablePopUpAlert == true)
                            {
                                // Floor turns the remaining time into whole minutes. For example,
                                // 60.8 minutes left gives 60, so the alert fires inside that
                                // minute.
                                if (60 == Math.Floor(ts.TotalMinutes))
                                {
                                    // When the reminder setting is 30, the 60-minute alert is
                                    // skipped, and only the 30, 20 and 10-minute alerts remain.
                                    if (MyConfig[0].prayerTime != 30)
                                    {
                                        ni.BalloonTipTitle = "IxdaTo - Islamic Prayer Times - V 1.0";
                                        ni.BalloonTipText = "60 Min  left for salah " + lblUpNextNamaz.Content + " at " + lblCity.Content ;
                                        ni.ShowBalloonTip(15000);
                                    }
                                }

                                if (30 == Math.Floor(ts.TotalMinutes))
                                {
                                    ni.BalloonTipTitle = "IxdaTo - Islamic Prayer Times - V 1.0";
                                    ni.BalloonTipText = "30 Min  left for salah " + lblUpNextNamaz.Content + " at " + lblCity.Content;
                                    ni.ShowBalloonTip(15000);
                                }
                                
                                if (20 == Math.Floor(ts.TotalMinutes))
                                {
                                    ni.BalloonTipTitle = "IxdaTo - Islamic Prayer Times - V 1.0";
                                    ni.BalloonTipText = "20 Min  left for salah " + lblUpNextNamaz.Content + " at " + lblCity.Content;
                                    ni.ShowBalloonTip(15000);
                                }
                                
                                if (10 == Math.Floor(ts.TotalMinutes))
                                {
                                    ni.BalloonTipTitle = "IxdaTo - Islamic Prayer Times - V 1.0";
                                    ni.BalloonTipText = "10 Min  left for salah " + lblUpNextNamaz.Content + " at " + lblCity.Content;
                                    ni.ShowBalloonTip(15000);
                                }
                            }
                        }
                        
                        // Zero whole minutes left means the prayer is due. The window is brought
                        // up, the Iqama reminder is armed, and the azan plays.
                        if (newMinute && 0 == Math.Floor(ts.TotalMinutes))
                        {

                if (MyConfig[0].enableIqama == true)
                {
                    IqamaTimer.Start();
                }

                                this.Show();
                                this.Activate();
                                this.ShowInTaskbar = true;
                                this.Focus();
				// The sound is chosen by the stored accent. Later checks win, and the Fajr
				// recording comes last, so it overrides any accent before Fajar.
				String fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Makkah.wma";
                MyConfig = new ReadWriteXML().GetAll();
                if (MyConfig[0].AzzanAccent == "Makkah")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Makkah.wma";
                }

                if (MyConfig[0].AzzanAccent == "Madina")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Madina.wma";
                }

                if (MyConfig[0].AzzanAccent == "Iran")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Iran.wma";
                }

                if (MyConfig[0].AzzanAccent == "Egypt")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Egypt.wma";
                }

                if (MyConfig[0].AzzanAccent == "Philistine")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Alaqsa.wma";
                }

                if (MyConfig[0].AzzanAccent == "Pakistan")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Pakistan.wma";
                }
                if (namaz.ToLower() == "fajar")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\fajr\\RashidMishary_Fajr.wma";
                }
                mediaElement1.Source = new Uri(fileName);
                mediaElement1.Play();
            }

                        // Short time text is split on the space to drop AM/PM. For example, "5:12
                        // PM" gives "5:12".
                        string[] splt = Convert.ToDateTime(kvp.Key).ToShortTimeString().Split(new char[] { ' ' });
					    lblUpNextTime.Content = splt[0];
                        arrCounter = arrCounter + 1;

                        lblHeading5.Content = kvp.Value;
                        lblTime5.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                        TimeSpan time2 = Convert.ToDateTime(kvp.Key) - DateTime.Now;
                        lblRemTime.Content = time2.Hours + " HOUR  & " + time2.Minutes + " MIN";
                        // tst is the minutes since midnight. For example, at 14:30 it is 870.
                        int tst = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
                        TimeSpan startTime = Convert.ToDateTime(kvp.Key) - DateTime.Now.AddMinutes(-tst);
                        // t2 is always tst minutes, so at 14:30 the bar value is 870.
                        t2 = DateTime.Now - DateTime.Now.AddMinutes(-tst); 
                        progressBar1.Value = t2.TotalMinutes;
                        progressBar1.Minimum = 0;
                        progressBar1.Maximum = startTime.TotalMinutes;
                    }
                    else if (arrCounter == 2)
                    {
                        lblHeading1.Content = kvp.Value;
                        lblTime1.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                    }
                    else if (arrCounter == 3)
                    {
                        lblHeading2.Content = kvp.Value;
                        lblTime2.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                        arrCounter = arrCounter + 1;
                    }

                    else if (arrCounter == 5)
                    {
                        lblHeading3.Content = kvp.Value;
                        lblTime3.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                    }

                    else if (arrCounter == 6)
                    {
                        lblHeading4.Content = kvp.Value;
                        lblTime4.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                    }                           
                arrCounter = arrCounter + 1;
                
            }
            arrCounter = 0;
            foreach (KeyValuePair<string, string> kvp in dict)
            {
                // All five prayers have passed, so the first of today's list (Fajar) is shown as
                // next and counted down to tomorrow.
                if (noDict.Count == 0)
                {
                            if (arrCounter == 0)
                            {
                                if (kvp.Value.ToLower() == "fajar")
                                {
                                    lblSunrise.Visibility = System.Windows.Visibility.Visible;
                                }
                                
                                lblUpNextNamaz.Content = kvp.Value.ToUpper();
                                string[] splt = Convert.ToDateTime(kvp.Key).ToShortTimeString().Split(new char[] { ' ' });
                                lblUpNextTime.Content = splt[0];

                                lblHeading5.Content = kvp.Value;
                                lblTime5.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();

                                // Time left until midnight plus the prayer's clock time past
                                // midnight. For example, at 22:00 with Fajar at 05:00, this gives
                                // 2 h + 5 h = 7 h.
                                TimeSpan time2 = (DateTime.Today.AddDays(1) - DateTime.Now);
                                time2 = time2 + (Convert.ToDateTime(kvp.Key) - DateTime.Today);
                                lblRemTime.Content = time2.Hours + " HOUR  & " + time2.Minutes + " MIN";
                            }
                        
                         if (arrCounter == 1)
                        {
                            lblHeading1.Content = kvp.Value;
                            lblTime1.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                        }
                        else if (arrCounter == 2)
                        {
                            lblHeading2.Content = kvp.Value;
                            lblTime2.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                        }
                        else if (arrCounter == 3)
                        {
                            lblHeading3.Content = kvp.Value;
                            lblTime3.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                        }
                        else if (arrCounter == 4)
                        {
                            lblHeading4.Content = kvp.Value;
                            lblTime4.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                        }
                }
                
                        // When some prayers are still upcoming, the passed ones fill the remaining
                        // slots after them, starting at the slot given by the upcoming count.
                        if (noDict.Count == 1)
                        {
                            if (arrCounter == 0)
                            {
                                lblHeading1.Content = kvp.Value;
                                lblTime1.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                            else if (arrCounter == 1)
                            {
                                lblHeading2.Content = kvp.Value;
                                lblTime2.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                            else if (arrCounter == 2)
                            {
                                lblHeading3.Content = kvp.Value;
                                lblTime3.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                            else if (arrCounter == 3)
                            {
                                lblHeading4.Content = kvp.Value;
                                lblTime4.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                        }
                        else if (noDict.Count == 2)
                        {
                            if (arrCounter == 0)
                            {
                                lblHeading2.Content = kvp.Value;
                                lblTime2.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                            else if (arrCounter == 1)
                            {
                                lblHeading3.Content = kvp.Value;
                                lblTime3.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                            else if (arrCounter == 2)
                            {
                                lblHeading4.Content = kvp.Value;
                                lblTime4.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                        }
                        else if (noDict.Count == 3)
                        {
                            if (arrCounter == 0)
                            {
                                lblHeading3.Content = kvp.Value;
                                lblTime3.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                            else if (arrCounter == 1)
                            {
                                lblHeading4.Content = kvp.Value;
                                lblTime4.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                            else if (arrCounter == 2)
                            {
                                lblHeading4.Content = kvp.Value;
                                lblTime4.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                        }
                        else if (noDict.Count == 4)
                        {
                            if (arrCounter == 0)
                            {
                                lblHeading4.Content = kvp.Value;
                                lblTime4.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                            else if (arrCounter == 1)
                            {
                                lblHeading4.Content = kvp.Value;
                                lblTime4.Content = Convert.ToDateTime(kvp.Key).ToShortTimeString().ToUpper();
                            }
                        }

                arrCounter = arrCounter + 1;
            }
        }

        /// <summary>
        /// One-shot: stops itself after showing the Iqama balloon.
        /// </summary>
        private void IqamaTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ni.BalloonTipTitle = "IxdaTo - Islamic Prayer Times - V 1.0";
            ni.BalloonTipText = "Its now Iqama time"; 
            ni.ShowBalloonTip(25000);
            IqamaTimer.Stop();
        }
        public void Sort(string[] str)
        {
            
        }
        // This method is used to get pray times daily by passing parameters 
        // like method,calucation method etc.
        public void LoadDayTimes()
        {
            string[] timings = GetPrayTime(MyConfig[0].CalculationMethod,
                    MyConfig[0].JuristicMethod,
                     MyConfig[0].Latitude,
                     MyConfig[0].Longitude,
                     MyConfig[0].TimeZone,
                    MyConfig[0].DayLightSaving);
            daytime.Clear();
            daytime.Add(Convert.ToDateTime(timings[0]));
            daytime.Add(Convert.ToDateTime(timings[2]));
            daytime.Add(Convert.ToDateTime(timings[3]));
            daytime.Add(Convert.ToDateTime(timings[5]));
            daytime.Add(Convert.ToDateTime(timings[6]));

        }

        /// <summary>
        /// Returns today's times as text, indexed like arrStr. Returns null if the calculation
        /// throws.
        /// </summary>
        public string[] GetPrayTime(int calculationMethod, int juristicMethod,
                        double latitude, double longitude, double timeZone,
                        int daylightSaving)
        {
            try
            {

                PrayTime prayTime = new PrayTime();
                int year = 0;
                int month = 0;
                int day = 0;
                double timezone = 0;
                string[] timings;
                DateTime dt = DateTime.Now;
                year = dt.Year;
                month = dt.Month;
                day = dt.Day;

                // Daylight saving is folded in as one extra hour of offset. For example, zone 5
                // with DST 1 becomes 6.
                timezone = timeZone + daylightSaving;
                prayTime.setCalcMethod(calculationMethod);
                prayTime.setAsrMethod(juristicMethod);
                timings = prayTime.getDatePrayerTimes(year, month, day, latitude, longitude, timezone);
                return timings;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads the file for the current accent (or Fajr) and plays it. The video window opens
        /// only while namaz marks a due prayer, and namaz is reset to "-" afterwards.
        /// </summary>
        public void PlayAzan()
        {
            string isRandomOn = null;
            try
            {
                mediaElement1.Stop();
                LoadXmlData();
            }
            catch (Exception ex)
            {
            }
            try
            {
                LoadXmlData();
                string fileName = "";
                mediaElement1.Volume = sliderVolume.Value / 10;


                MyConfig = new ReadWriteXML().GetAll();
                if (MyConfig[0].AzzanAccent == "Makkah")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Makkah.wma";
                }

                if (MyConfig[0].AzzanAccent == "Madina")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Madina.wma";
                }

                if (MyConfig[0].AzzanAccent == "Iran")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Iran.wma";
                }

                if (MyConfig[0].AzzanAccent == "Egypt")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Egypt.wma";
                }

                if (MyConfig[0].AzzanAccent == "Philistine")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Alaqsa.wma";
                }

                if (MyConfig[0].AzzanAccent == "Pakistan")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Pakistan.wma";
                }

                // The Fajr recording comes after the accent checks, so it overrides any accent
                // before Fajar, as in displayLables.
                if (namaz.ToLower() == "fajar")
                {
                    fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\fajr\\RashidMishary_Fajr.wma";
                }



                mediaElement1.Source = new Uri(fileName, UriKind.RelativeOrAbsolute);
                mediaElement1.LoadedBehavior = MediaState.Manual;
                mediaElement1.Play();
                
                    BitmapImage bi3 = new BitmapImage();
                    bi3.BeginInit();

                    bi3.UriSource = new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\play.png");
                    bi3.EndInit();
                    imagePlay.Source = bi3;
                    
                    
                    if (isRandomOn == "false")
                    {
                        mediaElement1.Source = new Uri(fileName, UriKind.RelativeOrAbsolute);
                        mediaElement1.Play();
                        bi3 = new BitmapImage();
                        bi3.BeginInit();
                        bi3.UriSource = new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\pause.png");
                        bi3.EndInit();
                        imagePlay.Source = bi3;
                    }

                    if (isRandomOn == "true")
                    {
                        if (namaz == "-")
                        {

                            mediaElement1.Source = new Uri(fileName, UriKind.RelativeOrAbsolute);
                            mediaElement1.Play();

                            bi3 = new BitmapImage();
                            bi3.BeginInit();
                            bi3.UriSource = new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\pause.png");
                            bi3.EndInit();
                            imagePlay.Source = bi3;
                        }
                    }
                    

                // The window is reused if it exists. While the field is null, the catch creates it
                // and wires its close event to stop playback.
                if (namaz != "-")
                {
                    try
                    {
                        this.AzanVideoObj.Window_Loaded(null, null);
                        AzanVideoObj.Show();
                        AzanVideoObj.Focus();
                    }
                    catch (Exception ex)
                    {
                        this.AzanVideoObj = new AzanVideoWindow(namaz, isRandomOn, fileName, true);
                        AzanVideoObj.OnClose += new AzanVideoWindow.CloseAzanDelegate(Selected_CloseAzan);
                        AzanVideoObj.Show();
                        AzanVideoObj.Focus();
                    }
                }

                

                namaz = "-";
                IsPlaying = true;
            }
            catch (Exception ex) { }
        }

        private void Selected_CloseAzan(object sender, EventArgs e)
        {
            imageStop_MouseDown(null, null);
        }

        /// <summary>
        /// Maps stored method numbers to display names. Unknown numbers, or an unknown kind, give
        /// "-".
        /// </summary>
        public string GetMethodName(string chk, int val)
        {
            if (chk == "CalculationMethod")
            {
                if (val == 0)
                    return "Ithna Ashari";

                if (val == 1)
                    return "University of Islamic Sciences, Karachi";

                if (val == 2)
                    return "Islamic Society of North America (ISNA)";

                if (val == 3)
                    return "Muslim World League (MWL)";

                if (val == 4)
                    return "Umm al-Qura, Makkah";

                if (val == 5)
                    return "Egyptian General Authority of Survey";

                if (val == 6)
                    return "Custom Setting";

                if (val == 7)
                    return "Institute of Geophysics, University of Tehran";
            }
            else if (chk == "JuristicMethod")
            {
                if (val == 0)
                    return "Standard (Imams Shafi, Hanbali and Maliki)";

                if (val == 1)
                    return "Hanafi";
            }

            return "-";
        }
        public void menuItemOpen_Click(object sender, EventArgs args)
        {
            try
            {
                state = "normal";
                WindowExtension.FlashWindow(this, 2);
                Show();
                WindowState = WindowState.Normal;
                
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Ends the WPF application. This is the only route here that actually exits, since the
        /// close button only hides the window.
        /// </summary>
        public void menuItemExit_Click(object sender, EventArgs args)
        {
            System.Windows.Application.Current.Shutdown();
            App.Current.Shutdown();
        }

        private void txtBtnChangeLocation_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            menuItemLocation_Click(null, null);
        }

        private void checkBoxRandomScenes_Click(object sender, RoutedEventArgs e)
        {
            List<MyConfigClass> UserConfigList;

            UserConfigList = new ReadWriteXML().GetAll();

            bool cleared = new ReadWriteXML().ClearXML();
            bool inserted = new ReadWriteXML().Insert(UserConfigList[0]);
            
        }

        /// <summary>
        /// Brings the date converter forward and starts a window drag. DragMove throws unless the
        /// left button is down, and those throws are swallowed.
        /// </summary>
        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Topmost = true;

            if (hg != null)
            {
                hg.BringToFront();
            }
            
            try
            {
                if (hg.IsDisposed)
                {
                    this.DragMove();
                    if (hg.IsDisposed)
                    {
                        chck++;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                if (chck == 0)
                {
                    try
                    {
                        
                        this.DragMove();
                        
                        
                    }
                    catch (Exception eex)
                    {
                    }
                }
                

            }
            
        }
        int chck = 0;
        /// <summary>
        /// Hides to the tray instead of closing. The date-converter form is disposed, so the next
        /// visit recreates it.
        /// </summary>
        private void imgClose_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Hide();
            if (hg != null)
                hg.Dispose();
        }

        private void imgMinimize_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Switches to the Qibla page and shows the stored bearing.
        /// </summary>
        private void qibla_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (hg != null)
            {
                hg.Dispose();
            }
            
            wrapper.Visibility = System.Windows.Visibility.Collapsed;
            aboutUS.Visibility = System.Windows.Visibility.Collapsed;
            qiblaGrid.Visibility = System.Windows.Visibility.Visible;
            settingsGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.Background = new ImageBrush(new BitmapImage(new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\QiblaBg.png")));
            button4_Click(null, null);
        }

        private void imageStop_MouseDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.mediaElement1.Stop();
            this.IsPlaying = false;
        }

        private void prayerTiming_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (hg != null)
                hg.Dispose();
            wrapper.Visibility = System.Windows.Visibility.Visible;
            aboutUS.Visibility = System.Windows.Visibility.Collapsed;
            qiblaGrid.Visibility = System.Windows.Visibility.Collapsed;
            settingsGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.Background = new ImageBrush(new BitmapImage(new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\prayerTimeBG.png")));
        }

        private void settings_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (hg != null)
                hg.Dispose();

            aboutUS.Visibility = System.Windows.Visibility.Collapsed;
            qiblaGrid.Visibility = System.Windows.Visibility.Collapsed;
            wrapper.Visibility = System.Windows.Visibility.Collapsed;
            settingsGrid.Visibility = System.Windows.Visibility.Visible;
            this.Background = new ImageBrush(new BitmapImage(new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\SettingsBg.png")));
        }

        /// <summary>
        /// hg.Show throws while hg is null or disposed. The catch then creates a new form at this
        /// window's position.
        /// </summary>
        private void dateConverter_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                hg.Show();
            }
            catch (Exception ex)
            {
                hg = new HijritoGeogrian();
                hg.top = (int)this.Top;
                hg.left = (int)this.Left;
                hg.Show();
            }
            wrapper.Visibility = System.Windows.Visibility.Collapsed;
            aboutUS.Visibility = System.Windows.Visibility.Collapsed;
            settingsGrid.Visibility = System.Windows.Visibility.Collapsed;
            qiblaGrid.Visibility = System.Windows.Visibility.Collapsed;
            this.Background = new ImageBrush(new BitmapImage(new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\QiblaBg.png")));
        }

        private void TextBlock1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (hg != null)
                hg.Dispose();

            settingsGrid.Visibility = System.Windows.Visibility.Collapsed;
            wrapper.Visibility = System.Windows.Visibility.Collapsed;
            this.Background = new ImageBrush(new BitmapImage(new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\SettingsBg.png")));
            aboutUS.Visibility = System.Windows.Visibility.Visible;
            qiblaGrid.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void TextBlock2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (hg != null)
                hg.Dispose();
            wrapper.Visibility = System.Windows.Visibility.Collapsed;
            this.Background = new ImageBrush(new BitmapImage(new Uri(Connection.GetRootDirectory() + "\\MyConfigurations\\Images\\SettingsBg.png")));
            aboutUS.Visibility = System.Windows.Visibility.Visible;
            settingsGrid.Visibility = System.Windows.Visibility.Collapsed;
            qiblaGrid.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void txtBtnSelectAzan_MouseDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            foreach (Window item in System.Windows.Application.Current.Windows)
            {
                if (item is selectAzaan)
                {
                    isSelectAzaanOpen = true;
                    item.Activate();
                }

            }
            if (isSelectAzaanOpen == false)
            {
                selectAzaan az = new selectAzaan();
                az.OnSave += new selectAzaan.SaveDelegate(ab_OnSave);
                az.ShowDialog();
                az.Focus();
            }
        }

        /// <summary>
        /// Loads the newly chosen accent's file without playing it, so the next Play uses it.
        /// Makkah is the fallback.
        /// </summary>
        private void ab_OnSave(object sender, EventArgs e)
        {
            string fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Makkah.wma";
            MyConfig = new ReadWriteXML().GetAll();
            if (MyConfig[0].AzzanAccent == "Makkah")
            {
                fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Makkah.wma";
            }

            if (MyConfig[0].AzzanAccent == "Madina")
            {
                fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Madina.wma";
            }

            if (MyConfig[0].AzzanAccent == "Iran")
            {
                fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Iran.wma";
            }

            if (MyConfig[0].AzzanAccent == "Egypt")
            {
                fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Egypt.wma";
            }

            if (MyConfig[0].AzzanAccent == "Philistine")
            {
                fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Alaqsa.wma";
            }

            if (MyConfig[0].AzzanAccent == "Pakistan")
            {
                fileName = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\Pakistan.wma";
            }
            mediaElement1.Source = new Uri(fileName, UriKind.RelativeOrAbsolute);
            mediaElement1.LoadedBehavior = MediaState.Manual;
        }

        private void image1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            mediaElement1.Volume = 0;
            sliderVolume.Value = 0;
        }

        private void image2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            mediaElement1.Volume = mediaElement1.Volume + 1;
            sliderVolume.Value = sliderVolume.Value + 1;
        }

        /// <summary>
        /// Saves the settings by clearing the file and inserting the single updated record. The
        /// message is shown only if the insert succeeded.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            bool Cleared;

            List<MyConfigClass> UserConfigList;

            UserConfigList = new ReadWriteXML().GetAll();

            if (UserConfigList.Count > 0)
            {
                UserConfigList[0].checkS = (bool)chkboxBismillah.IsChecked;
                UserConfigList[0].checkBisImg = (bool)chkBoxBismillahImg.IsChecked;
                UserConfigList[0].enableDua = (bool)chkBoxDua.IsChecked;
                UserConfigList[0].enableIqama = (bool)chkBoxIqama.IsChecked;
                // The combo text is "30 Min" or "60 Min", and the number before the space is
                // stored. For example, "60 Min" gives 60.
                UserConfigList[0].prayerTime = Convert.ToInt32 (comboBox1.Text.Split(new Char[] { ' ' })[0]);
                UserConfigList[0].enablePopUpAlert = (bool)chkBoxPopUpAlert.IsChecked;

                Cleared = new ReadWriteXML().ClearXML();
                Cleared = new ReadWriteXML().Insert(UserConfigList[0]);

                if (Cleared)
                    System.Windows.MessageBox.Show("Settings saved");
                
                 this.mediaElement1.MediaEnded -= duaHandler;
                 if (chkBoxDua.IsChecked == true)
                   {
                    this.mediaElement1.MediaEnded += duaHandler = (d, s) =>
                    {
                        string source = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\dua\\dua.wma";
                        this.mediaDua.Source = new Uri(source);
                        this.mediaDua.Play();
                        mediaElement1.Stop();
                        mediaElement1.Source = null;
                        this.IsPlaying = false;
                    };
                   }
                   else
                   {
                       this.mediaElement1.MediaEnded += duaHandler = (d, s) =>
                    {
                        string source = Connection.GetRootDirectory() + "\\MyConfigurations\\sound\\otherprayers\\No_Athan.wma";
                        this.mediaDua.Source = new Uri(source);
                        this.mediaDua.Play();
                        mediaElement1.Stop();
                        mediaElement1.Source = null;
                        this.IsPlaying = false;
                    };
                   }
                
            }

        }

        /// <summary>
        /// Geocodes the typed place, shows the Qibla bearing, and stores the place and bearing.
        /// Geocoding needs a network, and failures are swallowed.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                try
                {
                    myGauge3.ResetPointerOnStartUp = true;
                    if (txtboxLoc.Text != "")
                    {
                        GeocoderLocation geolocation = Locate2(txtboxLoc.Text);
                        Game game4 = new Game(CalculateBearing(geolocation));
                        myGauge3.DataContext = game4;
                        lblQiblaTxt.Content = "Angle: " + Math.Round(CalculateBearing(geolocation), 3);
                        List<MyConfigClass> UserConfigList;

                        UserConfigList = new ReadWriteXML().GetAll();

                        if (UserConfigList.Count > 0)
                        {
                            UserConfigList[0].qiblaLoc = txtboxLoc.Text ;
                            UserConfigList[0].qiblaDeg = CalculateBearing(geolocation);

                            bool cleared = new ReadWriteXML().ClearXML();
                            bool inserted = new ReadWriteXML().Insert(UserConfigList[0]);
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Please enter a valid location");
                    }
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                System.Windows.MessageBox.Show("No internet connection.");
            }
        }

        public double ConvertDegreesToRadians(double angle)
        {
            return (Math.PI * angle / 180.0);
        }
        public double ConvertRadiansToDegrees(double angle)
        {
            return (180.0 * angle / Math.PI);
        }

        /// <summary>
        /// Initial great-circle bearing from the given point to the Kaaba, in degrees clockwise
        /// from north, in the range 0 to 360.
        /// </summary>
        public Double CalculateBearing(GeocoderLocation gb)
        {
            double latitude1 = ConvertDegreesToRadians(gb.Latitude);
            double latitude2 = ConvertDegreesToRadians(21.422414684377323);
            // Point 1 is the given place and point 2 the Kaaba, so longDiff is target minus
            // origin, as the bearing formula needs.
            double longitude1 = ConvertDegreesToRadians(gb.Longitude);
            double longitude2 = ConvertDegreesToRadians(39.82598469411779);
            double longDiff = longitude2 - longitude1;
            double bearingY = Math.Sin(longDiff) * Math.Cos(latitude2);
            double bearingX = Math.Cos(latitude1) * Math.Sin(latitude2)
            - Math.Sin(latitude1) * Math.Cos(latitude2) * Math.Cos(longDiff);
            double bearing = Math.Atan2(bearingY, bearingX);
            double degrees = ConvertRadiansToDegrees(bearing);
            // Atan2 returns -180..180. Adding 360 and taking the modulus maps it to 0..360. For
            // example, -90 becomes 270.
            return (degrees + 360.0) % 360;
        }

        /// <summary>
        /// Pressing Enter in the location box does the same as the Find button.
        /// </summary>
        private void txtboxLoc_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                try
                {
                    myGauge3.ResetPointerOnStartUp = true;
                    if (txtboxLoc.Text != "")
                    {
                        GeocoderLocation geolocation = Locate2(txtboxLoc.Text);

                        Game game4 = new Game(CalculateBearing(geolocation));
                        myGauge3.DataContext = game4;
                        lblQiblaTxt.Content = "Angle: " + Math.Round(CalculateBearing(geolocation), 3);
                        List<MyConfigClass> UserConfigList;

                        UserConfigList = new ReadWriteXML().GetAll();

                        if (UserConfigList.Count > 0)
                        {
                            UserConfigList[0].qiblaLoc = txtboxLoc.Text;
                            UserConfigList[0].qiblaDeg = CalculateBearing(geolocation);

                            bool cleared = new ReadWriteXML().ClearXML();
                            bool inserted = new ReadWriteXML().Insert(UserConfigList[0]);
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Please enter a valid location");
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Shows the bearing saved by the last search, without a network call. It reads
        /// UserConfigList[0] without a count check.
        /// </summary>
        private void button4_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                myGauge3.ResetPointerOnStartUp = true;
                if (txtboxLoc.Text != "")
                {
                    List<MyConfigClass> UserConfigList;
                    UserConfigList = new ReadWriteXML().GetAll();
                    Game game4 = new Game(UserConfigList[0].qiblaDeg);
                    myGauge3.DataContext = game4;
                    lblQiblaTxt.Content = "Angle: " + Math.Round(UserConfigList[0].qiblaDeg, 3);
                }
            }
            catch (Exception ex)
            {
            }
            
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void image6_MouseDown(object sender, MouseButtonEventArgs e)
        {
            AddressLookUp address = new AddressLookUp();
            address.PostalCode = txtboxLoc.Text;
            address.OnEnter += new AddressLookUp.SaveDelegate(ad_OnEnter);
            address.Show();
        }

        /// <summary>
        /// Callback from the address lookup. The chosen address is put in the box and searched at
        /// once.
        /// </summary>
        private void ad_OnEnter(object sender, EventArgs e, string s)
        {
            txtboxLoc.Text = s;
            button3_Click(null , null);
        }

        private void image3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ProcessStartInfo sInfo = new ProcessStartInfo("https://www.facebook.com/vendorpage"); Process.Start(sInfo);
        }

        private void image4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ProcessStartInfo sInfo = new ProcessStartInfo("www.twitter.com/vendorpage"); Process.Start(sInfo);
        }

        private void image5_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ProcessStartInfo sInfo = new ProcessStartInfo("http://www.linkedin.com/in/vendorpage"); Process.Start(sInfo);
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            ProcessStartInfo sInfo = new ProcessStartInfo("http://www.vendor.example"); Process.Start(sInfo);
        }

        private void Hyperlink_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                ProcessStartInfo sInfo = new ProcessStartInfo("mailto:info@vendor.example"); Process.Start(sInfo);
            }
            catch (Exception ex)
            {
            }
        }

        private void txtChangeMethods_MouseDown1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                hp.Show();

            }
            catch (Exception ex)
            {
                hp = new Help();
                hp.label1.Visibility = System.Windows.Visibility.Visible;
                hp.textBlock2.Visibility = System.Windows.Visibility.Visible;
                hp.textBlock2.Text = "All language settings are\ncoming to our next version.";
                hp.Title = "Language";
                hp.ShowDialog();
                hp.Focus();
            }
        }

        private void txtChangeJuristicMethod_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                jm.Show();

            }
            catch (Exception ex)
            {
                jm = new ChangeMethods();
                jm.OnSave += new ChangeMethods.SaveDelegate(jm_OnSave);
                jm.ShowDialog();
                jm.Focus();
            }
            
        }

        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                hp.Show();

            }
            catch (Exception ex)
            {
                hp = new Help();
                hp.label2.Visibility = System.Windows.Visibility.Visible;
                hp.textBlock1.Visibility = System.Windows.Visibility.Visible;
                hp.Show();
            }
            
            
        }

        private void button10_Click(object sender, RoutedEventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                AddressLookUp address = new AddressLookUp();
                address.PostalCode = txtboxLoc.Text;
                address.OnEnter += new AddressLookUp.SaveDelegate(ad_OnEnter);
                address.Show();
            }
            else
            {
                System.Windows.MessageBox.Show("No internet connection");
            }
        }

        /// <summary>
        /// Resets the checkboxes and the 60-minute reminder, and stores juristic method 0 and
        /// calculation method 4 (Umm al-Qura, per GetMethodName).
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            chkboxBismillah.IsChecked = true;
            chkBoxBismillahImg.IsChecked = true;
            chkBoxDua.IsChecked = true;
            chkBoxIqama.IsChecked = true;
            chkBoxPopUpAlert.IsChecked = true;
            chkBox24hrs.IsChecked = false;
            comboBox1.Text = "60 Min";
            
            List<MyConfigClass> UserConfigList;

            UserConfigList = new ReadWriteXML().GetAll();

            if (UserConfigList.Count > 0)
            {
                UserConfigList[0].checkS = (bool)chkboxBismillah.IsChecked;
                UserConfigList[0].checkBisImg = (bool)chkBoxBismillahImg.IsChecked;
                UserConfigList[0].enableIqama = (bool)chkBoxIqama.IsChecked;
                UserConfigList[0].enableDua = (bool)chkBoxDua.IsChecked;
                UserConfigList[0].prayerTime = Convert.ToInt32(comboBox1.Text.Split(new Char[] { ' ' })[0]);
                UserConfigList[0].JuristicMethod = 0;
                UserConfigList[0].CalculationMethod = 4;
                bool Cleared = new ReadWriteXML().ClearXML();
                Cleared = new ReadWriteXML().Insert(UserConfigList[0]);
            }
            
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
            if (hg != null)
                hg.Dispose();
        }

        private void imgMinimize_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Removes the tray icon on close so it does not stay in the notification area after exit.
        /// </summary>
        private void Window_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ni.Visible = false;
            ni.Dispose();
        }

        private void Window_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

        }
    }
}
