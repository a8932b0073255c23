using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SharpUtils
{
    /*
     * A process with its parent, as ProcessTree places it
     */
    public class ProcessEx
    {
        public Process proc;
        public Process parent;

        /// <summary>
        /// One ProcessEx per running process. A parent that is unknown, has exited or is not in
        /// this same list is left null, so BuildTree can always place the process.
        /// </summary>
        public static List<ProcessEx> GetProcesses()
        {
            Process[] all = ProcUtils.GetProcesses();
            HashSet<int> pids = new HashSet<int>();
            foreach (Process p in all)
                pids.Add(p.Id);

            List<ProcessEx> procs = new List<ProcessEx>();
            foreach (Process p in all)
            {
                ProcessEx proc = new ProcessEx();
                proc.proc = p;
                proc.parent = ProcessParent.Get(p);
                if (proc.parent != null && !pids.Contains(proc.parent.Id))
                    proc.parent = null;
                procs.Add(proc);
            }
            return procs;
        }

        public DateTime GetStartTime()
        {
            return GetStartTime(proc);
        }

        public DateTime GetParentStartTime()
        {
            return GetStartTime(parent);
        }

        private static DateTime GetStartTime(Process p)
        {
            try
            {
                return p.StartTime;
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }
    }
}
