/*
 * Unit tests for the classes behind the windows, built and called directly with no window open:
 * path colours in Database, column comparison in UISorting, service start names and colours,
 * registry value text, equality and key path parts, shortcut targets and path expansion, and the
 * process watcher, tree and task list. FileTests writes its files into a fresh random temporary
 * folder for each test and removes it afterwards, building shortcut files byte by byte so FileEx
 * has something to read. ProcessTests start a real sleep process and wait for the watcher and tree
 * to see it. Some tests set SystemRoot variables for the whole process, which relies on the tests
 * running one at a time, as the assembly attribute beside the UI helper requires.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SharpUtils;
using Xunit;

namespace TaskSTRun.Tests
{
	/// <summary>
	/// The rules, branches and error paths of the classes under the windows.
	/// </summary>
	public class DatabaseColourTests
	{
		/// <summary>
		/// xUnit builds a new instance of the class for each test, so every test gets its own
		/// Database.
		/// </summary>
		private readonly Database db = new Database();

		[Fact]
		public void EachListHasItsColour()
		{
			// Each path is expected to fall under a different list, and each list to give its own
			// colour: Red, BlueViolet, Green and SaddleBrown.
			Assert.Equal(Color.Red, db.GetColorByPath(@"C:\Program Files\Ask\toolbar.exe"));
			Assert.Equal(Color.BlueViolet, db.GetColorByPath(@"C:\Program Files\Avira\avgnt.exe"));
			Assert.Equal(Color.Green, db.GetColorByPath(@"C:\Windows\System32\ntdll.dll"));
			Assert.Equal(Color.SaddleBrown, db.GetColorByPath(@"C:\Users\bob\AppData\Local\x.exe"));
			// No backslash: under Mono the Windows folder of suspExactPath is unknown.
			Assert.Equal(Color.Gray, db.GetColorByPath("/usr/bin/tool"));
		}

		[Fact]
		public void TheEarlierListWinsWhenAPathMatchesTwo()
		{
			// adware before security software, whitelist before suspicious folders
			Assert.Equal(Color.Red, db.GetColorByPath(@"C:\Program Files\Ask\Avast\x.exe"));
			Assert.Equal(Color.Green, db.GetColorByPath(@"C:\ProgramData\Real\realsched.exe"));
		}

		[Fact]
		public void SystemRootPathsMatchTheWindowsFolder()
		{
			// Before any variable is set, the \SystemRoot\ prefix is already expected to match the
			// Windows folder; the %SystemRoot% form is tested only after the variable exists.
			Assert.Equal(Color.Green, db.GetColorByPath(@"\SystemRoot\System32\DRIVERS\tcpip.sys"));
			// GetColorByPath lowercases the path first, and Mono looks variable names up by case
			Environment.SetEnvironmentVariable("systemroot", @"C:\WINDOWS");
			Assert.Equal(Color.Green, db.GetColorByPath(@"%SystemRoot%\System32\DRIVERS\tcpip.sys"));
		}
	}

	public class UISortingTests
	{
		/// <summary>
		/// Builds a sorter with column 0 as text and column 1 of the given type, sorts on the given
		/// column and compares two rows made from the cell texts. Math.Sign reduces the result to
		/// -1, 0 or 1, so the tests do not depend on the size of the value Compare returns.
		/// </summary>
		private static int Compare(UISorting.ColumnType type, int column, bool ascending, string[] x, string[] y)
		{
			UISorting sort = new UISorting();
			sort.RegisterIndex(0, UISorting.ColumnType.COL_STRING);
			sort.RegisterIndex(1, type);
			sort.SetColumn(column);
			sort.SetAscending(ascending);
			return Math.Sign(sort.Compare(new ListViewItem(x), new ListViewItem(y)));
		}

		[Fact]
		public void ColumnsCompareByTheirType()
		{
			// "9" < "10" as integers, but not as text
			Assert.Equal(-1, Compare(UISorting.ColumnType.COL_INTEGER, 1, true, new[] { "a", "9" }, new[] { "b", "10" }));
			Assert.Equal(1, Compare(UISorting.ColumnType.COL_STRING, 1, true, new[] { "a", "9" }, new[] { "b", "10" }));
			// hex columns compare the numbers, whatever their digit counts
			Assert.Equal(1, Compare(UISorting.ColumnType.COL_HEXINTEGER, 1, true, new[] { "a", "[0x1000]" }, new[] { "b", "[0x200]" }));
			// 0x9 is 9 and 0x1A is 26, so the first row comes first; as text, '9' after '1' would
			// give the opposite, just as [0x1000] (4096) against [0x200] (512) would compare as
			// text in the line above.
			Assert.Equal(-1, Compare(UISorting.ColumnType.COL_HEXINTEGER, 1, true, new[] { "a", "[0x9]" }, new[] { "b", "[0x1A]" }));
		}

		[Fact]
		public void DescendingOrderSwapsTheRows()
		{
			// The same pair as in the integer case, 9 against 10, gives 1 instead of -1 when the
			// order is descending.
			Assert.Equal(1, Compare(UISorting.ColumnType.COL_INTEGER, 1, false, new[] { "a", "9" }, new[] { "b", "10" }));
		}

		[Fact]
		public void AnUnregisteredColumnFallsBackToColumnZero()
		{
			// Column 5 was never registered; only column 0 compared as text, a before b, gives -1,
			// while column 1 as integers (10 against 9) or column 2 as text (z against a) would
			// give 1.
			Assert.Equal(-1, Compare(UISorting.ColumnType.COL_INTEGER, 5, true, new[] { "a", "10", "z" }, new[] { "b", "9", "a" }));
		}
	}

	public class ServiceManagerTests
	{
		[Fact]
		public void StartNamesAreReadWithoutCase()
		{
			Assert.Equal(ServiceManager.StartEnum.START_AUTO, ServiceManager.GetStartEnumFromString("START_AUTO"));
			Assert.Equal(ServiceManager.StartEnum.START_DEMAND, ServiceManager.GetStartEnumFromString("start_demand"));
			// Text that is not one of the start names, here a digit, is expected to give
			// START_UNKNOWN.
			Assert.Equal(ServiceManager.StartEnum.START_UNKNOWN, ServiceManager.GetStartEnumFromString("3"));
		}

		[Fact]
		public void EachStartModeHasItsColour()
		{
			// Boot and system start share Firebrick, and START_UNKNOWN gets White.
			Assert.Equal(Color.Firebrick, ServiceManager.GetColorFromStart(ServiceManager.StartEnum.START_BOOT));
			Assert.Equal(Color.Firebrick, ServiceManager.GetColorFromStart(ServiceManager.StartEnum.START_SYSTEM));
			Assert.Equal(Color.Orange, ServiceManager.GetColorFromStart(ServiceManager.StartEnum.START_AUTO));
			Assert.Equal(Color.Green, ServiceManager.GetColorFromStart(ServiceManager.StartEnum.START_DEMAND));
			Assert.Equal(Color.Gray, ServiceManager.GetColorFromStart(ServiceManager.StartEnum.START_DISABLED));
			Assert.Equal(Color.White, ServiceManager.GetColorFromStart(ServiceManager.StartEnum.START_UNKNOWN));
		}
	}

	public class RegistryInfosTests
	{
		/// <summary>
		/// Fills the public fields with an object initializer, so no registry access is needed.
		/// </summary>
		private static RegistryValueInfos Value(string name, RegistryValueKind kind, object data)
		{
			return new RegistryValueInfos { name = name, kind = kind, data = data };
		}

		[Fact]
		public void ValuesOfEachKindGiveTheirText()
		{
			Assert.Equal("c:\\a.exe", Value("a", RegistryValueKind.String, "c:\\a.exe").GetStringifiedData());
			Assert.Equal("%x%", Value("a", RegistryValueKind.ExpandString, "%x%").GetStringifiedData());
			Assert.Equal("42", Value("a", RegistryValueKind.DWord, 42).GetStringifiedData());
			// 5000000000 is above the range of an int, so the QWord data is passed as a long.
			Assert.Equal("5000000000", Value("a", RegistryValueKind.QWord, 5000000000L).GetStringifiedData());
			// Binary data is expected back as the text its bytes decode to with the default
			// encoding, not as a list of byte values.
			Assert.Equal("ab", Value("a", RegistryValueKind.Binary, Encoding.Default.GetBytes("ab")).GetStringifiedData());
			// MultiString entries are expected joined with a comma and a space.
			Assert.Equal("a, b", Value("a", RegistryValueKind.MultiString, new[] { "a", "b" }).GetStringifiedData());
			// An Unknown kind and null data both must give an empty string; the test fails if
			// either throws.
			Assert.Equal("", Value("a", RegistryValueKind.Unknown, "x").GetStringifiedData());
			Assert.Equal("", Value("a", RegistryValueKind.String, null).GetStringifiedData());
		}

		[Fact]
		public void ValuesAreEqualByNameKindAndText()
		{
			// Each inequality below changes just one of name, kind or data from v.
			RegistryValueInfos v = Value("run", RegistryValueKind.String, "1");
			Assert.True(v == Value("run", RegistryValueKind.String, "1"));
			Assert.True(v != Value("other", RegistryValueKind.String, "1"));
			Assert.True(v != Value("run", RegistryValueKind.ExpandString, "1"));
			Assert.True(v != Value("run", RegistryValueKind.String, "2"));
		}

		[Fact]
		public void AFullKeyPathIsSplitIntoItsParts()
		{
			RegistryKeyInfos key = new RegistryKeyInfos(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run", false);
			Assert.Equal("HKEY_CURRENT_USER", key.rootStr);
			Assert.Equal(@"Software\Microsoft\Windows\CurrentVersion\Run", key.SubPath);
			Assert.Equal("Run", key.Name);
			// ParentPath keeps the hive and drops the last segment; for a key one level below the
			// hive, as next, the parent is the hive alone.
			Assert.Equal(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion", key.ParentPath);
			RegistryKeyInfos firstLevel = new RegistryKeyInfos(@"HKEY_CURRENT_USER\Software", false);
			Assert.Equal("Software", firstLevel.Name);
			Assert.Equal("HKEY_CURRENT_USER", firstLevel.ParentPath);
		}
	}

	public class FileTests : IDisposable
	{
		/// <summary>
		/// A new instance per test means each test gets its own random folder under the temporary
		/// path, created in the constructor and deleted with all its contents in Dispose.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public FileTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// A Shell Link file: header, a target ID list, then (hasLinkInfo) a LinkInfo with the local
		/// base path split into base and suffix.
		/// </summary>
		private string WriteShortcut(string name, bool hasLinkInfo, string basePath, string suffix)
		{
			List<byte> lnk = new List<byte>();
			// Header: its size 0x4C, the class identifier, then the flags; the rest is zero-padded
			// so the ID list begins at offset 0x4C.
			lnk.AddRange(BitConverter.GetBytes(0x4C));
			lnk.AddRange(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
			// The flags hold 0x1 for the ID list, plus 0x2 only when a LinkInfo block follows.
			lnk.AddRange(BitConverter.GetBytes(hasLinkInfo ? 0x3 : 0x1));
			lnk.AddRange(new byte[0x4C - lnk.Count]);
			lnk.AddRange(new byte[] { 4, 0, 2, 0, 0, 0 });		// ID list: one empty item, then the terminator
			if (hasLinkInfo)
			{
				byte[] volume = { 0x11, 0, 0, 0, 3, 0, 0, 0, 0, 0, 0, 0, 0x10, 0, 0, 0, 0 };
				byte[] local = Encoding.Default.GetBytes(basePath + "\0");
				// Offsets count from the start of LinkInfo: its header is 0x1C bytes and the
				// 17-byte volume block follows, so the local path starts at 45; a 20-character
				// base path plus its terminator puts the suffix at 66.
				int header = 0x1C, localOffset = header + volume.Length, suffixOffset = localOffset + local.Length;
				byte[] suffixBytes = Encoding.Default.GetBytes(suffix + "\0");
				// Seven 4-byte fields, 0x1C bytes in all: the total LinkInfo size (the end of the
				// suffix), the header size, a flags value of 1, the volume offset, the local path
				// offset, 0 for the network part, and the suffix offset.
				foreach (int field in new[] { suffixOffset + suffixBytes.Length, header, 1, header, localOffset, 0, suffixOffset })
					lnk.AddRange(BitConverter.GetBytes(field));
				lnk.AddRange(volume);
				lnk.AddRange(local);
				lnk.AddRange(suffixBytes);
			}
			string path = Path.Combine(dir, name);
			File.WriteAllBytes(path, lnk.ToArray());
			return path;
		}

		[Fact]
		public void AShortcutGivesItsLocalTarget()
		{
			string target = Path.Combine(dir, "tool.exe");
			// The base path ends with a slash, and the target is expected to be base and suffix
			// joined, even though tool.exe has not been written yet.
			Assert.Equal(target, new FileEx(WriteShortcut("tool.lnk", true, dir + "/", "tool.exe")).target.FullName);
			// Without a LinkInfo block no target is expected; basePath and suffix are then never
			// used.
			Assert.Null(new FileEx(WriteShortcut("shell.lnk", false, null, null)).target);
			File.WriteAllText(target, "");
			// A plain file that is not a shortcut gets no target.
			Assert.Null(new FileEx(target).target);
		}

		[Fact]
		public void DriverPathsLieInTheWindowsFolder()
		{
			// The variable is set for the whole process, which other tests also read.
			Environment.SetEnvironmentVariable("SystemRoot", @"C:\WINDOWS");
			// Both the \??\ prefix and \SystemRoot\ are expected to end up under the Windows
			// folder, and the result is expected in lowercase.
			Assert.EndsWith(@"c:\windows\system32\drivers\acpi.sys", FileUtils.ExpandPath(@"\??\System32\drivers\ACPI.sys"));
			Assert.EndsWith(@"c:\windows\system32\drivers\acpi.sys", FileUtils.ExpandPath(@"\SystemRoot\System32\drivers\ACPI.sys"));
		}

		[Fact]
		public void EnumFilesKeepsTheExtensionsAskedFor()
		{
			foreach (string name in new[] { "a.lnk", "b.EXE", "c.txt" })
				File.WriteAllText(Path.Combine(dir, name), "");
			// b.EXE must match .exe, so extensions are expected to match without case, while c.txt
			// is left out.
			List<FileEx> files = FileUtils.EnumFiles(dir, new[] { ".exe", ".lnk" }, false);
			// The names are sorted before comparing, so the order EnumFiles returns them in does
			// not matter.
			Assert.Equal(new[] { "a.lnk", "b.EXE" }, files.Select(f => f.f.Name).OrderBy(n => n));
		}
	}

	public class ProcessTests
	{
		[Fact]
		public void WatcherReportsAStartedAndAnEndedProcess()
		{
			// Both lists are locked on every add and every read, since the watcher's callbacks may
			// run on a thread other than the test's.
			List<int> started = new List<int>(), ended = new List<int>();
			using (ProcessWatcher watcher = new ProcessWatcher((p, c) => { lock (started) started.Add(p.Id); },
			                                                   (p, c) => { lock (ended) ended.Add(p.Id); }, null, null, null, 100))
			using (Process child = Process.Start("sleep", "30"))
			{
				// sleep 30 keeps the child alive long enough; each wait gives the watcher up to 10
				// seconds to report.
				Assert.True(SpinWait.SpinUntil(() => { lock (started) return started.Contains(child.Id); }, 10000));
				// Killing the child ends it early, and the watcher is expected to report the same
				// id as ended.
				child.Kill();
				Assert.True(SpinWait.SpinUntil(() => { lock (ended) return ended.Contains(child.Id); }, 10000));
			}
		}

		[Fact]
		public void TreePlacesEveryProcessOnce()
		{
			ProcessTree tree = new ProcessTree();
			tree.Refresh();
			List<int> pids = new List<int>();
			// A depth-first walk from the root with an explicit stack, collecting the key of every
			// child node.
			Stack<ProcessTreeNode> nodes = new Stack<ProcessTreeNode>(new[] { tree.Root });
			while (nodes.Count > 0)
			{
				foreach (KeyValuePair<int, ProcessTreeNode> child in nodes.Pop().childs)
				{
					// Each child is keyed by the id of the process it holds.
					Assert.Equal(child.Key, child.Value.proc.proc.Id);
					pids.Add(child.Key);
					nodes.Push(child.Value);
				}
			}
			// No id may appear twice, and the test's own process must be somewhere in the tree.
			Assert.Equal(pids.Count, pids.Distinct().Count());
			Assert.Contains(Process.GetCurrentProcess().Id, pids);
			// After Refresh has built the tree, procs is expected to be empty.
			Assert.Empty(tree.procs);
		}

		[Fact]
		public void NoTaskSchedulerOutsideWindows()
		{
			// On Windows the test does nothing.
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				return;
			Assert.Empty(TaskMon.GetTasks());
			// Listing is expected to give an empty result, while deleting throws
			// PlatformNotSupportedException.
			Assert.Throws<PlatformNotSupportedException>(() => TaskMon.DeleteTask(@"\Vendor\", "Updater"));
			// a TaskService's finalizer would end the process here
			GC.Collect();
			// Collect, wait for finalizers, then collect again, so pending finalizers run now,
			// inside this test, and objects they release are reclaimed too.
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}
	}
}
