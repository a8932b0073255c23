using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SharpUtils
{
    /*
     * Parent process lookup through the Windows process information (ntdll)
     */
    public class ProcessParent
    {
        private static int ProcessBasicInformation = 0;

        [StructLayout(LayoutKind.Sequential)]
        private struct PROCESS_BASIC_INFORMATION
        {
            public IntPtr ExitStatus;
            public IntPtr PebBaseAddress;
            public IntPtr AffinityMask;
            public IntPtr BasePriority;
            public IntPtr UniqueProcessId;
            public IntPtr InheritedFromUniqueProcessId;
        }

        [DllImport("ntdll")]
        private static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass, ref PROCESS_BASIC_INFORMATION processInformation, int processInformationLength, out int returnLength);

        /// <summary>
        /// The parent process, or null when it cannot be read or has exited. Never throws: callers
        /// run it on worker threads outside any try.
        /// </summary>
        public static Process Get(Process process)
        {
            try
            {
                PROCESS_BASIC_INFORMATION pbi = new PROCESS_BASIC_INFORMATION();
                int returnLength;
                if (NtQueryInformationProcess(process.Handle, ProcessBasicInformation, ref pbi, Marshal.SizeOf(pbi), out returnLength) != 0)
                    return null;

                return Process.GetProcessById(pbi.InheritedFromUniqueProcessId.ToInt32());
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
