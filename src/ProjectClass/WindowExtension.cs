using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace IslamicPrayerTimes.ProjectClass
{
    /// <summary>
    /// Flashes a WPF window's taskbar button through user32.
    /// </summary>
    public static class WindowExtension
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        // FLASHW_TRAY: flash the taskbar button.
        private const uint FLASHW_TRAY = 2;

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        /// <summary>
        /// Flashes the window count times. Before the window has a handle, nothing flashes.
        /// </summary>
        public static bool FlashWindow(this Window window, uint count)
        {
            FLASHWINFO info = new FLASHWINFO();
            info.cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO));
            info.hwnd = new WindowInteropHelper(window).Handle;
            info.dwFlags = FLASHW_TRAY;
            info.uCount = count;
            info.dwTimeout = 0;
            return FlashWindowEx(ref info);
        }
    }
}
