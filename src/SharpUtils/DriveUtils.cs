/*
 * Lists the machine's logical drives as DriveInfo objects, in the order the system reports them,
 * optionally leaving out drives that are not ready.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace SharpUtils
{
	internal class DriveUtils
	{

        /// <summary>
        /// Get logical drives information
        /// </summary>
        public static List<DriveInfo> GetDrives(bool ready_only)
        {
            List<DriveInfo> drives = new List<DriveInfo>();

            foreach (string d in System.Environment.GetLogicalDrives())
            {
                DriveInfo info = new DriveInfo(d);
                // A drive that is not ready, such as an empty removable one, is dropped only when
                // ready_only is set; otherwise every drive is kept.
                if (!info.IsReady && ready_only)
                    continue;

                drives.Add(info);
            }

            return drives;
        }
    }
}
