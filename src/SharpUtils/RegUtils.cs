/*
 * Returns the names of five registry hives from Microsoft.Win32.Registry, the same names
 * RegistryKeyInfos.GetRootByName matches to resolve a path's root.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace SharpUtils
{
    internal class RegUtils
    {
        /* registry root */
        public static List<String> GetRoots()
        {
            return new List<String>()
            {
                Registry.ClassesRoot.Name,
                Registry.CurrentConfig.Name,
                Registry.CurrentUser.Name,
                Registry.LocalMachine.Name,
                Registry.Users.Name
            };
        }
    }
}
