using System;
using System.Runtime.InteropServices;

namespace ContactCenter.Helpers
{
    /// <summary> 
    /// Utility class that provides access to high-resolution UTC time. Works in all versions of 
    /// Windows that support the 'GetSystemTimePreciseAsFileTime' function. 
    /// </summary> 
    public static class HighResolutionDateTime
    {
        /// <summary> 
        /// Gets a value indicating whether high resolution UTC DateTime information is available. 
        /// </summary> 
        public static bool IsAvailable { get; private set; }

        /// <summary> 
        /// Gets a DateTime object that is set to the current date and time on this computer, 
        /// expressed as the Coordinated Universal Time (UTC) 
        /// </summary> 
        public static DateTime UtcNow
        {
            get
            {
                // Callers must check IsAvailable first; TimeTools does this once in its static
                // constructor.
                if (!IsAvailable)
                    throw new InvalidOperationException("High resolution clock isn't available.");

                long filetime;
                GetSystemTimePreciseAsFileTime(out filetime);
                // The FILETIME counts 100-nanosecond ticks since 1601 in UTC.
                return DateTime.FromFileTimeUtc(filetime);
            }
        }

        /// <summary> 
        /// Static constructor.  
        /// </summary> 
        static HighResolutionDateTime()
        {
            // Probing the native call once is how availability is detected: a kernel32 without the
            // export raises EntryPointNotFoundException at the first call. Other exceptions are
            // not caught and would fail type initialization.
            try
            {
                long filetime;
                GetSystemTimePreciseAsFileTime(out filetime);
                IsAvailable = true;
            }
            catch (EntryPointNotFoundException)
            {
                // Not running Windows 8 or higher. 
                IsAvailable = false;
            }
        }

        #region Native Code 

        [DllImport("Kernel32.dll")]
        private static extern void GetSystemTimePreciseAsFileTime(out long filetime);

        #endregion
    }
}
