using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SharpUtils
{
    public class ProcUtils
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool IsWow64Process(IntPtr hProcess, [MarshalAs(UnmanagedType.Bool)] out bool wow64Process);

        /// <summary>
        /// Process.GetProcesses() less the processes that exited before their name could be read.
        /// Reading it now also keeps the name for later: Mono reads it lazily, and throws once the
        /// process is gone.
        /// </summary>
        public static Process[] GetProcesses()
        {
            List<Process> procs = new List<Process>();
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    string name = p.ProcessName;
                    procs.Add(p);
                }
                catch (InvalidOperationException)
                {
                }
            }
            return procs.ToArray();
        }

        /// <summary>
        /// On a 64-bit Windows a process is 64-bit unless it runs under WOW64. When the process
        /// cannot be opened, the OS bitness is given. Never throws.
        /// </summary>
        public static bool Is64BitsProcess(int pid)
        {
            if (!Environment.Is64BitOperatingSystem)
                return false;

            try
            {
                bool wow64;
                using (Process p = Process.GetProcessById(pid))
                {
                    if (IsWow64Process(p.Handle, out wow64))
                        return !wow64;
                }
            }
            catch (Exception)
            {
            }
            return true;
        }
    }
}
