/*
 * Fills a set of WinForms list views with Windows autostart locations, and on request finds which
 * of those locations launch a given list of running processes. Registry keys are read through
 * RegistryKeyInfos, startup-folder files through FileUtils, and scheduled tasks through TaskMon.
 * Each hit becomes a four-column ListViewItem, added through DelegatesUI. Two background threads
 * do the work: one fills the general pages at construction and on Refresh, and the other runs the
 * per-process search. Starting either one again aborts any live run of that same thread, Dispose
 * aborts both, and worker threads touch the list views only through DelegatesUI calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using SharpUtils;
using Microsoft.Win32.TaskScheduler;

namespace TaskSTRun
{
	/// <summary>
	/// Holds no data of its own beyond the target views and the two worker threads; every row it
	/// shows is rebuilt from the registry, the startup folder, the task scheduler or the service
	/// list on each run.
	/// </summary>
	public class RegMon : IDisposable
	{
		/// <summary>
		/// Column order of registry rows: root hive text, subkey path, value name and stringified
		/// data, in the order that AddRegValuesToLV and SearchAutoStartRegistryKey add sub-items.
		/// </summary>
		public enum RegMonColumns
		{
			REG_ROOT 	= 0,
			REG_KEY  	= 1,
			REG_VALUE 	= 2,
			REG_DATA	= 3,
		};

		/// <summary>
		/// Column order of startup, task and service rows; service rows put the start mode in the
		/// TASK_TARGET column and the image path in TASK_PATH.
		/// </summary>
		public enum TaskColumns
		{
			TASK_NAME 	= 0,
			TASK_TARGET = 1,
			TASK_TYPE  	= 2,
			TASK_PATH 	= 3,
		};

		/// <summary>
		/// Markers written into the TASK_TYPE column, so rows from the startup folder, the task
		/// scheduler and services can be told apart within one list.
		/// </summary>
		public static string REGBOX_STARTUP = "[STARTUP]";
		public static string REGBOX_TASK = "[TASK]";
		public static string REGBOX_SERVICE = "[SERVICE]"; 

		/// <summary>
		/// Target list views passed in by the caller; this class only clears them and adds rows,
		/// and never creates or disposes them.
		/// </summary>
		private ListView lv_run;
		private ListView lv_shell;
		private ListView lv_tasks;
		private ListView lv_proxy;
		private ListView lv_dns;
		private ListView lv_hj;
		private ListView lv_autostart;

		/// <summary>
		/// fillReg runs FillRegistry and autoStartSearch runs SearchAutoStart; each is replaced,
		/// after any live predecessor is aborted, whenever its work is started again.
		/// </summary>
		private Thread fillReg;
		private Thread autoStartSearch;

		
		#region Constructors & file monitoring

		/// <summary>
		/// Stores the seven views and starts the background fill at once, so all of them must be
		/// usable as soon as this returns. Run, shell and tasks get page one, proxy, dns and hj get
		/// page two, and autostart is used only by the per-process search.
		/// </summary>
		public RegMon(ListView run, ListView shell, 
		              ListView tasks,
		              ListView proxy, ListView dns, ListView hj, ListView autostart)
		{
			lv_run = run;
			lv_shell = shell;
			lv_tasks = tasks;
			lv_proxy = proxy;
			lv_dns = dns;
			lv_hj = hj;
			lv_autostart = autostart;
			
			FillRegistryThreaded();
		}
			
		/// <summary>
		/// Aborts whichever worker thread is still running; threads that have finished or never
		/// started are left alone, and rows already added stay in the views.
		/// </summary>
		public void Dispose()
		{
			if (fillReg != null && fillReg.IsAlive) fillReg.Abort();
			if (autoStartSearch != null && autoStartSearch.IsAlive) autoStartSearch.Abort();
		}
		
		/// <summary>
		/// Restarts the full fill, aborting one still in progress; each page clears its own views
		/// before adding rows, so entries do not pile up across refreshes.
		/// </summary>
		public void Refresh()
		{
			FillRegistryThreaded();
		}
		
		#endregion
		
		#region Tasks, services and registry Autostart
		
		/// <summary>
		/// This method will enumerate tasks, services and registry keys to find autostarts that will launch the current process paths
		/// </summary>
		public void SearchAutoStartThreaded(List<string> PIDs)
		{
			// An aborted search can leave an LVBeginUpdate without its matching end, because the
			// abort exception is rethrown at the end of the catch in SearchAutoStart and skips the
			// end call after it, so the update is ended here before the new thread starts.
			if (autoStartSearch != null && autoStartSearch.IsAlive)
			{
				autoStartSearch.Abort();
				DelegatesUI.LVEndUpdate(lv_autostart);
			}
			// The PID list is passed as the thread start argument, and the new search clears
			// lv_autostart first, so results for the previous list are discarded.
			autoStartSearch = new Thread(SearchAutoStart);
			autoStartSearch.Start(PIDs);
		}
		
		/// <summary>
		/// Runs on autoStartSearch. For each PID string it resolves the process's main module path
		/// and appends every registry value, startup file, task and service that refers to it.
		/// </summary>
		void SearchAutoStart(object data)
		{
			List<string> PIDs = (List<string>)data;
			
			// Cleared once before the loop, so hits for all PIDs build up in one list; the same
			// row can appear twice when two PIDs share an executable path.
			DelegatesUI.LVClearItems(lv_autostart);
			
			foreach (string PID in PIDs)
			{
				// Updates are bracketed per PID, and the end call sits after the catch so that a
				// PID failing with an ordinary exception still ends its update.
				DelegatesUI.LVBeginUpdate(lv_autostart);
				
				// A non-numeric PID, a process that has exited or a main module that cannot be
				// read throws here; the exception is swallowed and that PID is skipped, including
				// any searches not yet run for it.
				try
				{
					using (Process p = Process.GetProcessById(Convert.ToInt32(PID)))
					if (p != null)
					{
						// Full path of the executable, such as C:\Tools\app.exe; each search below
						// matches it as a case-insensitive substring.
						string MainModuleFilePath = p.MainModule.FileName;
						
						SearchAutoStartRegistry(MainModuleFilePath);     // search in registry
						
						SearchAutoStartStartFolder(MainModuleFilePath, lv_autostart);  // search in the startup folder
						
						SearchAutoStartTasks(MainModuleFilePath, lv_autostart);     // search autostart rules in tasks
						
						SearchAutoStartServices(MainModuleFilePath, lv_autostart);		// search in autostart services
					}
				}
				catch (Exception)
				{
				}
				
				DelegatesUI.LVEndUpdate(lv_autostart);
			}
		}

		/// <summary>
		/// Checks the machine-wide and per-user Run-family keys, the Winlogon and Windows keys
		/// (only shell, load and userinit values) and several shell open command keys (only the
		/// value whose name is empty). The key list differs from the ones in FillRegistryPage1 and
		/// FillRegistryPage2, so a key shown on those pages is not necessarily searched here.
		/// </summary>
		void SearchAutoStartRegistry(string path)
		{
			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Run", null, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Run", null, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\RunOnce", null, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\RunOnce", null, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\RunServices", null, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\RunOnceEx", null, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\RunServicesOnce", null, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Policies\Explorer\Run", null, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion\Winlogon", new string[] { "shell", "load", "userinit" }, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion\Windows", new string[] { "shell", "load", "userinit" }, lv_autostart);
			
			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run", null, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Run", null, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\RunOnce", null, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\RunOnce", null, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\RunServices", null, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\RunOnceEx", null, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\RunServicesOnce", null, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Policies\Explorer\Run", null, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Microsoft\Windows NT\CurrentVersion\Winlogon", new string[] { "shell", "load", "userinit" }, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Microsoft\Windows NT\CurrentVersion\Windows", new string[] { "shell", "load", "userinit" }, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Classes\pezfile\shell\open\command", new string[] { "" }, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Classes\pezfile\shell\open\command", new string[] { "" }, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Classes\.exe\shell\open\command", new string[] { "" }, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Classes\.exe\shell\open\command", new string[] { "" }, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Classes\exefile\shell\open\command", new string[] { "" }, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_CURRENT_USER\Software\Classes\exefile\shell\open\command", new string[] { "" }, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Clients\StartMenuInternet\FIREFOX.EXE\shell\open\command", new string[] { "" }, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Clients\StartMenuInternet\FIREFOX.EXE\shell\safemode\command", new string[] { "" }, lv_autostart);

			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Clients\StartMenuInternet\IEXPLORE.EXE\shell\open\command", new string[] { "" }, lv_autostart);
			SearchAutoStartRegistryKey(path, @"HKEY_LOCAL_MACHINE\Software\Clients\StartMenuInternet\Opera.exe\shell\open\command", new string[] { "" }, lv_autostart);
		}

		/// <summary>
		/// Adds a row for each value of keypath whose name passes the patterns filter and whose
		/// stringified data contains pathToFind.
		/// </summary>
		void SearchAutoStartRegistryKey(string pathToFind, string keypath, string[] patterns, ListView lv)
		{
			RegistryKeyInfos ki = new RegistryKeyInfos(keypath, false);
			if (ki == null) return;
			
			foreach(RegistryValueInfos rvi in ki.values)
			{
				// A null patterns array keeps every value; otherwise the name must equal one entry
				// ignoring case, so Shell, SHELL and shell all pass the Winlogon filter.
				if (patterns == null || patterns.Contains(rvi.name, StringComparer.OrdinalIgnoreCase))
				{
					// Both sides are lowercased, so C:\Tools\app.exe matches data such as
					// "C:\TOOLS\APP.EXE" /min; the data column then shows the whole stringified
					// value, not just the matched part.
					if (rvi.GetStringifiedData().ToLower().Contains(pathToFind.ToLower()))
					{
						ListViewItem item = new ListViewItem(ki.rootStr, 0);
						item.SubItems.Add(ki.SubPath);
						item.SubItems.Add(rvi.name);
						item.SubItems.Add(rvi.GetStringifiedData());
						
						DelegatesUI.LVAddItem(lv, item);
					}
				}	
			}
		}
		
		/// <summary>
		/// Gathers .lnk files first, then .exe files, from the current user's startup folder, and
		/// keeps those that point at path or whose own path contains it.
		/// </summary>
		void SearchAutoStartStartFolder(string path, ListView lv)
		{
			string startFolder = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
			List<FileEx> allStartups = new List<FileEx>();
			allStartups.AddRange(FileUtils.EnumFiles(startFolder, new string[] { ".lnk" }, false));
			allStartups.AddRange(FileUtils.EnumFiles(startFolder, new string[] { ".exe" }, false));
			
			foreach(FileEx startup in allStartups)
			{
				// Together the two conditions choose one test per file: when a target is known, it
				// alone must contain path; when it is null, the file's own full name must contain
				// path instead. A shortcut whose target is C:\Tools\app.exe matches, while a file
				// with no resolved target matches only if its own path contains the executable
				// path.
				if ((startup.target == null) || startup.target.FullName.ToLower().Contains(path.ToLower()))
				{
					if ((startup.target != null) || startup.f.FullName.ToLower().Contains(path.ToLower()))
					{						
						ListViewItem item = new ListViewItem(startup.f.Name, 0);
						// Rows follow TaskColumns: file name, target or empty, the startup marker
						// and the file's full path.
						item.SubItems.Add(startup.target == null ? "" : startup.target.FullName);
						item.SubItems.Add(RegMon.REGBOX_STARTUP);
						item.SubItems.Add(startup.f.FullName);
						
						DelegatesUI.LVAddItem(lv, item);
					}
				}
			}
		}
		
		/// <summary>
		/// Adds each scheduled task whose main action path contains path; the outer check skips
		/// tasks without a main action.
		/// </summary>
		void SearchAutoStartTasks(string path, ListView lv)
		{
			foreach(TaskEx task in TaskMon.GetTasks())
			{
				if (task.mainAction != null)
				{
					if ((task.mainAction == null)||task.mainAction.Path.ToLower().Contains(path.ToLower()))
					{
						ListViewItem item = new ListViewItem(task.t.Name, 0);
						item.SubItems.Add(task.mainAction == null ? "" : task.mainAction.Path);
						item.SubItems.Add(RegMon.REGBOX_TASK);
						item.SubItems.Add(task.t.Path);
						
						DelegatesUI.LVAddItem(lv, item);
					}
				}
			}
		}

		/// <summary>
		/// Matches in both directions: a row is added when the image path contains the process path
		/// or the process path contains the image path. An image path of C:\Tools\app.exe -service
		/// contains C:\Tools\app.exe, so that service matches.
		/// </summary>
		public void SearchAutoStartServices(string path, ListView lv)
		{
			List<ServiceController> services = new List<ServiceController>();
			services.AddRange(ServiceController.GetServices());
			// Device entries are added after ordinary services, so driver image paths are searched
			// as well.
			services.AddRange(ServiceController.GetDevices());

			foreach(ServiceController svc in services)
			{
				string svcimgpath = svc.ImagePath;
				// Entries with an empty image path are skipped, because an empty string is
				// contained in every process path and would match everything in the reverse test.
				if (svcimgpath != string.Empty)
				{
					if (svcimgpath.ToLower().Contains(path.ToLower()) || path.ToLower().Contains(svcimgpath.ToLower()))
					{
						ListViewItem item = new ListViewItem(svc.ServiceName, 0);
						// The start mode fills the TASK_TARGET column for service rows.
						item.SubItems.Add(svc.StartMode.ToString());
						item.SubItems.Add(RegMon.REGBOX_SERVICE);
						item.SubItems.Add(svcimgpath);

						DelegatesUI.LVAddItem(lv, item);
					}
				}
			}
		}
		#endregion
		
		#region Tasks, Startup and registry System Info
		
		/// <summary>
		/// Only one fill runs at a time: a live fill thread is aborted before the new one starts.
		/// </summary>
		void FillRegistryThreaded()
		{
			if (fillReg != null && fillReg.IsAlive) fillReg.Abort();
			fillReg = new Thread(FillRegistry);
			fillReg.Start();
		}

		/// <summary>
		/// Fills all Registry Information after reading them form the registry
		/// </summary>
		void FillRegistry()
		{
			// Page one (run, shell and tasks views) is filled before page two (proxy, dns and hj
			// views); an abort during page one leaves page two untouched.
			FillRegistryPage1();
			FillRegistryPage2();
		}

		void FillRegistryPage1()
		{
			// Each page clears only its own views, so a refresh does not empty the other page's
			// views before that page is refilled.
			DelegatesUI.LVClearItems(lv_run);
			DelegatesUI.LVClearItems(lv_shell);
			DelegatesUI.LVClearItems(lv_tasks);
			
			// Fill with registry Info
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Run", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run", null, lv_run);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Run", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Run", null, lv_run);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\RunOnce", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\RunOnce", null, lv_run);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\RunOnce", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\RunOnce", null, lv_run);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\RunServices", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\RunServices", null, lv_run);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\RunServices", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\RunServices", null, lv_run);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\RunOnceEx", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\RunOnceEx", null, lv_run);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\RunOnceEx", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\RunOnceEx", null, lv_run);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\RunServicesOnce", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\RunServicesOnce", null, lv_run);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\RunServicesOnce", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\RunServicesOnce", null, lv_run);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Policies\Explorer\Run", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Policies\Explorer\Run", null, lv_run);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Policies\Explorer\Run", null, lv_run);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Policies\Explorer\Run", null, lv_run);

			// Winlogon and Windows keys go to lv_shell, where only the shell, load and userinit
			// values are listed, from both the native and the Wow6432Node keys of both hives.
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion\Winlogon", new string[]{"shell", "load", "userinit"}, lv_shell);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Microsoft\Windows NT\CurrentVersion\Winlogon", new string[]{"shell", "load", "userinit"}, lv_shell);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows NT\CurrentVersion\Winlogon", new string[]{"shell", "load", "userinit"}, lv_shell);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Wow6432Node\Microsoft\Windows NT\CurrentVersion\Winlogon", new string[]{"shell", "load", "userinit"}, lv_shell);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion\Windows", new string[]{"shell", "load", "userinit"}, lv_shell);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Microsoft\Windows NT\CurrentVersion\Windows", new string[]{"shell", "load", "userinit"}, lv_shell);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Microsoft\Windows NT\CurrentVersion\Windows", new string[]{"shell", "load", "userinit"}, lv_shell);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Wow6432Node\Microsoft\Windows NT\CurrentVersion\Windows", new string[]{"shell", "load", "userinit"}, lv_shell);
			
			// startup & task scheduler
			EnumStartup(lv_tasks);
			// Startup files are added before tasks, so lv_tasks shows all light blue startup rows
			// first and then the light green task rows.
			EnumTasks(lv_tasks);
		}
		
		/// <summary>
		/// Lists every .lnk and .exe file in the current user's startup folder without filtering;
		/// the target column is empty when no target was resolved.
		/// </summary>
		void EnumStartup(ListView lv)
		{
			string startFolder = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
			List<FileEx> allStartups = new List<FileEx>();
			allStartups.AddRange(FileUtils.EnumFiles(startFolder, new string[] { ".lnk" }, false));
			allStartups.AddRange(FileUtils.EnumFiles(startFolder, new string[] { ".exe" }, false));
		
			foreach(FileEx startup in allStartups)
			{
				ListViewItem item = new ListViewItem(startup.f.Name, 0);
				item.SubItems.Add(startup.target == null ? "" : startup.target.FullName);
				item.SubItems.Add(RegMon.REGBOX_STARTUP);
				item.SubItems.Add(startup.f.FullName);
				item.BackColor = Color.LightBlue;
				
				DelegatesUI.LVAddItem(lv, item);
			}
		}
		
		/// <summary>
		/// Lists every scheduled task returned by TaskMon; tasks without a main action get an empty
		/// target column.
		/// </summary>
		void EnumTasks(ListView lv)
		{
			foreach(TaskEx task in TaskMon.GetTasks())
			{
				ListViewItem item = new ListViewItem(task.t.Name, 0);
				item.SubItems.Add(task.mainAction == null ? "" : task.mainAction.Path);
				item.SubItems.Add(RegMon.REGBOX_TASK);
				item.SubItems.Add(task.t.Path);
				
				item.BackColor = Color.LightGreen;
					
				DelegatesUI.LVAddItem(lv, item);
			}
		}

		/// <summary>
		/// Fills the hj, proxy and DNS views; each call keeps only the value names listed in its
		/// patterns array.
		/// </summary>
		void FillRegistryPage2()
		{
			DelegatesUI.LVClearItems(lv_proxy);
			DelegatesUI.LVClearItems(lv_dns);
			DelegatesUI.LVClearItems(lv_hj);

			// Shell open command keys keep only the value whose name is the empty string.
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Classes\pezfile\shell\open\command", new string[]{""}, lv_hj);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Classes\pezfile\shell\open\command", new string[]{""}, lv_hj);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Classes\.exe\shell\open\command", new string[]{""}, lv_hj);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Classes\.exe\shell\open\command", new string[]{""}, lv_hj);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Classes\.com\shell\open\command", new string[]{""}, lv_hj);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Classes\.com\shell\open\command", new string[]{""}, lv_hj);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Classes\comfile\shell\open\command", new string[]{""}, lv_hj);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Classes\comfile\shell\open\command", new string[]{""}, lv_hj);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Classes\exefile\shell\open\command", new string[]{""}, lv_hj);
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Classes\exefile\shell\open\command", new string[]{""}, lv_hj);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Clients\StartMenuInternet\FIREFOX.EXE\shell\open\command", new string[]{""}, lv_hj);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Clients\StartMenuInternet\FIREFOX.EXE\shell\safemode\command", new string[]{""}, lv_hj);

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Clients\StartMenuInternet\IEXPLORE.EXE\shell\open\command", new string[]{""}, lv_hj);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Clients\StartMenuInternet\Opera.exe\shell\open\command", new string[]{""}, lv_hj);

			// Policy values that restrict system tools are listed from both hives into the same
			// view as the command keys.
			AddRegValuesToLV(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", new string[]{"DisableTaskMgr","DisableRegistryTools","DisableCMD","NoFolderOptions","DisallowRun","NoDesktop"}, lv_hj);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Policies\System", new string[]{"DisableTaskMgr","DisableRegistryTools","DisableCMD","NoFolderOptions","DisallowRun","NoDesktop"}, lv_hj);

			// Proxy settings from both hives; names are matched ignoring case, so values named
			// ProxyServer and ProxyEnable are found.
			AddRegValuesToLV(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings", new string[]{"proxyserver", "proxyenable"}, lv_proxy);
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Internet Settings", new string[]{"proxyserver", "proxyenable"}, lv_proxy);

			// DNS servers are read from three control sets; for each one, the global Parameters
			// key is listed first, then every interface subkey under Interfaces with the same two
			// value names.
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\SYSTEM\ControlSet001\Services\Tcpip\Parameters", new string[]{"nameserver", "dhcpnameserver"}, lv_dns);
			RegistryKeyInfos dns = new RegistryKeyInfos(@"HKEY_LOCAL_MACHINE\SYSTEM\ControlSet001\Services\Tcpip\Parameters\Interfaces", false);
			if (dns != null)
			{
				foreach(string interfaceid in dns.subkeys)
				{
					// interfaceid is the subkey name, appended to the parent path to form the full
					// key path.
					AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\SYSTEM\ControlSet001\Services\Tcpip\Parameters\Interfaces\" + interfaceid, new string[]{"nameserver", "dhcpnameserver"}, lv_dns);
				}
			}
			
			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\SYSTEM\ControlSet002\Services\Tcpip\Parameters", new string[]{"nameserver", "dhcpnameserver"}, lv_dns);
			dns = new RegistryKeyInfos(@"HKEY_LOCAL_MACHINE\SYSTEM\ControlSet002\Services\Tcpip\Parameters\Interfaces", false);
			if (dns != null)
			{
				foreach(string interfaceid in dns.subkeys)
				{
					AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\SYSTEM\ControlSet002\Services\Tcpip\Parameters\Interfaces\" + interfaceid, new string[]{"nameserver", "dhcpnameserver"}, lv_dns);
				}
			}

			AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\SYSTEM\ControlSet003\Services\Tcpip\Parameters", new string[]{"nameserver", "dhcpnameserver"}, lv_dns);
			dns = new RegistryKeyInfos(@"HKEY_LOCAL_MACHINE\SYSTEM\ControlSet003\Services\Tcpip\Parameters\Interfaces", false);
			if (dns != null)
			{
				foreach(string interfaceid in dns.subkeys)
				{
					AddRegValuesToLV(@"HKEY_LOCAL_MACHINE\SYSTEM\ControlSet003\Services\Tcpip\Parameters\Interfaces\" + interfaceid, new string[]{"nameserver", "dhcpnameserver"}, lv_dns);
				}
			}
		}

		/// <summary>
		/// Adds one row per value of fullpath that passes the patterns filter (null keeps all,
		/// otherwise a case-insensitive name match) and colours each row by where its key lives.
		/// </summary>
		void AddRegValuesToLV(string fullpath, string[] patterns, ListView lv)
		{
			RegistryKeyInfos subkeyInfos = new RegistryKeyInfos(fullpath, false);
			if (subkeyInfos == null) return;

			foreach(RegistryValueInfos rvis in subkeyInfos.values)
			{
				if (patterns == null || patterns.Contains(rvis.name, StringComparer.OrdinalIgnoreCase))
				{					
					ListViewItem item = new ListViewItem(subkeyInfos.rootStr, 0);
					item.SubItems.Add(subkeyInfos.SubPath);
					item.SubItems.Add(rvis.name);
					item.SubItems.Add(rvis.GetStringifiedData());
					Color backcolor = Color.White;
					// Keys under a Wow6432Node segment get a light blue background; after
					// lowercasing, the match needs a backslash on both sides, which a SubPath such
					// as Software\Wow6432Node\Microsoft\... has.
					if (subkeyInfos.SubPath.ToLower().Contains("\\wow6432node\\"))
						backcolor = Color.LightBlue;
					Color fore = Color.Black;
					// Text is dark magenta only when rootStr equals HKEY_LOCAL_MACHINE exactly and
					// black otherwise, so a machine-wide Wow6432Node Run value shows magenta text
					// on light blue.
					if (subkeyInfos.rootStr == "HKEY_LOCAL_MACHINE")
						fore = Color.DarkMagenta;
					item.BackColor = backcolor;
					item.ForeColor = fore;
					
					DelegatesUI.LVAddItem(lv, item);
				}
			}
		}
		
		#endregion
	}
}
