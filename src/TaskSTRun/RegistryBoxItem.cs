/*
 * Removes or neutralizes one autostart entry, choosing the action from its type and location.
 * Scheduled tasks are deleted, startup files removed, services set to disabled, and registry
 * values deleted or reset to a default. For browser open commands, the Program Files folder is
 * searched for the browser's executable to rebuild the command. Errors in the task, startup-file,
 * Run-key and Winlogon branches are shown in a message box instead of being thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SharpUtils;
using Microsoft.Win32.TaskScheduler;

namespace TaskSTRun
{
	public class RegistryBoxItem
	{
		/// <summary>
		/// For registry entries, name and target are joined with a backslash to form the key path.
		/// For tasks and services, name is the task or service name.
		/// </summary>
		public string name;
		public string target;
		/// <summary>
		/// Holds either one of the RegMon box constants or, for registry entries, the value name to
		/// delete or reset.
		/// </summary>
		public string type;
		public string path;
		
		
		public void Delete()
		{
			if (this.type == RegMon.REGBOX_TASK)
			{
				string path = this.path;
				// Cuts the path back to its parent folder and keeps the trailing backslash, so
				// "\Folder\MyTask" becomes "\Folder\".
				int idx = this.path.LastIndexOf("\\");
				if (idx != -1)
					path = this.path.Substring(0, idx+1);
				try{
					TaskMon.DeleteTask(path, this.name);
				}catch(Exception e){
					MessageBox.Show(e.Message);
				}
				
			}else if (this.type == RegMon.REGBOX_STARTUP)
			{
				try{
					File.Delete(this.path);
				}catch(Exception e){
					MessageBox.Show(e.Message);
				}
			}else if (this.type == RegMon.REGBOX_SERVICE)
			{
				ServiceController srv = new ServiceController(this.name, ".");
				// Changes the start mode only when the service is not already disabled.
				if (srv.StartMode != ServiceManager.StartEnum.START_DISABLED)
					srv.StartMode = ServiceManager.StartEnum.START_DISABLED;
	        
			}else{
				RegistryKeyInfos ri = new RegistryKeyInfos(this.name + "\\" + this.target, false);
				// Values under Run-style keys are simply deleted.
				if (ri.SubPath.EndsWith(@"\Run", StringComparison.OrdinalIgnoreCase) ||
				    ri.SubPath.EndsWith(@"\RunOnce", StringComparison.OrdinalIgnoreCase) ||
				    ri.SubPath.EndsWith(@"\RunServices", StringComparison.OrdinalIgnoreCase) ||
				    ri.SubPath.EndsWith(@"\RunOnceEx", StringComparison.OrdinalIgnoreCase) ||
				    ri.SubPath.EndsWith(@"\RunServicesOnce", StringComparison.OrdinalIgnoreCase))
				{
					try{
					    ri.DeleteValue(this.type);
					}catch(Exception e){
						MessageBox.Show(e.Message);
					}
				}else if(ri.SubPath.EndsWith(@"\CurrentVersion\Winlogon", StringComparison.OrdinalIgnoreCase) ||
				         ri.SubPath.EndsWith(@"\CurrentVersion\Windows", StringComparison.OrdinalIgnoreCase))
				{
					try{
						// Shell and userinit are reset to defaults instead of being deleted,
						// because removing them would change logon. Value names other than these
						// three are left as they are.
						if (this.type.Equals("shell", StringComparison.OrdinalIgnoreCase))
						{
							ri.SetValue(this.type, "Explorer.exe");
						}else if(this.type.Equals("userinit", StringComparison.OrdinalIgnoreCase)){
							ri.SetValue(this.type, Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\userinit.exe,");
						}else if(this.type.Equals("load", StringComparison.OrdinalIgnoreCase)){
							ri.DeleteValue(this.type);
						}
					}catch(Exception e){
						MessageBox.Show(e.Message);
					}
				}else if(ri.SubPath.EndsWith(@"\shell\open\command", StringComparison.OrdinalIgnoreCase) ||
				         ri.SubPath.EndsWith(@"\shell\safemode\command", StringComparison.OrdinalIgnoreCase))
				{
					// Browser commands are rebuilt from the located executable. If the executable
					// is not found, the value stays unchanged.
					if (ri.SubPath.ToLower().Contains(@"\StartMenuInternet\".ToLower()))
					{
						string newValue = "", args = "";
						if (target.ToLower().Contains(@"\FIREFOX.EXE\shell\open\".ToLower()))
						{
							newValue = GetProgFileFolderByRootPattern("firefox", "firefox.exe");
						} else if (target.ToLower().Contains(@"\FIREFOX.EXE\shell\safemode\".ToLower()))
						{
							newValue = GetProgFileFolderByRootPattern("firefox", "firefox.exe");
							args = " -safe-mode";
						} else if (target.ToLower().Contains(@"\IEXPLORE.EXE\shell\open\".ToLower()))
						{
							newValue = GetProgFileFolderByRootPattern("internet explorer", "iexplore.exe");
						}else if (target.ToLower().Contains(@"\Opera.exe\shell\open\".ToLower()))
						{
							newValue = GetProgFileFolderByRootPattern("opera", "opera.exe");
						}
						if (!string.IsNullOrEmpty(newValue))
							ri.SetValue(this.type, "\"" + newValue + "\"" + args);
					}else{
						// Other open commands are reset to launch the opened file with its
						// arguments.
						ri.SetValue(this.type, "\"%1\" %*");
					}
				}else if (target.EndsWith(@"\Internet Settings", StringComparison.OrdinalIgnoreCase))
				{
					if (this.type.Equals("proxyserver", StringComparison.OrdinalIgnoreCase))
					{
						ri.DeleteValue(this.type);
					}else if (this.type.Equals("proxyenable", StringComparison.OrdinalIgnoreCase))
					{
						// The proxy is turned off by setting this value to 0 instead of deleting
						// it.
						ri.SetValue(this.type, 0);
					}
				} else {
					if (this.target.ToLower().Contains(@"\tcpip\parameters".ToLower()))
					{
						// Because Microsoft doesn't know how to manage duplicate value names !
						ri.SetValue(this.type, "");
					}else{
						ri.DeleteValue(this.type);
					}
				}
			}
		}
		
		/// <summary>
		/// Searches only the first Program Files subfolder whose path contains the pattern,
		/// ignoring case. Returns an empty string when no folder matches.
		/// </summary>
		static string GetProgFileFolderByRootPattern(string pathToFind, string exeToFind)
		{
			DirectoryInfo di = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
			foreach(DirectoryInfo dir in di.GetDirectories())
			{
				if (dir.FullName.ToLower().Contains(pathToFind.ToLower()))
				{
					return GetBinaryPathByRootRecur(dir, exeToFind);
				}
			}
			return "";
		}
		
		/// <summary>
		/// Searches depth-first. Files in the current folder are checked before subfolders, and the
		/// first name containing exeToFind wins.
		/// </summary>
		static string GetBinaryPathByRootRecur(DirectoryInfo diInit, string exeToFind)
		{
			foreach(FileInfo sub in diInit.GetFiles())
			{
				if (sub.Name.ToLower().Contains(exeToFind.ToLower()))
				{
					return sub.FullName;
				}
			}
			
			foreach(DirectoryInfo dir in diInit.GetDirectories())
			{
				string path = GetBinaryPathByRootRecur(dir, exeToFind);
				if (!string.IsNullOrEmpty(path))
					return path;
			}
			return "";
		}
	}
}
