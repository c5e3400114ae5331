using System;
using System.Runtime.InteropServices;

namespace SpeechClient
{
    #region Structures
    /// <summary>
    /// Interop structure.
    /// </summary>
    public struct NETRESOURCE
    {
        /// <summary>
        /// dwScope.
        /// </summary>
        public int dwScope;

        /// <summary>
        /// dwType.
        /// </summary>
        public int dwType;

        /// <summary>
        /// dw display type.
        /// </summary>
        public int dwDisplayType;

        /// <summary>
        /// dw usage.
        /// </summary>
        public int dwUsage;

        /// <summary>
        /// lp local name.
        /// </summary>
        public string lpLocalName;

        /// <summary>
        /// lp remote name.
        /// </summary>
        public string lpRemoteName;

        /// <summary>
        /// Comment.
        /// </summary>
        public string Comment;

        /// <summary>
        /// lp provider.
        /// </summary>
        public string lpProvider;
    }

    /// <summary>
    /// Interop structure with the NETRESOURCE layout, as a class so that it is passed by reference.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class NETRESOURCE2
    {
        public int dwScope;
        public int dwType;
        public int dwDisplayType;
        public int dwUsage;
        public string lpLocalName;
        public string lpRemoteName;
        public string Comment;
        public string lpProvider;
    }

    #endregion

    #region Native methods
    /// <summary>
    /// Interop native methods.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Wnet add connection 2.
        /// </summary>
        /// <param name="netResource">Net resource</param>
        /// <param name="password">Password</param>
        /// <param name="username">Username</param>
        /// <param name="flags">flags</param>
        /// <returns></returns>
        [DllImport("mpr.dll")]
        internal static extern int WNetAddConnection2(
            ref NETRESOURCE netResource, string password, string username, uint flags);

        /// <summary>
        /// Wnet cancel connection 2.
        /// </summary>
        /// <param name="lpName">lp name</param>
        /// <param name="dwFlags">dw flags</param>
        /// <param name="fForce">f force</param>
        /// <returns></returns>
        [DllImport("mpr.dll")]
        internal static extern int WNetCancelConnection2(
          string lpName, int dwFlags, bool fForce);

        /// <summary>
        /// Wnet open enum.
        /// </summary>
        /// <param name="dwScope">dw scope</param>
        /// <param name="dwType">dw type</param>
        /// <param name="dwUsage">dw usage</param>
        /// <param name="lpNetResource">lp net resource</param>
        /// <param name="lphEnum">lphEnum</param>
        /// <returns></returns>
        [DllImport("mpr.dll")]
        internal static extern int WNetOpenEnum(int dwScope, int dwType, int dwUsage, NETRESOURCE2 lpNetResource, out IntPtr lphEnum);

        /// <summary>
        /// Wnet close enum.
        /// </summary>
        /// <param name="hEnum">hEnum</param>
        /// <returns></returns>
        [DllImport("Mpr.dll")]
        internal static extern int WNetCloseEnum(IntPtr hEnum);

        /// <summary>
        /// Wnet enum resource.
        /// </summary>
        /// <param name="hEnum">hEnum</param>
        /// <param name="lpcCount">lpcCount</param>
        /// <param name="buffer">buffer</param>
        /// <param name="lpBufferSize">lpBufferSize</param>
        /// <returns></returns>
        [DllImport("mpr.dll")]
        internal static extern int WNetEnumResource(IntPtr hEnum, ref uint lpcCount, IntPtr buffer, ref uint lpBufferSize);

        /// <summary>
        /// Wnet use connection.
        /// </summary>
        /// <param name="hwndOwner">hwndOwner</param>
        /// <param name="lpNetResource">lpNetResource</param>
        /// <param name="lpPassword">lpPassword</param>
        /// <param name="lpUserID">lpUserID</param>
        /// <param name="dwFlags">dwFlags</param>
        /// <param name="lpAccessName">lpAccessName</param>
        /// <param name="lpBufferSize">lpBufferSize</param>
        /// <param name="lpResult">lpResult</param>
        /// <returns></returns>
        /// 
        [DllImport("Mpr.dll")]
        internal static extern int WNetUseConnection(
            IntPtr hwndOwner,
            ref NETRESOURCE lpNetResource,
            string lpPassword,
            string lpUserID,
            int dwFlags,
            string lpAccessName,
            string lpBufferSize,
            string lpResult
        );
    }
    #endregion

    #region Delegate
    /// <summary>
    /// Delegate trace message.
    /// </summary>
    /// <param name="Message">Message</param>
    /// <param name="Level">Level</param>
    /// <param name="debug">debug</param>
    public delegate void DelegateTraceMessage(string Message, bool debug = false, Models.LogLevel Level = Models.LogLevel.Information);

    #endregion

    #region Enums

    /// <summary>
    /// Enumeration.
    /// </summary>
    public enum ResourceDisplayType
    {
        /// <summary>
        /// Values are set explicitly because they are compared with the native dwDisplayType, an
        /// int in NETRESOURCE. Cast before comparing, and never renumber or reorder them. GENERIC
        /// is 0, so it is also default(ResourceDisplayType) and what an unset field reads as.
        /// </summary>
        RESOURCEDISPLAYTYPE_GENERIC = 0,
        RESOURCEDISPLAYTYPE_DOMAIN = 1,
        RESOURCEDISPLAYTYPE_SERVER = 2,
        /// <summary>
        /// SHARE marks a shared resource under a server, as distinct from the SERVER and DOMAIN
        /// entries above it.
        /// </summary>
        RESOURCEDISPLAYTYPE_SHARE = 3,
        RESOURCEDISPLAYTYPE_FILE = 4,
        RESOURCEDISPLAYTYPE_GROUP = 5,
        RESOURCEDISPLAYTYPE_NETWORK = 6,
        RESOURCEDISPLAYTYPE_ROOT = 7,
        /// <summary>
        /// Values run from 0 to 11 with no gaps. An int outside that range casts to an unnamed
        /// member rather than failing, so Enum.IsDefined is needed to tell known values apart.
        /// </summary>
        RESOURCEDISPLAYTYPE_SHAREADMIN = 8,
        RESOURCEDISPLAYTYPE_DIRECTORY = 9,
        RESOURCEDISPLAYTYPE_TREE = 10,
        RESOURCEDISPLAYTYPE_NDSCONTAINER = 11,
    }

    #endregion

}
