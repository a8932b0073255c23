/*
 * Polls the process list on a background thread and reports each process that appeared or vanished
 * since the previous poll to caller-supplied callbacks, passing the context object along.
 * WatchdogWorker takes a snapshot and diffs it both ways against the stored one with GetNewProcs
 * and GetOldProcs. It then disposes the old snapshot, stores the new one and sleeps. A process is
 * matched across snapshots by PID and name together. The first pass is bracketed by the two
 * optional first-loop callbacks, because with no earlier snapshot every running process is
 * reported as new on that pass.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;

namespace SharpUtils
{
    /*
	 * Simple watchdog that runs fine, but may miss some processes if they start/stop while in-between 2 checks
	 */
    public class ProcessWatcher : IDisposable
    {
        /// <summary>
        /// Snapshot from the last completed poll; null until the first pass ends.
        /// </summary>
        public Process[] processes = null;
        private int refresh_msec = 1000;

        private Thread watchdog;
        private Action<Process, Object> newProcCallback = null;
        private Action<Process, Object> oldProcCallback = null;
        private Action<Object> before_first = null;
        private Action<Object> after_first = null;
        private Object context_ptr = null;

        /// <summary>
        /// The callbacks run on the watchdog thread, not the caller's; with start_now left true,
        /// polling can begin before the constructor returns.
        /// </summary>
        public ProcessWatcher(Action<Process, Object> callback_new, Action<Process, Object> callback_old, Action<Object> callback_firstloop_init, Action<Object> callback_firstloop_end, Object context, int refresh_ms = 1000, bool start_now = true)
        {
            this.refresh_msec = refresh_ms;
            this.newProcCallback = callback_new;
            this.oldProcCallback = callback_old;
            this.before_first = callback_firstloop_init;
            this.after_first = callback_firstloop_end;
            this.processes = null;
            this.context_ptr = context;

            if (start_now)
                Start();
        }
        public void Dispose()
        {
            this.Stop();
        }
        public void Start()
        {
            this.watchdog = new Thread(WatchdogWorker);
            this.watchdog.Start(this);
        }
        public void Stop()
        {
            if (this.watchdog != null && this.watchdog.IsAlive)
                this.watchdog.Abort();
        }

        /*
         * First call callbacks are executed once the processes list is filled
         */
        private static void WatchdogWorker(Object parameters)
        {
            ProcessWatcher watcher = (ProcessWatcher)parameters;
            bool first = true;
            while (true)
            {
                Process[] newlist = ProcUtils.GetProcesses();

                if (first && watcher.before_first != null)
                    watcher.before_first(watcher.context_ptr);

                // On the first pass processes is null, so ProcExists finds nothing and every
                // running process goes to the new-process callback.
                List<Process> new_procs = GetNewProcs(newlist, watcher.processes);
                foreach (Process proc in new_procs)
                    watcher.newProcCallback(proc, watcher.context_ptr);

                // Old processes come from the previous snapshot, which is disposed right after
                // these callbacks, so a callback should read what it needs before returning; with
                // no previous snapshot this list is empty.
                List<Process> old_procs = GetOldProcs(newlist, watcher.processes);
                foreach (Process proc in old_procs)
                    watcher.oldProcCallback(proc, watcher.context_ptr);

                // Stored only after both diffs, so each pass compares against the previous poll,
                // whose Process objects are then released.
                if (watcher.processes != null)
                    foreach (Process proc in watcher.processes)
                        proc.Dispose();
                watcher.processes = newlist;

                if (first && watcher.after_first != null)
                    watcher.after_first(watcher.context_ptr);
                first = false;

                Thread.Sleep(watcher.refresh_msec);
            }
        }
        private static List<Process> GetNewProcs(Process[] newlist, Process[] oldlist)
        {
            List<Process> news = new List<Process>();
            foreach (Process proc in newlist)
            {
                bool found = ProcExists(oldlist, proc.Id, proc.ProcessName);
                if (!found)
                    news.Add(proc);
            }

            return news;
        }
        public static List<Process> GetOldProcs(Process[] newlist, Process[] oldlist)
        {
            List<Process> olds = new List<Process>();
            if (oldlist == null)
                return olds;

            foreach (Process proc in oldlist)
            {
                bool found = ProcExists(newlist, proc.Id, proc.ProcessName);
                if (!found)
                    olds.Add(proc);
            }

            return olds;
        }
        /// <summary>
        /// Both PID and name must match, so a PID reused by a process of another name shows up as
        /// one old and one new process; a null or empty list never matches.
        /// </summary>
        private static bool ProcExists(Process[] processes, int PID, string Name)
        {
            if (processes == null || processes.Length == 0)
                return false;

            foreach (Process proc in processes)
                if (proc.Id == PID && proc.ProcessName.Equals(Name))
                    return true;
            return false;
        }

    }
}
