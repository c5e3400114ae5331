/*
 * Installs and removes Windows services by calling the service control manager directly through
 * advapi32 P/Invoke. Each method opens the manager on the local machine with the default database
 * (null names), creates or opens the service and closes every handle it obtained. The finally
 * block closes the manager handle on every path once it was opened. Failures return false without
 * a reason; because SetLastError is true, Marshal.GetLastWin32Error holds the error code right
 * after a failed call.
 */
using System;
using System.Runtime.InteropServices;

namespace SvcInstaller
{
    /// <summary>
    /// Installs and removes a Windows service through the service control manager (advapi32).
    /// </summary>
    public static class ServiceInstaller
    {
        private const uint SC_MANAGER_CREATE_SERVICE = 0x0002;
        private const uint SC_MANAGER_CONNECT = 0x0001;
        private const uint SERVICE_ALL_ACCESS = 0xF01FF;
        private const uint DELETE = 0x10000;
        private const uint SERVICE_WIN32_OWN_PROCESS = 0x00000010;
        private const uint SERVICE_AUTO_START = 0x00000002;
        private const uint SERVICE_ERROR_NORMAL = 0x00000001;
        private const uint SERVICE_CONFIG_DESCRIPTION = 1;

        /// <summary>
        /// Sequential Unicode layout matching the single-string description structure that
        /// ChangeServiceConfig2 reads at the description level.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SERVICE_DESCRIPTION
        {
            public string lpDescription;
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr OpenSCManager(string lpMachineName, string lpDatabaseName, uint dwDesiredAccess);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateService(IntPtr hSCManager, string lpServiceName, string lpDisplayName,
            uint dwDesiredAccess, uint dwServiceType, uint dwStartType, uint dwErrorControl, string lpBinaryPathName,
            string lpLoadOrderGroup, IntPtr lpdwTagId, string lpDependencies, string lpServiceStartName, string lpPassword);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool ChangeServiceConfig2(IntPtr hService, uint dwInfoLevel, ref SERVICE_DESCRIPTION lpInfo);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool DeleteService(IntPtr hService);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool CloseServiceHandle(IntPtr hSCObject);

        /// <summary>
        /// Registers an own-process service that starts automatically, with its description.
        /// </summary>
        public static bool InstallService(string svcPath, string svcName, string svcDispName, string svcDescription)
        {
            // Create-service access on the manager is the right that CreateService needs.
            IntPtr manager = OpenSCManager(null, null, SC_MANAGER_CREATE_SERVICE);
            if (manager == IntPtr.Zero)
            {
                return false;
            }
            try
            {
                // Null load-order group, tag, dependencies, account and password make the service
                // run as LocalSystem with no dependencies. svcPath is used as the command line
                // exactly as given.
                IntPtr service = CreateService(manager, svcName, svcDispName, SERVICE_ALL_ACCESS, SERVICE_WIN32_OWN_PROCESS,
                    SERVICE_AUTO_START, SERVICE_ERROR_NORMAL, svcPath, null, IntPtr.Zero, null, null, null);
                if (service == IntPtr.Zero)
                {
                    return false;
                }
                var description = new SERVICE_DESCRIPTION { lpDescription = svcDescription };
                // The return value is ignored, so installation counts as successful even when the
                // description could not be set.
                ChangeServiceConfig2(service, SERVICE_CONFIG_DESCRIPTION, ref description);
                CloseServiceHandle(service);
                return true;
            }
            finally
            {
                CloseServiceHandle(manager);
            }
        }

        public static bool UnInstallService(string svcName)
        {
            // Connect access is enough to open an existing service; the DELETE right is requested
            // on the service handle itself.
            IntPtr manager = OpenSCManager(null, null, SC_MANAGER_CONNECT);
            if (manager == IntPtr.Zero)
            {
                return false;
            }
            try
            {
                IntPtr service = OpenService(manager, svcName, DELETE);
                if (service == IntPtr.Zero)
                {
                    return false;
                }
                // DeleteService only marks the service for deletion. Windows removes it once it
                // has stopped and all handles to it are closed.
                bool deleted = DeleteService(service);
                CloseServiceHandle(service);
                return deleted;
            }
            finally
            {
                CloseServiceHandle(manager);
            }
        }
    }
}
