/*
 * Maps service start modes between names, registry values and display colours, and extends the
 * framework's ServiceController with an image path, a registry-backed start mode and dependency
 * lists of this extended type. Values are read from and written to the service's key under
 * SYSTEM\CurrentControlSet\Services in HKEY_LOCAL_MACHINE, locally or on the remote machine the
 * controller names. Image path and dependency lists are computed on first access and cached for
 * the object's life, while the start mode is read anew on every access.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

using System.Drawing;
using System.ServiceProcess;

namespace SharpUtils
{
    public class ServiceManager
    {
        /*
         * Service start enums
         * 
         * Start Boot = Loaded by the bootloader : wont show up as a regular service
         * Start System = Loaded by the kernel : wont show up as a regular service
         */
        public enum StartEnum
        {
            /// <summary>
            /// Numbered 0 to 4 like a service's registry Start value, which GetServiceStartMode
            /// casts straight to this enum; START_UNKNOWN, 5, marks a value that could not be read.
            /// </summary>
            START_BOOT = 0,
            START_SYSTEM,
            START_AUTO,
            START_DEMAND,
            START_DISABLED,
            START_UNKNOWN
        };
        /// <summary>
        /// Matches the member names ignoring case, e.g. start_auto gives START_AUTO, while Auto or
        /// any other text gives START_UNKNOWN.
        /// </summary>
        public static StartEnum GetStartEnumFromString(String start)
        {
            if (start.Equals(StartEnum.START_BOOT.ToString(), StringComparison.OrdinalIgnoreCase))
                return StartEnum.START_BOOT;
            if (start.Equals(StartEnum.START_SYSTEM.ToString(), StringComparison.OrdinalIgnoreCase))
                return StartEnum.START_SYSTEM;
            if (start.Equals(StartEnum.START_AUTO.ToString(), StringComparison.OrdinalIgnoreCase))
                return StartEnum.START_AUTO;
            if (start.Equals(StartEnum.START_DEMAND.ToString(), StringComparison.OrdinalIgnoreCase))
                return StartEnum.START_DEMAND;
            if (start.Equals(StartEnum.START_DISABLED.ToString(), StringComparison.OrdinalIgnoreCase))
                return StartEnum.START_DISABLED;

            return StartEnum.START_UNKNOWN;
        }
        public static System.Drawing.Color GetColorFromStart(ServiceManager.StartEnum start)
        {
            // White stays for START_UNKNOWN, the one mode without a case.
            Color color = Color.White;
            switch (start)
            {
                case ServiceManager.StartEnum.START_BOOT:
                case ServiceManager.StartEnum.START_SYSTEM:
                    color = Color.Firebrick;
                    break;
                case ServiceManager.StartEnum.START_AUTO:
                    color = Color.Orange;
                    break;
                case ServiceManager.StartEnum.START_DEMAND:
                    color = Color.Green;
                    break;
                case ServiceManager.StartEnum.START_DISABLED:
                    color = Color.Gray;
                    break;
            }
            return color;
        }
    }

    /*
     * Custom service controller that adds various fields :
     * 
     * * ImagePath           : Return the full path from the registry, with environment variables expanded
     * * ExpandedImagePath   : Return the expanded full path to the service (may contain %SystemRoot%, for example)
     * * StartMode           : Read/Write registry key of the service start mode
     * * DependentServices   : Get the dependents stuff as a custom controller, with StartMode and ImagePath
     * * ServicesDependedOn  : Get the parents services as a custom controlled, with StartMode and ImagePath
     * 
     */
    public class ServiceController : System.ServiceProcess.ServiceController
    {
        /// <summary>
        /// Filled lazily by the properties below; null means not computed yet.
        /// </summary>
        private string                      m_ImagePath;
        private string                      m_ExpandedPath;
        private SharpUtils.ServiceController[] m_DependentServices;
        private SharpUtils.ServiceController[] m_ServicesDependedOn;

        public ServiceController()
            : base()
        {
        }
        public ServiceController(string name)
            : base(name)
        {
        }
        public ServiceController(string name, string machineName)
            : base(name, machineName)
        {
        }

        public string ImagePath
        {
            get
            {
                // An empty result is not null, so a failed lookup is cached too and not retried.
                if (m_ImagePath == null)
                    m_ImagePath = GetImagePath();

                return m_ImagePath;
            }
        }
        public string ExpandedImagePath
        {
            get
            {
                if (m_ExpandedPath == null)
                    m_ExpandedPath = FileUtils.ExpandPath(ImagePath);

                return m_ExpandedPath;
            }
        }
        public ServiceManager.StartEnum StartMode
        {
            get
            {
                return GetServiceStartMode();
            }
            set
            {
                // Thrown when SetServiceValue reports failure, e.g. when the key can't be opened
                // for writing.
                if (!this.SetServiceStartMode(value))
                {
                    throw new Exception("Error : Unable to write the registry key : " + ServiceName);
                }
            }
        }
        public SharpUtils.ServiceController[] DependentServices
        {
            get
            {
                // Each base controller is wrapped as a new instance of this type with the same
                // service and machine name.
                if (m_DependentServices == null)
                    m_DependentServices = GetServices(base.DependentServices);

                return m_DependentServices;
            }
        }
        public SharpUtils.ServiceController[] ServicesDependedOn
        {
            get
            {
                if (m_ServicesDependedOn == null)
                    m_ServicesDependedOn = GetServices(base.ServicesDependedOn);

                return m_ServicesDependedOn;
            }
        }

        public static SharpUtils.ServiceController[] GetServices()
        {
            // The machine name . selects the local machine, which GetServiceValue also tests for.
            return GetServices(".");
        }
        public static SharpUtils.ServiceController[] GetServices(string machineName)
        {
            return GetServices(System.ServiceProcess.ServiceController.GetServices(machineName));
        }
        public static SharpUtils.ServiceController[] GetDevices()
        {
            return GetDevices(".");
        }
        public static SharpUtils.ServiceController[] GetDevices(string machineName)
        {
            return GetDevices(System.ServiceProcess.ServiceController.GetDevices(machineName));
        }

        /*
         * If imagepath registry key is missing, return empty string
         */
        private string GetImagePath()
        {
            try
            {
                // An absent ImagePath value makes GetServiceValue return null, so ToString throws
                // and an empty string comes back; a failed read returns its fallback message
                // instead. Variables expand with this process's environment, also for a remote
                // service.
                return ExpandEnvironmentVariables(GetServiceValue("ImagePath").ToString());
            }
            catch (Exception)
            {
                return "";
            }
        }

        /*
         * Get specific key value via the win32 registry of the service's machine
         */
        public ServiceManager.StartEnum GetServiceStartMode()
        {
            // If the read fails, GetServiceValue returns a string or null: the mode is unknown.
            object start = GetServiceValue("Start");
            return start is int ? (ServiceManager.StartEnum)start : ServiceManager.StartEnum.START_UNKNOWN;
        }
        public bool SetServiceStartMode(ServiceManager.StartEnum newValue)
        {
            return SetServiceValue("Start", (int)newValue);
        }
        private object GetServiceValue(string value)
        {
            // Opens the remote HKEY_LOCAL_MACHINE only for a named machine and closes it
            // afterwards, never the shared Registry.LocalMachine. A missing service key makes
            // OpenSubKey return null and the next call throw, which ends in the catch like any
            // other failure.
            String keyName = ("SYSTEM\\CurrentControlSet\\Services\\" + ServiceName);
            RegistryKey localMachine = Registry.LocalMachine;

            object retVal;
            try
            {
                if (MachineName != ".")
                    localMachine = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, MachineName);
                RegistryKey key = localMachine.OpenSubKey(keyName);
                // A missing value gives null, not an exception.
                retVal = key.GetValue(value);
                key.Close();
                if (localMachine != Registry.LocalMachine)
                    localMachine.Close();
            }
            catch (Exception)
            {
                retVal = "Run as admin!";
            }

            return retVal;
        }
        private bool SetServiceValue(string value, object newValue)
        {
            String keyName = ("SYSTEM\\CurrentControlSet\\Services\\" + ServiceName);
            RegistryKey localMachine = Registry.LocalMachine;

            try
            {
                if (MachineName != ".")
                    localMachine = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, MachineName);
                // Opened writable, which needs write rights to the service key; any failure, a
                // missing key included, returns false.
                RegistryKey key = localMachine.OpenSubKey(keyName, true);
                key.SetValue(value, newValue);
                key.Close();
                if (localMachine != Registry.LocalMachine)
                    localMachine.Close();
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        private string ExpandEnvironmentVariables(string path)
        {
            try
            {
                // Expands %name% references, e.g. %SystemRoot%\system32 into the Windows directory
                // path; a null path throws and is returned as is.
                return Environment.ExpandEnvironmentVariables(path);
            }
            catch (Exception)
            {
                return path;
            }
        }

        /*
         * Convert normal service to custom service
         */
        private static SharpUtils.ServiceController[] GetServices(System.ServiceProcess.ServiceController[] systemServices)
        {
            // Keeps the order and count of the framework's array; each entry is a new controller
            // opened by service name and machine name.
            List<SharpUtils.ServiceController> services = new List<SharpUtils.ServiceController>(systemServices.Length);

            foreach (System.ServiceProcess.ServiceController systemService in systemServices)
            {
                services.Add(new SharpUtils.ServiceController(systemService.ServiceName, systemService.MachineName));
            }

            return services.ToArray();
        }
        private static SharpUtils.ServiceController[] GetDevices(System.ServiceProcess.ServiceController[] systemDevices)
        {
            // Same wrapping as GetServices, applied to the device driver services.
            List<SharpUtils.ServiceController> devices = new List<SharpUtils.ServiceController>(systemDevices.Length);

            foreach (System.ServiceProcess.ServiceController systemDevice in systemDevices)
            {
                devices.Add(new SharpUtils.ServiceController(systemDevice.ServiceName, systemDevice.MachineName));
            }

            return devices.ToArray();
        }
    }
}
