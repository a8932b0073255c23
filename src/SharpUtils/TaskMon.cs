using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32.TaskScheduler;

namespace SharpUtils
{
    /*
     * A scheduled task and the program it starts
     */
    public class TaskEx
    {
        public Task t;
        /// <summary>
        /// The task's first ExecAction, or null when it starts no program.
        /// </summary>
        public ExecAction mainAction;

        public TaskEx(Task task)
        {
            t = task;
            mainAction = task.Definition.Actions.OfType<ExecAction>().FirstOrDefault();
        }
    }

    /*
     * Scheduled tasks through the Task Scheduler service.
     * There is no Task Scheduler outside Windows: a TaskService created there fails, and its
     * finalizer later ends the whole process, so none is created there.
     */
    public class TaskMon
    {
        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        /// <summary>
        /// Every task in every folder; empty where there is no Task Scheduler.
        /// </summary>
        public static List<TaskEx> GetTasks()
        {
            List<TaskEx> tasks = new List<TaskEx>();
            if (!IsWindows)
                return tasks;

            // A service that cannot be reached gives the tasks read so far.
            try
            {
                using (TaskService ts = new TaskService())
                {
                    foreach (Task task in ts.AllTasks)
                        tasks.Add(new TaskEx(task));
                }
            }
            catch (Exception)
            {
            }
            return tasks;
        }

        /// <summary>
        /// folderPath is the task's folder, e.g. "\Vendor\" for the task "\Vendor\Updater".
        /// </summary>
        public static void DeleteTask(string folderPath, string name)
        {
            if (!IsWindows)
                throw new PlatformNotSupportedException("There is no Task Scheduler on this system: the task " + folderPath + name + " cannot be deleted.");

            // The Task Scheduler takes a folder path without the trailing backslash, except for the
            // root folder "\".
            string folder = folderPath.Length > 1 ? folderPath.TrimEnd('\\') : folderPath;
            using (TaskService ts = new TaskService())
            {
                ts.GetFolder(folder).DeleteTask(name);
            }
        }
    }
}
