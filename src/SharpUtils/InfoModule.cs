/*
 * Reads the list of loaded system modules through NtQuerySystemInformation and turns each raw
 * entry into a SystemModule holding name, base address and size. GetLoadedModules sizes a buffer,
 * fills it, then walks it with a 32-bit or 64-bit entry layout chosen by the bitness of the
 * current process. SystemModuleWatcher polls that list on its own thread, compares each snapshot
 * with the previous one by address and name, and reports modules that appeared or vanished through
 * two callbacks. NetworkConnexion is a plain record of one connection.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;

namespace SharpUtils
{
    public class SystemModule
    {
        /// <summary>
        /// Information class passed to NtQuerySystemInformation to ask for the module list; the
        /// status below is the one returned when the buffer is too small.
        /// </summary>
        private static int SystemModuleInformation = 11;
        private static int STATUS_INFO_LENGTH_MISMATCH = unchecked((int)0xC0000004);

        [DllImport("ntdll")]
        private static extern int NtQuerySystemInformation(int dwInfoType, byte[] lpStructure, int dwSize, out int returnLength);

        public string Name;
        public long Addr;
        public long Size;

        /// <summary>
        /// Entry layout for a 32-bit process: the name is 256 one-byte characters, and
        /// Marshal.SizeOf gives 284 bytes, which is the stride between entries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SYSTEM_MODULE
        {
            public int Reserved1;
            public int Reserved2;
            public int ImageBaseAddress;
            public int ImageSize;
            public int Flags;
            public short Id;
            public short Rank;
            public short w018;
            public short NameOffset;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256, ArraySubType = UnmanagedType.U1)]
            public char[] name;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SYSTEM_MODULE_INFORMATION
        {
            public int count;
            public SYSTEM_MODULE Module;
        }

        /// <summary>
        /// Entry layout for a 64-bit process, where the reserved and base address fields are 8
        /// bytes wide; Marshal.SizeOf gives 296 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SYSTEM_MODULE_X64
        {
            public long Reserved1;
            public long Reserved2;
            public long ImageBaseAddress;
            public int ImageSize;
            public int Flags;
            public short Id;
            public short Rank;
            public short w018;
            public short NameOffset;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256, ArraySubType = UnmanagedType.U1)]
            public char[] name;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SYSTEM_MODULE_INFORMATION_X64
        {
            public long count;
            public SYSTEM_MODULE_X64 Module;
        }

        public static List<SystemModule> GetLoadedModules()
        {
            List<SystemModule> Modules = new List<SystemModule>();

            int length = 0;
            // A call with no buffer only asks for the needed size; zero means nothing can be
            // listed.
            NtQuerySystemInformation(SystemModuleInformation, null, 0, out length);
            if (length == 0)
                return Modules; // return empty list

            byte[] raw = new byte[length];
            // The module list can grow between the two calls; the query is then made again with the
            // size it reports.
            while (NtQuerySystemInformation(SystemModuleInformation, raw, raw.Length, out length) == STATUS_INFO_LENGTH_MISMATCH)
                raw = new byte[length];
            if (length == 0)
                return Modules;

            // The buffer starts with a count sized like a pointer, 8 bytes here and 4 in the
            // 32-bit branch, and the entries follow it back to back. For example entry i = 2
            // starts at 8 + 2 * 296 = 600.
            if (ProcUtils.Is64BitsProcess(System.Diagnostics.Process.GetCurrentProcess().Id))
            {
                var count = BitConverter.ToInt64(raw, 0);
                int structPos = 0;

                for (int i = 0; i < count; i++)
                {
                    SYSTEM_MODULE_X64 mod = (SYSTEM_MODULE_X64)RawDeserialize(raw, 8 + structPos, typeof(SYSTEM_MODULE_X64));

                    SystemModule minfo = new SystemModule();
                    // The char array holds the whole 256-byte field, so Name also carries the
                    // padding after the path; ModuleExists compares names in that same form.
                    minfo.Name = new string(mod.name);
                    minfo.Addr = mod.ImageBaseAddress;
                    minfo.Size = mod.ImageSize;
                    Modules.Add(minfo);
                    structPos += Marshal.SizeOf(typeof(SYSTEM_MODULE_X64));
                }
            }
            else
            {
                var count = BitConverter.ToInt32(raw, 0);
                int structPos = 0;

                for (int i = 0; i < count; i++)
                {
                    SYSTEM_MODULE mod = (SYSTEM_MODULE)RawDeserialize(raw, 4 + structPos, typeof(SYSTEM_MODULE));

                    SystemModule minfo = new SystemModule();
                    minfo.Name = new string(mod.name);
                    minfo.Addr = mod.ImageBaseAddress;
                    minfo.Size = mod.ImageSize;
                    Modules.Add(minfo);

                    structPos += Marshal.SizeOf(typeof(SYSTEM_MODULE));
                }
            }

            return Modules;
        }

        /// <summary>
        /// Copies Marshal.SizeOf(anyType) bytes from position into an unmanaged buffer, marshals
        /// them into a boxed struct of that type and frees the buffer; it returns null when the
        /// whole array is shorter than one struct.
        /// </summary>
        private static object RawDeserialize(byte[] rawData, int position, Type anyType)
        {
            int rawsize = Marshal.SizeOf(anyType);

            if (rawsize > rawData.Length)
                return null;

            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            Marshal.Copy(rawData, position, buffer, rawsize);

            object retobj = Marshal.PtrToStructure(buffer, anyType);
            Marshal.FreeHGlobal(buffer);
            return retobj;
        }
    }

    /// <summary>
    /// Polls GetLoadedModules every refresh_msec milliseconds on its own thread. Both callbacks run
    /// on that thread and receive the context object given to the constructor. Neither is checked
    /// for null before it is called, so both must be supplied.
    /// </summary>
    public class SystemModuleWatcher : IDisposable
    {
        private int refresh_msec = 1000;
        System.Threading.Thread watchdog;
        private Action<SystemModule, object> newModuleCallback;
        private Action<SystemModule, object> oldModuleCallback;
        private List<SystemModule> modules;
        private object context_ptr;

        public SystemModuleWatcher(Action<SystemModule, object> callback_new, Action<SystemModule, object> callback_old, object context, int refresh_ms = 1000, bool start_now = true)
        {
            refresh_msec = refresh_ms;
            newModuleCallback = callback_new;
            oldModuleCallback = callback_old;
            // Starts empty, so the first poll reports every loaded module as new.
            modules = new List<SystemModule>();
            context_ptr = context;
            if (start_now)
                Start();
        }

        public void Dispose()
        {
            Stop();
        }

        public void Start()
        {
            // Each Start creates a further thread, so calling it twice without Stop leaves two
            // pollers sharing the modules field.
            watchdog = new System.Threading.Thread(WatchdogWorker);
            watchdog.Start(this);
        }

        public void Stop()
        {
            // Does nothing if the thread was never started or has already ended.
            if(watchdog != null && watchdog.IsAlive)
                watchdog.Abort();
        }

        private static void WatchdogWorker(object parameters)
        {
            SystemModuleWatcher watcher = (SystemModuleWatcher)parameters;

            while (true)
            {
                List<SystemModule> list = SystemModule.GetLoadedModules();

                foreach (SystemModule mod in GetNewModules(list, watcher.modules))
                {
                    watcher.newModuleCallback(mod, watcher.context_ptr);
                }

                foreach (SystemModule mod in GetOldModules(list, watcher.modules))
                {
                    watcher.oldModuleCallback(mod, watcher.context_ptr);
                }

                // The new snapshot replaces the old one only after both callbacks have run, so the
                // next poll compares against it.
                watcher.modules = list;
                System.Threading.Thread.Sleep(watcher.refresh_msec);
            }
        }

        private static List<SystemModule> GetNewModules(List<SystemModule> newlist, List<SystemModule> oldlist)
        {
            List<SystemModule> updatedlist = new List<SystemModule>();

            // let's find new entries
            foreach (SystemModule module in newlist)
            {
                if (!ModuleExists(oldlist, module.Addr, module.Name))
                {
                    updatedlist.Add(module);
                }
            }

            return updatedlist;
        }

        public static List<SystemModule> GetOldModules(List<SystemModule> newlist, List<SystemModule> oldlist)
        {
            List<SystemModule> updatedlist = new List<SystemModule>();
            // A null previous list means nothing can have vanished.
            if (oldlist == null)
                return updatedlist;
            // lets find old entries
            foreach (SystemModule module in oldlist)
            {
                if (!ModuleExists(newlist, module.Addr, module.Name))
                {
                    updatedlist.Add(module);
                }
            }

            return updatedlist;
        }

        /// <summary>
        /// A module matches only when both address and name are equal, with the name compared
        /// ordinally and case-sensitively, so a module reloaded at a new address is reported once
        /// as vanished and once as new. A null or empty list matches nothing.
        /// </summary>
        private static bool ModuleExists(List<SystemModule> modules, long Addr, string Name)
        {
            if (modules == null || modules.Count == 0)
                return false;

            foreach (SystemModule module in modules)
            {
                if (module.Addr == Addr && module.Name.Equals(Name))
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Plain data holder for one connection: its type and state, both endpoints and the owning
    /// process.
    /// </summary>
    public class NetworkConnexion
    {
        public string Type;
        public string State;
        public string LocalAddr;
        public string RemoteAddr;
        public int LocalPort;
        public int RemotePort;
        public int pid;
        public string ProcessPath;
    }

}
