using System;

namespace IslamicPrayerTimes.ProjectClass
{
    /// <summary>
    /// Facts about the Windows version the program runs on.
    /// </summary>
    public class WinOperatingSystem
    {
        /// <summary>
        /// True on Windows XP, NT 5.1, and on NT 5.2 (XP x64 and Server 2003).
        /// </summary>
        public bool IsWindowsXP()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major == 5
                && (os.Version.Minor == 1 || os.Version.Minor == 2);
        }
    }
}
