using System;

namespace IslamicPrayerTimes.ProjectClass
{
    /// <summary>
    /// Where the program's data lives.
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// The folder the program runs from, without a trailing separator, since every caller
        /// appends @"\MyConfigurations\...".
        /// </summary>
        public static string GetRootDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }
    }
}
