using System;

namespace ContactCenter.Helpers
{
    /// <summary>
    /// Supplies UTC time and local offset, shifted by the server difference once one has been
    /// received.
    /// </summary>
    public static class TimeTools
    {
        public static bool m_bReceivedServerUTC = false;
        /// <summary>
        /// Example: if the client clock is 5 seconds ahead of the server, this holds 5 and server
        /// time is client time minus 5 seconds.
        /// </summary>
        public static int m_nUTCShift_sec = 0; // how many seconds to subtract from the client time to get it aligned with Server time
        private static bool m_bHighResolutionDateTime;

        static TimeTools()
        {
            m_bHighResolutionDateTime = HighResolutionDateTime.IsAvailable;
        }

        /// <summary>
        /// The flag and shift are public fields set elsewhere; before the flag is set the local
        /// clock is used unchanged.
        /// </summary>
        public static DateTime GetCurrentTimeUTC()
        {
            if (m_bReceivedServerUTC) // we already did the synchronization
            {
                return GetCurrentTimeUTC_server();
            }
            
            return GetCurrentTimeUTC_system();
        }

        public static DateTime GetCurrentTimeUTC_system()
        {
            if (m_bHighResolutionDateTime)
            {
                return HighResolutionDateTime.UtcNow;
            }
            return DateTime.UtcNow;
        }

        public static DateTime GetCurrentTimeUTC_server()
        {
            if (m_bHighResolutionDateTime)
            {
                return HighResolutionDateTime.UtcNow.AddSeconds(-m_nUTCShift_sec);
            }
            return DateTime.UtcNow.AddSeconds(-m_nUTCShift_sec);
        }

        /// <summary>
        /// Returns local minus UTC in whole seconds, rounded to the nearest.
        /// </summary>
        public static int GetCurrentUTCOffsetLocal()
        {
            if (m_bReceivedServerUTC)
            {
                return GetCurrentUTCOffsetLocal_server();
            }
            return GetCurrentUTCOffsetLocal_system();
        }

        public static int GetCurrentUTCOffsetLocal_system()
        {
            if (m_bHighResolutionDateTime)
            {
                // DateTime.Now and the UTC reading are taken at different instants, so the result
                // is off by a fraction of a second, which rounding removes.
                return (int)Math.Round((DateTime.Now - HighResolutionDateTime.UtcNow).TotalSeconds);
            }
            return (int)Math.Round((DateTime.Now - DateTime.UtcNow).TotalSeconds);
        }

        public static int GetCurrentUTCOffsetLocal_server()
        {
            double dOffset;

            if (m_bHighResolutionDateTime)
            {
                dOffset = (DateTime.Now - HighResolutionDateTime.UtcNow).TotalSeconds;
            }
            else
            {
                dOffset = (DateTime.Now - DateTime.UtcNow).TotalSeconds;
            }
            // adjust this with the server shift
            return (int)Math.Round(dOffset) + m_nUTCShift_sec;
        }


    }
}
