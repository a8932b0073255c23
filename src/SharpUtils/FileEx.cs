using System;
using System.IO;
using System.Text;

namespace SharpUtils
{
    /*
     * A file, and for a .lnk shortcut the file it points to
     */
    public class FileEx
    {
        public FileInfo f;
        /// <summary>
        /// Target of a .lnk shortcut; null for any other file, or for a shortcut that holds no
        /// local path (a network share, a shell item such as the Control Panel).
        /// </summary>
        public FileInfo target;

        public FileEx(string fullPath)
        {
            f = new FileInfo(fullPath);
            if (f.Extension.Equals(".lnk", StringComparison.OrdinalIgnoreCase))
            {
                string path = GetShortcutTarget(f.FullName);
                if (!string.IsNullOrEmpty(path))
                    target = new FileInfo(path);
            }
        }

        /*
         * Reads the Shell Link file itself, so no shell COM object is needed:
         * header (0x4C bytes, flags at 0x14), the target ID list skipped by its size, then
         * LinkInfo, whose LocalBasePath and CommonPathSuffix make the local target path.
         */
        private static string GetShortcutTarget(string lnkPath)
        {
            try
            {
                byte[] data = File.ReadAllBytes(lnkPath);
                if (data.Length < 0x4C || BitConverter.ToInt32(data, 0) != 0x4C)
                    return null;

                int flags = BitConverter.ToInt32(data, 0x14);
                int pos = 0x4C;
                if ((flags & 0x1) != 0)             // HasLinkTargetIDList
                    pos += 2 + BitConverter.ToUInt16(data, pos);
                if ((flags & 0x2) == 0)             // HasLinkInfo
                    return null;

                int linkInfoFlags = BitConverter.ToInt32(data, pos + 8);
                if ((linkInfoFlags & 0x1) == 0)     // VolumeIDAndLocalBasePath
                    return null;

                int localBasePath = BitConverter.ToInt32(data, pos + 16);
                int commonPathSuffix = BitConverter.ToInt32(data, pos + 24);
                return ReadString(data, pos + localBasePath) + ReadString(data, pos + commonPathSuffix);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string ReadString(byte[] data, int start)
        {
            int end = Array.IndexOf(data, (byte)0, start);
            return Encoding.Default.GetString(data, start, end - start);
        }
    }
}
