/*
 * Captures one registry key's values, subkey names and last write time from a full path, can build
 * a tree of child snapshots to a chosen depth, and compares two snapshots into a list of changed
 * keys. The path constructor splits the path and resolves the hive with GetRootByName. It then
 * reads values and names through OpenKey, which opens the key in the chosen 32-bit or 64-bit view
 * and wraps the handle as a RegistryKey by reflection. It reads the write time through
 * RegQueryInfoKey. BuildSubTree creates child objects through that same constructor, and Compare
 * walks two built trees.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace SharpUtils
{
    /*
	 * Represent a registry key infos
	 * Can build the tree, or a depth level after init
	 */
    public class RegistryKeyInfos
    {
        /*
		 * Registry BaseKey roots
		 */
        public static readonly IntPtr HKEY_CLASSES_ROOT = new IntPtr(unchecked((Int32)0x80000000));
        /// <summary>
        /// Like HKEY_CLASSES_ROOT above, each predefined hive handle has the high bit set; the
        /// unchecked Int32 cast makes it negative and new IntPtr(int) sign-extends it, so on a
        /// 64-bit process 0x80000001 becomes 0xFFFFFFFF80000001, the form the Win32 registry calls
        /// expect.
        /// </summary>
        public static readonly IntPtr HKEY_CURRENT_USER = new IntPtr(unchecked((Int32)0x80000001));
        public static readonly IntPtr HKEY_LOCAL_MACHINE = new IntPtr(unchecked((Int32)0x80000002));
        public static readonly IntPtr HKEY_USERS = new IntPtr(unchecked((Int32)0x80000003));
        public static readonly IntPtr HKEY_PERFORMANCE_DATA = new IntPtr(unchecked((Int32)0x80000004));
        public static readonly IntPtr HKEY_CURRENT_CONFIG = new IntPtr(unchecked((Int32)0x80000005));
        public static readonly IntPtr HKEY_DYN_DATA = new IntPtr(unchecked((Int32)0x80000006));

        /*
		 * Constant that tells what info to get
		 */
        private enum REG_INFOS
        {
            /// <summary>
            /// GetInfos decides what to return by this value; LAST_WRITE_TIME is its only member.
            /// </summary>
            LAST_WRITE_TIME,
        }

        /*
		 * Various Constants
		 */
        public const int KEY_READ               = 0x20019;          // ((STANDARD_RIGHTS_READ       | KEY_QUERY_VALUE |KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY) & (~SYNCHRONIZE)) 
        public const int KEY_WRITE              = 0x20006;          // ((STANDARD_RIGHTS_WRITE      | KEY_SET_VALUE | KEY_CREATE_SUB_KEY) & (~SYNCHRONIZE))
        public const int KEY_QUERY_VALUE        = 0x0001;
        public const int KEY_SET_VALUE          = 0x0002;
        public const int KEY_CREATE_SUB_KEY     = 0x0004;
        public const int KEY_ENUMERATE_SUB_KEYS = 0x0008;
        public const int KEY_NOTIFY             = 0x0010;
        public const int KEY_CREATE_LINK        = 0x0020;
        /// <summary>
        /// OR'ed into an access mask to pick the 64-bit or 32-bit registry view; the constructors
        /// store one of the two in View.
        /// </summary>
        public const int KEY_WOW64_64KEY        = 0x0100;
        public const int KEY_WOW64_32KEY        = 0x0200;
        public const int STANDARD_RIGHTS_REQUIRED = 0xF0000;
        public const int READ_CONTROL           = 0x00020000;
        public const int SYNCHRONIZE            = 0x00100000;
        public const int STANDARD_RIGHTS_READ   = READ_CONTROL;
        public const int STANDARD_RIGHTS_WRITE  = READ_CONTROL;
        public const int STANDARD_RIGHTS_EXECUTE= READ_CONTROL;
        public const int STANDARD_RIGHTS_ALL    = 0x001F0000;
        /// <summary>
        /// Works out to 0x1F0000 | 0x3F = 0x1F003F, the same value as RegSAM.AllAccess; OpenKey
        /// asks for it when writing and for KEY_READ when only reading.
        /// </summary>
        public const int KEY_ALL_ACCESS         = (STANDARD_RIGHTS_ALL | KEY_QUERY_VALUE | KEY_SET_VALUE | KEY_CREATE_SUB_KEY | KEY_ENUMERATE_SUB_KEYS | KEY_NOTIFY | KEY_CREATE_LINK);

        public const int REG_NONE = 0;
        public const int REG_SZ = 1;
        public const int REG_EXPAND_SZ = 2;
        public const int REG_BINARY = 3;
        public const int REG_DWORD = 4;
        public const int REG_DWORD_BIG_ENDIAN = 5;
        public const int REG_LINK = 6;
        public const int REG_MULTI_SZ = 7;
        public const int REG_RESOURCE_LIST = 8;
        public const int REG_FULL_RESOURCE_DESCRIPTOR = 9;
        public const int REG_RESOURCE_REQUIREMENTS_LIST = 10;
        public const int REG_QWORD = 11;

        /*
		 * Main registry key infos
		 */
        public RegistryHive root;           // HKEY_CLASS_ROOT
        /// <summary>
        /// rootWin32 is the handle GetInfos opens from, while root is the hive OpenKey passes to
        /// OpenRemoteBaseKey; GetRootByName sets both together.
        /// </summary>
        public IntPtr rootWin32;            // HKEY_CLASS_ROOT
        public string rootStr;              // HKEY_CURRENT_USER
        public bool IsRoot;                 // Is it the root key ?
        /// <summary>
        /// Set by GetChilds: true only when the key could be opened for reading, otherwise values
        /// and subkeys stay empty.
        /// </summary>
        public bool Exists;                 // Readable ?
        /// <summary>
        /// OR'ed into every RegOpenKeyEx call for non-root keys and passed on to children in
        /// BuildSubTree.
        /// </summary>
        public RegSAM View;                 // Registry view (x64/x86)

        private RegistryKey Key; // original handler (root or subkey)

        public string Name;                 // Root :      HKEY_CURRENT_USER      // SubKey : Software
        public string SubPath;              // Root :                             // SubKey : Software\\Microsoft\04VB
        public string Path;                 // Root : HKEY_CURRENT_USER           // SubKey : HKEY_CURRENT_USER\\Software\\Microsoft\04VB
        public string ParentPath;           // Root : HKEY_CURRENT_USER           // SubKey : HKEY_CURRENT_USER\\Software
        /// <summary>
        /// DateTime.MinValue when the native query fails.
        /// </summary>
        public DateTime lastWrite;
        public TypeChanged modif;			// Representation only : updated key compared to a reference key
        public List<RegistryValueInfos> values;
        /// <summary>
        /// The path constructor fills only subkeys, the names; subtree stays null until
        /// BuildSubTree runs, and Compare walks subtree on both sides, so both trees must be built
        /// first.
        /// </summary>
        public List<string> subkeys;
        public List<RegistryKeyInfos> subtree;

        /*
		 * Import DLL Calls
		 */
        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        static extern int RegQueryInfoKey(
            IntPtr hKey,
            StringBuilder lpClass,
            [In, Out] uint[] lpcbClass,
            IntPtr lpReserved_MustBeZero,
            ref UInt32 lpcSubKeys,
            [Out] uint[] lpcbMaxSubKeyLen,
            [Out] uint[] lpcbMaxClassLen,
            ref UInt32 lpcValues,
            [Out] uint[] lpcbMaxValueNameLen,
            [Out] uint[] lpcbMaxValueLen,
            [Out] uint[] lpcbSecurityDescriptor,
            [Out] uint[] lpftLastWriteTime);

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern int RegCreateKeyEx(
            IntPtr hKey,
            String lpSubKey,
            Int32 Reserved,
            String lpClass,
            RegOption dwOptions,
            RegSAM samDesired,
            SECURITY_ATTRIBUTES lpSecurityAttributes,
            out Int32 phkResult,
            out RegResult lpdwDisposition
            );

        /// <summary>
        /// GetInfos releases its raw handle with this once the query is done.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int RegCloseKey(
			IntPtr hKey);

		/// <summary>
		/// Returns 0 on success with the opened handle in phkResult; GetInfos closes that handle,
		/// while OpenKey hands it to a RegistryKey.
		/// </summary>
		[DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
		private static extern int RegOpenKeyEx(
            IntPtr hKey,
			[In] string lpSubKey, 
            int ulOptions, 
            RegSAM samDesired,
			out IntPtr phkResult);

        /*
		 * Init from a subkey obj
		 */
        public RegistryKeyInfos(RegistryKeyInfos key, bool no_childs, bool x86_view=false)
        {
            // Copies the identity fields of key, including its Key reference; View is not taken
            // from key but set from x86_view.
            this.root = key.root;
            this.rootWin32 = key.rootWin32;
            this.rootStr = key.rootStr;
            this.IsRoot = key.IsRoot;
            this.Exists = key.Exists;
            this.Key = key.Key;
            this.Name = key.Name;
            this.SubPath = key.SubPath;
            this.Path = key.Path;
            this.ParentPath = key.ParentPath;
            this.lastWrite = key.lastWrite;
            this.modif = key.modif;
            this.View = (RegSAM)(x86_view ? RegistryKeyInfos.KEY_WOW64_32KEY : RegistryKeyInfos.KEY_WOW64_64KEY);

            // The lists are always new; with no_childs they stay empty, which CompareSubKey uses
            // to get a shell of a key that only detected changes go into. Otherwise the same value
            // and child objects are added, so they are shared with key.
            this.values = new List<RegistryValueInfos>();
            this.subkeys = new List<string>();
            this.subtree = new List<RegistryKeyInfos>();

            if (!no_childs)
            {
                foreach (RegistryValueInfos value in key.values)
                    this.values.Add(value);
                foreach (String subkey in key.subkeys)
                    this.subkeys.Add(subkey);
                foreach (RegistryKeyInfos childs in key.subtree)
                    this.subtree.Add(childs);
            }
        }

        /// <summary>
        /// Example: HKEY_CURRENT_USER\Software\Microsoft gives rootStr HKEY_CURRENT_USER, SubPath
        /// Software\Microsoft, Name Microsoft and ParentPath HKEY_CURRENT_USER\Software; the
        /// values, subkey names and write time are then read from the registry.
        /// </summary>
        public RegistryKeyInfos(String fullpath, bool x86_view = false)
        {
            this.modif = TypeChanged.KEY_NO_CHANGE;

            this.Path = fullpath;
            this.values = new List<RegistryValueInfos>();
            this.subkeys = new List<String>();
            this.View = (RegSAM)(x86_view ? KEY_WOW64_32KEY : KEY_WOW64_64KEY);

            // A path with no backslash is taken as a hive name alone, and Name comes from the
            // rootStr that GetRootByName sets.
            if (!this.Path.Contains("\\"))
            {
                GetRootByName(Path);
                this.Name = rootStr;
                this.SubPath = "";
                this.ParentPath = "";
                this.IsRoot = true;
            }
            else
            {

                int i = fullpath.IndexOf('\\');
                if (i != -1)
                {
                    rootStr = fullpath.Substring(0, i);
                    SubPath = fullpath.Substring(i + 1);
                    i = SubPath.LastIndexOf('\\');
                    // With a single level, such as HKEY_CURRENT_USER\Software, the root is the
                    // parent.
                    if (i != -1)
                    {
                        Name = SubPath.Substring(i + 1);
                        ParentPath = rootStr + "\\" + SubPath.Substring(0, i);
                    }
                    else
                    {
                        Name = SubPath;
                        ParentPath = rootStr;
                    }
                    GetRootByName(rootStr);
                }
                this.IsRoot = false;
            }
            // These reads must follow the parsing: OpenKey needs root, IsRoot and SubPath, and
            // GetInfos needs rootWin32 and SubPath.
            GetChilds();
            GetLastWriteTime();
        }

        /// <summary>
        /// A depth_level of -1 means no limit. Child keys are opened with this key's View.
        /// </summary>
        public void BuildSubTree(int depth_level)
        {
            // Children count as level 1 and the private overload stops where the level reaches
            // depth_level, so depth_level 2 builds children and grandchildren, whose own subtree
            // lists stay empty. Each child is a fresh registry read.
            this.subtree = new List<RegistryKeyInfos>();
            foreach (String subkey in this.subkeys)
            {
                RegistryKeyInfos childObj = new RegistryKeyInfos(Path + "\\" + subkey, View == RegSAM.WOW64_32Key);
                childObj.BuildSubTree(depth_level, 1);
                this.subtree.Add(childObj);
            }
        }
        /// <summary>
        /// this is the reference and key the snapshot compared with it. Every key with a change
        /// adds one entry to diffs: a copy of the key-side key holding only changed values and new
        /// or removed child keys. Removed and modified values are taken from this key.
        /// </summary>
        public void Compare(RegistryKeyInfos key, ref List<RegistryKeyInfos> diffs)
        {
            CompareSubKey(key, ref diffs);
        }

        /*
		 * Utils
		 */
        public RegistryValueInfos GetValue(String name)
        {
            // Linear search by exact name; the first match wins and null means no such value.
            foreach (RegistryValueInfos val in this.values)
                if (val.name == name)
                    return val;

            return null;
        }
        public void DeleteValue(String name)
        {
            // Opens with full access; if that open fails the call returns without change and
            // without an error.
            if (OpenKey(false))
            {
                try
                {
                    Key.DeleteValue(name);
                }
                catch (Exception)
                {
                    // The key is closed before the error goes on to the caller.
                    CloseKey();
                    throw;
                }
                CloseKey();
            }
        }
        public void SetValue(String name, Object newdata)
        {
            // The value kind comes from RegistryKey.SetValue, which picks it from the .NET type of
            // newdata. The values list is not updated, so it keeps the data read at construction.
            if (OpenKey(false))
            {
                try
                {
                    Key.SetValue(name, newdata);
                }
                catch (Exception)
                {
                    CloseKey();
                    throw;
                }
                CloseKey();
            }
        }
        /// <summary>
        /// Returns the matching name or String.Empty, which callers test with IsNullOrEmpty.
        /// </summary>
        public string GetSubkey(String name)
        {
            foreach (string sk in this.subkeys)
                if (sk == name)
                    return sk;
            return String.Empty;
        }
        /// <summary>
        /// Searches the built subtree only, so it finds children only after BuildSubTree.
        /// </summary>
        public RegistryKeyInfos GetSubkeyObj(String name)
        {
            foreach (RegistryKeyInfos sk in this.subtree)
                if (sk.Name == name)
                    return sk;
            return null;
        }


        private void CompareSubKey(RegistryKeyInfos key, ref List<RegistryKeyInfos> diffs)
        {
            /* Create obj once a change is detected */
            RegistryKeyInfos diff_sub = null;

            /*
             * Pass 1 : Check for removed & modified values
             */
            foreach (RegistryValueInfos value in this.values)
            {
                RegistryValueInfos val_tmp = key.GetValue(value.name);
                if (val_tmp == null)
                {
                    // The removed entry is a copy of this side's value, since key no longer has
                    // it.
                    RegistryValueInfos value_removed = new RegistryValueInfos(value);
                    value_removed.modif = RegistryValueInfos.TypeChanged.VAL_REMOVED;

                    if (diff_sub == null) // Create a diff obj that will get the changes
                        diff_sub = new RegistryKeyInfos(key, true, false); // we don't want any child inserted yet

                    diff_sub.values.Add(value_removed);
                }
                else if (value != val_tmp)
                {
                    // A value counts as modified when its name matches but kind or stringified
                    // data differ, by the == operator; the entry holds the new value with oldkind
                    // and olddata taken from this side.
                    RegistryValueInfos value_modif = new RegistryValueInfos(val_tmp);
                    value_modif.modif = RegistryValueInfos.TypeChanged.VAL_MODIFIED;

                    value_modif.oldkind = value.kind;
                    value_modif.olddata = value.data;

                    if (diff_sub == null)
                        diff_sub = new RegistryKeyInfos(key, true, false);

                    diff_sub.values.Add(value_modif);
                }
            }

            /*
             * Pass 2 : Check for added values
             */
            foreach (RegistryValueInfos value in key.values)
            {
                RegistryValueInfos val_tmp = this.GetValue(value.name);
                if (val_tmp == null)
                {
                    RegistryValueInfos value_new = new RegistryValueInfos(value);
                    value_new.modif = RegistryValueInfos.TypeChanged.VAL_NEW;

                    if (diff_sub == null)
                        diff_sub = new RegistryKeyInfos(key, true, false);

                    diff_sub.values.Add(value_new);
                }
            }

            /*
             * Pass 3 : Check for added subkeys
             */
            foreach (RegistryKeyInfos other_subkey in key.subtree)
            {
                // Additions are found by comparing key's built subtree with this key's subkey
                // names; the new key is copied without children, so only the key itself is marked
                // new, not its contents.
                if (String.IsNullOrEmpty(this.GetSubkey(other_subkey.Name)))
                {
                    RegistryKeyInfos diff_copy = new RegistryKeyInfos(other_subkey, true, false);
                    diff_copy.modif = RegistryKeyInfos.TypeChanged.KEY_NEW;

                    if (diff_sub == null)
                        diff_sub = new RegistryKeyInfos(key, true, false);

                    diff_sub.subtree.Add(diff_copy);
                }
            }

            /*
             * Pass 4 : Check for removed subkeys, compare childs of same keys
             */
            foreach (RegistryKeyInfos subkey in this.subtree)
            {
                // Removals go the other way: this side's built subtree against key's subkey names.
                string other_name = key.GetSubkey(subkey.Name);

                // Missing child
                if (String.IsNullOrEmpty(other_name))
                {
                    RegistryKeyInfos diff_copy = new RegistryKeyInfos(subkey, true, false);
                    diff_copy.modif = RegistryKeyInfos.TypeChanged.KEY_REMOVED;

                    if (diff_sub == null)
                        diff_sub = new RegistryKeyInfos(key, true, false);

                    diff_sub.subtree.Add(diff_copy);
                }
                else
                {
                    // Children present on both sides are compared recursively, and their entries
                    // are added to diffs before this key's entry, so a child's diff comes before
                    // its parent's.
                    if (subkey.Name == other_name)
                    {
                        // Compare childs
                        RegistryKeyInfos other_child = key.GetSubkeyObj(subkey.Name);
                        // Null when key's subtree was not built this deep; the child is then not
                        // compared.
                        if (other_child != null)
                            subkey.CompareSubKey(other_child, ref diffs);
                    }
                }
            }

            if (diff_sub != null) // Insert the diff only when at least one change was detected
                diffs.Add(diff_sub);
        }

        /*
		 * Build attributes tree and subkeys array
		 */
        private void BuildSubTree(int depth_level, int current_level)
        {
            // subtree is reset before the depth check, so a key at the limit ends with an empty
            // list rather than null; -1 skips the check.
            this.subtree = new List<RegistryKeyInfos>();

            if (depth_level != -1 && depth_level <= current_level)
                return;
            foreach (string subkey in this.subkeys)
            {
                RegistryKeyInfos childObj = new RegistryKeyInfos(Path + "\\" + subkey, View == RegSAM.WOW64_32Key);
                childObj.BuildSubTree(depth_level, current_level + 1);
                this.subtree.Add(childObj);
            }
        }

        /*
		 * Fetch key LastUpdateTime with native method
		 */
        private void GetLastWriteTime()
        {
            // A null result from GetInfos means the key could not be opened or queried.
            Object time = GetInfos(REG_INFOS.LAST_WRITE_TIME);

            if (time != null)
                this.lastWrite = (DateTime)time;
            else
                this.lastWrite = DateTime.MinValue;
        }
        private Object GetInfos(REG_INFOS infos)
        {
            // Opens through the Win32 root handle with this key's View.
            IntPtr key_ptr = new IntPtr();
            Object result = null;

            try
            {
                // Opens afresh from rootWin32 and SubPath with query rights plus View, independent
                // of the Key used by OpenKey.
                if (RegistryKeyInfos.RegOpenKeyEx(this.rootWin32, this.SubPath, 0, RegSAM.QueryValue | this.View, out key_ptr) == 0)
                {
                    UInt32 numSubKeys = 0;
                    UInt32 numValues = 0;
                    uint[] lpftLastWriteTime = new uint[2];

                    // Only the subkey and value counts and the write time are asked for; the other
                    // outputs are passed as null.
                    if (RegistryKeyInfos.RegQueryInfoKey(key_ptr, null, null, IntPtr.Zero, ref numSubKeys, null, null, ref numValues, null, null, null, lpftLastWriteTime) == 0)
                    {
                        // The FILETIME is two 32-bit halves, low in [0] and high in [1]; e.g. [0]
                        // = 1 and [1] = 2 combine to 0x0000000200000001.
                        Int64 val = (Int64)lpftLastWriteTime[1] << 32 | lpftLastWriteTime[0];

                        if (infos == REG_INFOS.LAST_WRITE_TIME)
                        {
                            // FromFileTime converts the UTC file time to local time.
                            result = DateTime.FromFileTime(val);
                        }
                    }
                    // Closed whether or not the query succeeded, but only when the open did.
                    RegCloseKey(key_ptr);
                }
            }
            catch (Exception)
            {
            }
            // Any exception is swallowed and leaves result null, which becomes DateTime.MinValue.
            return result;
        }

        /*
		 * Keep references to subkeys and values in string table
		 */
        private void GetChilds()
        {
            // Opens with KEY_READ only.
            if (!OpenKey(true))
            {
                this.Exists = false;
                return;
            }
            this.Exists = true;
            foreach (String valname in this.Key.GetValueNames())
            {
                RegistryValueInfos val = new RegistryValueInfos();
                val.name = valname;
                val.kind = this.Key.GetValueKind(valname);
                // RegistryKey.GetValue without options returns ExpandString values with
                // environment variables already expanded.
                val.data = this.Key.GetValue(valname);
                this.values.Add(val);
            }

            foreach (String subkey in this.Key.GetSubKeyNames())
            {
                this.subkeys.Add(subkey);
            }

            // OpenKey has returned true here, so Key is set and CloseKey can close it.
            CloseKey();
        }

        /*
		 * Fetch key handle
		 */
        private static System.Reflection.FieldInfo GetHkeyField()
        {
            // Type.GetField returns null if the runtime's RegistryKey has no such field; OpenKey
            // then throws inside its try and returns false.
            return typeof(RegistryKey).GetField("hkey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        }
        private static System.Runtime.InteropServices.SafeHandle CreateRegistrySafeHandle(System.IntPtr handle)
        {
            // Finds SafeRegistryHandle by name in the assembly that defines SafeHandle and calls
            // its non-public instance constructor with the raw handle and true.
            return (System.Runtime.InteropServices.SafeHandle)Activator.CreateInstance(typeof(System.Runtime.InteropServices.SafeHandle).Assembly.GetType("Microsoft.Win32.SafeHandles.SafeRegistryHandle"), (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance), null, new object[] { handle, true }, null);
        }
        private bool OpenKey(bool min_rights)
        {
            // Cleared first so that a failed open leaves Key null and the method returns false.
            this.Key = null;
            try
            {   
                System.Reflection.FieldInfo hkfield = RegistryKeyInfos.GetHkeyField();

                // The hive's base key is opened on every call and serves as the parent handle for
                // RegOpenKeyEx.
                RegistryKey otherRootKey = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(this.root, "");
                IntPtr rootHandle = ((System.Runtime.InteropServices.SafeHandle)hkfield.GetValue(otherRootKey)).DangerousGetHandle();

                if (this.IsRoot)
                {
                    // Root keys use the base key directly, so View and the requested rights do not
                    // apply to them.
                    this.Key = otherRootKey;
                }
                else
                {
                    IntPtr handle = System.IntPtr.Zero;
                    // Example: reading in the 32-bit view asks for KEY_READ | KEY_WOW64_32KEY =
                    // 0x20019 | 0x200 = 0x20219.
                    if (RegOpenKeyEx(rootHandle, this.SubPath, 0, (RegSAM)((min_rights ? KEY_READ : KEY_ALL_ACCESS) | (int)this.View), out handle) == 0)
                    {
                        System.Runtime.InteropServices.SafeHandle newHandle = CreateRegistrySafeHandle(handle);

                        // The opened handle is turned into a RegistryKey through RegistryKey's
                        // non-public constructor, so the usual Close and value calls work on it.
                        RegistryKey newKey = (RegistryKey)Activator.CreateInstance(typeof(RegistryKey), (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance), null, new object[2] { newHandle, true }, null);
                        if (newKey != null)
                        {
                            this.Key = newKey;
                        }
                    }
                }

                return this.Key != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private void CloseKey()
        {
            // Valid only after OpenKey returned true; every caller here checks that first.
            Key.Close();
        }

        /*
		 * Stringified key name to RegistryHive (high-level) and IntPtr (low-level)
		 */
        private void GetRootByName(String name)
        {
            // Names are matched exactly, case included, against the Registry field names; any
            // other name, such as HKEY_PERFORMANCE_DATA, leaves root, rootWin32 and rootStr
            // unchanged.
            if (name == Registry.ClassesRoot.Name)
            {
                this.root = RegistryHive.ClassesRoot;
				this.rootWin32 = HKEY_CLASSES_ROOT;
                this.rootStr = "HKEY_CLASSES_ROOT";
            }
            else if (name == Registry.CurrentConfig.Name)
            {
                this.root = RegistryHive.CurrentConfig;
				this.rootWin32 = HKEY_CURRENT_CONFIG;
                this.rootStr = "HKEY_CURRENT_CONFIG";
            }
            else if (name == Registry.CurrentUser.Name)
            {
                this.root = RegistryHive.CurrentUser;
                this.rootWin32 = HKEY_CURRENT_USER;
                this.rootStr = "HKEY_CURRENT_USER";
            }
            else if (name == Registry.LocalMachine.Name)
            {
                this.root = RegistryHive.LocalMachine;
				this.rootWin32 = HKEY_LOCAL_MACHINE;
                this.rootStr = "HKEY_LOCAL_MACHINE";
            }
            else if (name == Registry.Users.Name)
            {
                this.root = RegistryHive.Users;
				this.rootWin32 = HKEY_USERS;
                this.rootStr = "HKEY_USERS";
            }
        }

        /**
		 * Win32 Const
		 */
        [StructLayout(LayoutKind.Sequential)]
        public struct SECURITY_ATTRIBUTES
        {
            public int nLength;
            public IntPtr lpSecurityDescriptor;
            public int bInheritHandle;
        }
        [Flags]
        public enum RegOption
        {
            NonVolatile = 0x0,
            Volatile = 0x1,
            CreateLink = 0x2,
            BackupRestore = 0x4,
            OpenLink = 0x8
        }
        /// <summary>
        /// View and the access masks passed to RegOpenKeyEx are cast to this type; WOW64_Res covers
        /// both view bits.
        /// </summary>
        [Flags]
        public enum RegSAM
        {
            None = 0,
            QueryValue = 0x0001,
            SetValue = 0x0002,
            CreateSubKey = 0x0004,
            EnumerateSubKeys = 0x0008,
            Notify = 0x0010,
            CreateLink = 0x0020,
            WOW64_32Key = 0x0200,
            WOW64_64Key = 0x0100,
            WOW64_Res = 0x0300,
            Read = 0x00020019,
            Write = 0x00020006,
            Execute = 0x00020019,
            AllAccess = 0x001f003f
        }
        public enum RegResult
        {
            CreatedNewKey = 0x00000001,
            OpenedExistingKey = 0x00000002
        }

        /*
		 * States for diff representation
		 */
        public enum TypeChanged
        {
            /// <summary>
            /// Path-built keys start at KEY_NO_CHANGE; CompareSubKey marks child copies KEY_NEW or
            /// KEY_REMOVED.
            /// </summary>
            KEY_NO_CHANGE, /* key have identical name/subkeys/subvalues/.../ */
            KEY_NEW,
            KEY_MODIFIED,
            KEY_REMOVED
        }
    }
}
