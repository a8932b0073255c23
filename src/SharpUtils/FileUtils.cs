/*
 * Groups small file helpers for a Windows Forms program: dialogs that let the user pick a folder
 * or files, icon lookup, conversion of NT-style and environment-variable paths to full paths,
 * WOW64 file system redirection control, and a recursive file listing filtered by extension. The
 * dialog, icon, path and listing helpers are static and share no state. Only the redirection pair
 * on an instance keeps state: DisableRedirection stores the previous redirection value in
 * OldRedir, and RevertRedirection hands that same value back, so they must be called in that order
 * on the same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Reflection;

namespace SharpUtils
{
    class FileUtils
    {
        /// <summary>
        /// Value saved by DisableRedirection and consumed by RevertRedirection; it only means
        /// something after a successful disable.
        /// </summary>
        IntPtr OldRedir;


        /// <summary>
        /// Both imports are kernel32 WOW64 calls: the disable call writes an opaque value that the
        /// revert call needs back, and both act on the calling thread only.
        /// </summary>
        [DllImport("Kernel32.Dll", SetLastError = false)]
        public static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);
        [DllImport("Kernel32.Dll", SetLastError = false)]
        public static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        public static string PickFolder()
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (DialogResult.OK == dlg.ShowDialog())
            {
                return dlg.SelectedPath;
            }

            return "";
        }

        public static string PickFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (DialogResult.OK == dlg.ShowDialog())
            {
                return dlg.FileName;
            }
            return "";
        }

        public static string[] PickFiles()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = true;
            if (DialogResult.OK == dlg.ShowDialog())
            {
                return dlg.FileNames;
            }
            // Unlike PickFolder and PickFile, which return an empty string on cancel, this returns
            // null, so callers must check each one differently.
            return null;
        }

        public static Icon GetDefaultIcon()
        {
            // Where there is no csrss.exe (outside Windows), the system's application icon stands in.
            try
            {
                return Icon.ExtractAssociatedIcon(Environment.SystemDirectory + "\\csrss.exe");
            }
            catch (FileNotFoundException)
            {
                return SystemIcons.Application;
            }
        }

        public static Icon ExtractIcon(string path)
        {
            // Unlike GetDefaultIcon, no exception is caught here.
            return Icon.ExtractAssociatedIcon(path);
        }


        /// <summary>
        /// Turns a driver-style path into a full lowercase Win32 path. For example
        /// "\??\C:\Windows\x.sys" loses its "\??\" and becomes "c:\windows\x.sys", and
        /// "system32\drivers\a.sys" becomes "%SystemRoot%\system32\drivers\a.sys" before variables
        /// are expanded. Null or empty input is returned as is.
        /// </summary>
        public static string ExpandPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            // Every occurrence of "\??\" is removed, not only a leading one.
            string ntPath = path.Replace("\\??\\", "");

            if (ntPath.StartsWith("system32\\", StringComparison.OrdinalIgnoreCase))
            {
                // A relative system32 path lies in the Windows folder, not in the current
                // directory.
                ntPath = @"%SystemRoot%\"+ntPath;
            }
            else if (ntPath.StartsWith(@"\SystemRoot\", StringComparison.OrdinalIgnoreCase))
            {
                // So does the NT form "\SystemRoot\...", not a folder at the drive root.
                ntPath = "%SystemRoot%" + ntPath.Substring(@"\SystemRoot".Length);
            }

            string realPath;
            try
            {
                // Invalid path characters are deleted rather than rejected, so a path with stray
                // control characters still resolves.
                foreach (char c in Path.GetInvalidPathChars())
                {
                    ntPath = ntPath.Replace(c.ToString(), "");
                }

                realPath = Path.GetFullPath(Environment.ExpandEnvironmentVariables(ntPath)).ToLower();

            }
            catch (Exception ex)
            {
                // On any failure the partly cleaned path is returned unexpanded and in its
                // original case, so callers may get either form.
                realPath = ntPath;
            }
            return realPath;
        }

        public static string GetCurrentApplicationDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Turns redirection off for the calling thread and discards the previous value, so this
        /// class can't undo it; false means the call failed or could not be made.
        /// </summary>
        public static bool DisableRedirectionNoRevert()
        {
            try
            {
                IntPtr ptr = new IntPtr();
                return FileUtils.Wow64DisableWow64FsRedirection(ref ptr);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public bool DisableRedirection()
        {
            try
            {
                // Overwrites OldRedir, so a second disable before a revert loses the first saved
                // value.
                return FileUtils.Wow64DisableWow64FsRedirection(ref OldRedir);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public bool RevertRedirection()
        {
            try
            {
                // Passes back the value saved by the last DisableRedirection on this object; it
                // should run on the same thread as that call.
                return FileUtils.Wow64RevertWow64FsRedirection(OldRedir);
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Collects the files under folderpath whose extension, dot included, matches one of
        /// extensions ignoring case, e.g. ".exe" matches "A.EXE"; null extensions keeps every file.
        /// With recur set, subfolders are walked depth first, each folder's files before its
        /// subfolders.
        /// </summary>
        public static List<FileEx> EnumFiles(string folderpath, string[] extensions, bool recur)
        {
            List<FileEx> files = new List<FileEx>();
            EnumFiles(folderpath, extensions, recur, ref files);
            return files;
        }

        static void EnumFiles(string folderpath, string[] extensions, bool recur, ref List<FileEx> files)
        {
            // Any error in a folder, such as denied access, ends the walk of that folder only:
            // files already added stay, and the caller's loop goes on with the next sibling
            // folder.
            try
            {
                DirectoryInfo di = new DirectoryInfo(folderpath);

                foreach (FileInfo file in di.GetFiles())
                {
                    if(extensions == null || extensions.Contains<string>(file.Extension, StringComparer.OrdinalIgnoreCase))
                        files.Add(new FileEx(file.FullName));
                }

                if (recur)
                {
                    foreach (DirectoryInfo dir in di.GetDirectories())
                    {
                        EnumFiles(dir.FullName, extensions, recur, ref files);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

    }
}
