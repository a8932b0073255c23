/*
 * Shows the modules loaded by one process, the import-table entries of a chosen module, and a live
 * chart of the process's working set. When the form is shown, three background threads start.
 * FillModules fills the module list, PerfJob samples memory once a second into the plotter, and
 * IATThreadJob runs the PeParser hook check before publishing it in reader. Selecting a module
 * starts FillIAT on a fourth thread, which does nothing until reader is set. Closing the form
 * aborts whichever threads are still alive and disposes the plotter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GraphLib;
using SharpUtils;

namespace TaskSTRun
{
	public partial class Modules : Form
	{
		#region Private members
		
		/// <summary>
		/// The x axis always spans at least this many samples, so a few early samples are not
		/// stretched across the whole chart.
		/// </summary>
		private static int MinXSizePlotter = 30;
		/// <summary>
		/// Pause between samples in PerfJob, giving roughly one sample per second.
		/// </summary>
		private static int RefreshPlotterTimeMs = 1000;
		/// <summary>
		/// Above this count the plotter downsamples, e.g. 250 samples give a downsampling of 2.
		/// </summary>
		private static int MaxSamplesAtScreen = 100;
		
	    private Database db;
	    /// <summary>
	    /// PerfJob replaces this with a fresh Process for the same id on every sample, while the
	    /// other threads read it concurrently.
	    /// </summary>
	    private Process p;
	    /// <summary>
	    /// Both list views share this flag, and each header click flips it, so the sort direction
	    /// alternates across the two lists.
	    /// </summary>
	    private bool ascending = true;
	    /// <summary>
	    /// Stays null until the hook check has finished; FillIAT returns early while it is null.
	    /// </summary>
	    private PeParser reader;
	    private Thread IATThread;
	    private Thread PerfThread;
	    private Thread ModulesThread;
	    private Thread IATLoad;
	    /// <summary>
	    /// Gains one Track per sample for as long as the form is open and is never trimmed.
	    /// </summary>
	    private List<Track> ramUsage;
		
		#endregion
		
		public Modules(Process process, ref Database d)
		{
			InitializeComponent();
			p = process;
			db = d;
		}
		
		void Modules_Load(object sender, EventArgs e)
		{
			reader = null;
			ramUsage = new List<Track>();
			// The pid and name stay in the title; IATThreadJob later replaces the suffix with OK
			// or ERROR.
			this.Text = "---  [" + p.Id.ToString() + "] " + p.ProcessName + "  --- IAT NOT READY, WAIT...";
		}
		
		void Modules_Shown(object sender, EventArgs e)
		{
			// The background threads update controls, which needs a window handle, so one is
			// created before they start if needed.
			if (!this.IsHandleCreated)
        		this.CreateHandle();
			
			ModulesThread = new Thread(FillModules);
            ModulesThread.Start();

            PerfThread = new Thread(PerfJob);
            PerfThread.Start();
            
            IATThread = new Thread(IATThreadJob);
            IATThread.Start();
		}
		
		void Modules_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stops each live worker so none keeps writing to controls after the form closes; the
			// plotter is disposed only after its refreshing thread has been told to stop.
			if (IATLoad != null && IATLoad.IsAlive)
				IATLoad.Abort();
			
			if (ModulesThread != null && ModulesThread.IsAlive)
                ModulesThread.Abort();
            
            if (PerfThread != null && PerfThread.IsAlive)
                PerfThread.Abort();
            
            if (IATThread != null && IATThread.IsAlive)
                IATThread.Abort();
			
			display.Dispose();
		}
		
		void listViewModules_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection entry = listViewModules.SelectedItems;
			
			// SelectedIndexChanged also fires when the selection is cleared, which leaves nothing
			// to show.
			if (entry.Count <= 0)
				return;

			// The module name is read from the first column and passed to the new thread as its
			// start argument.
			string moduleName = DelegatesUI.LVIGetText(listViewModules, entry[0], (int)ModuleColumns.MOD_NAME);
			
			// Only one IAT fill runs at a time; the earlier one is stopped so its rows do not mix
			// with the newly selected module's. LVEndUpdate is called here because the aborted
			// thread may have stopped between its begin and end update calls.
			if (IATLoad != null && IATLoad.IsAlive)
			{
				IATLoad.Abort();
				DelegatesUI.LVEndUpdate(listViewIAT);
			}
			
			IATLoad = new Thread(FillIAT);
            IATLoad.Start(moduleName);
		}
				
		/// <summary>
		/// These values match the order in which the designer adds the module list's columns.
		/// </summary>
		public enum ModuleColumns
		{
			MOD_NAME 		= 0,
			MOD_BASE_ADDR 	= 1,
			MOD_ENTRY 		= 2,
			MOD_SIZE 		= 3,
			MOD_FILENAME	= 4,
			MOD_COMPANY		= 5,
			MOD_DESCRIPTION	= 6
		}
		
		/// <summary>
		/// Fills the ModuleList.
		/// </summary>
		public void FillModules()
		{
			// Debug mode is entered before reading the process's modules and left at the end. The
			// outer catch swallows failures such as an exited process, keeps the rows already
			// added and still ends the update.
			Process.EnterDebugMode();
			
			DelegatesUI.LVBeginUpdate(listViewModules);
			
			try
			{
				foreach(ProcessModule pModule in p.Modules)
				{
					ListViewItem item = new ListViewItem(pModule.ModuleName, 0);
					
					item.ForeColor = db.GetColorByProcessModule(pModule);
					// Addresses are written as "[0x…]" in hex, the columns that the sorter
					// registers as COL_HEXINTEGER.
					item.SubItems.Add("[0x" + pModule.BaseAddress.ToString("X") + "]");
					item.SubItems.Add("[0x" + pModule.EntryPointAddress.ToString("X") + "]");
					// Size in KB by integer division, e.g. 1,536,000 bytes gives 1500.
					item.SubItems.Add((pModule.ModuleMemorySize / 1024).ToString());
					item.SubItems.Add(FileUtils.ExpandPath(pModule.FileName));
					
					// If the version info cannot be read, both columns get "-", so every row still
					// has seven columns.
					try
					{
						FileVersionInfo infos = FileVersionInfo.GetVersionInfo(FileUtils.ExpandPath(pModule.FileName));
						item.SubItems.Add(infos.CompanyName);
						item.SubItems.Add(infos.FileDescription);
					}
					catch (Exception)
					{
						item.SubItems.Add("-");
						item.SubItems.Add("-");
					}
					
					DelegatesUI.LVAddItem(listViewModules, item);
				}
			}
			catch (Exception)
			{}
			
			DelegatesUI.LVEndUpdate(listViewModules);
			Process.LeaveDebugMode();
		}
		
		public void IATThreadJob()
		{
			try
            {
				// reader is set only once the check is done, so FillIAT never sees a half-checked one.
				PeParser checkedReader = new PeParser(p);
            	checkedReader.CheckHooks();
				reader = checkedReader;
				
            	DelegatesUI.FSetTitle(this, "---  [" + p.Id.ToString() + "] " + p.ProcessName + "  --- IAT OK");
            }
            catch (Exception)
            {
            	DelegatesUI.FSetTitle(this, "---  [" + p.Id.ToString() + "] " + p.ProcessName + "  --- IAT ERROR");
            }
		}

		/// <summary>
		/// Column order of the IAT list, matching the designer's three headers.
		/// </summary>
		public enum IATColumns
		{
			IAT_ADDR = 0, IAT_FUNC, IAT_MODULE
		}

		/// <summary>
		/// Fills the IAT of a particular module.
		/// </summary>
		public void FillIAT(object data)
		{
			// A module selected before the hook check finishes shows nothing; it must be selected
			// again once the title reads IAT OK.
			if (reader == null)
				return;
			
			// Once the process has exited its modules can no longer be read, and the list stays
			// as it is.
			ProcessModule module;
			try { module = PeParser.GetModuleByName((string)data, p); }
			catch(Exception) { return; }
			if (module == null)
				return;
			
			DelegatesUI.LVBeginUpdate(listViewIAT);
			DelegatesUI.LVClearItems(listViewIAT);
            
			// Keeps only the import-table entries whose module name matches the selected module,
			// ignoring case.
			foreach (DLLModule dllmodule in reader.iat.Modules)
			{
				if (dllmodule.Name.ToLower() != module.ModuleName.ToLower())
					continue;
				
				foreach (ExportFonction func in dllmodule.Exported)
				{
					if (string.IsNullOrEmpty(func.Name))
						continue;
					
					ListViewItem item = new ListViewItem("[0x" + func.Adress.ToString("X") + "]", 0);
					
					// Gray means not found, green clean, purple MOD_FAK_NOTFOUND. For MOD_FAK the
					// database colour is kept only if it is green or BlueViolet, else red. Any
					// other state keeps the default colour.
					switch (func.isFaked)
					{
						case PeParser.FakedState.MOD_NOTFOUND: 		item.ForeColor = Color.Gray; break;
						case PeParser.FakedState.MOD_CLEAN: 		item.ForeColor = Color.Green;break;
						case PeParser.FakedState.MOD_FAK_NOTFOUND: 	item.ForeColor = Color.Purple; break;
						case PeParser.FakedState.MOD_FAK: 			item.ForeColor = db.GetColorByProcessModule(func.ParentModule);
							if (item.ForeColor != Color.Green &&  item.ForeColor != Color.BlueViolet)
								item.ForeColor = Color.Red;
							break;
					}
					item.SubItems.Add(func.Name);
					item.SubItems.Add(func.ParentModule.FileName);

					DelegatesUI.LVAddItem(listViewIAT, item);
				}
			}
            
            DelegatesUI.LVEndUpdate(listViewIAT);
		}

		//Performance Counters
        public void PerfJob()
        {
            PlotterDelegates.PDSetSmooth(display, System.Drawing.Drawing2D.SmoothingMode.HighQuality);
            PlotterDelegates.PDClearDatas(display);

            DataSource ram = new DataSource();
            PlotterDelegates.PDAddDataSource(display, ram);

            // Fetching the process again gives a current WorkingSet64; if the process has already
            // exited, the thread ends before plotting anything.
            try { p = Process.GetProcessById(p.Id); }
            catch(Exception) { return; }
            
            ram.Name = "RAM Usage (Mb)";
            ram.OnRenderXAxisLabel += RenderXLabel;
            ram.AutoScaleY = true;
            
            // The y grid spacing is a fifth of the current working set in MB, e.g. 250 MB gives
            // 50, with 1 as the floor.
            int gridDistY = (int)(p.WorkingSet64 / (1024 * 1024)) / 5;
            ram.SetGridDistanceY(gridDistY > 0 ? gridDistY : 1);
            ram.SetDisplayRangeY(0, 100);
            
            ram.AutoScaleX = true;
            ram.GraphColor = Color.Green;
            ram.LineHeight = 5f;

            ram.Downsampling = 1;

            PlotterDelegates.PDSetCanMove(display, false);
            PlotterDelegates.PDSetHasBoundingBox(display, false);
            PlotterDelegates.PDSetPanelLayout(display, PlotterGraphPaneEx.LayoutMode.TILES_VER);
            PlotterDelegates.PDSetColor(display, PlotterDelegates.BACK_COLOR_TYPE.BACK_COLOR_TOP, Color.Black);
            PlotterDelegates.PDSetColor(display, PlotterDelegates.BACK_COLOR_TYPE.BACK_COLOR_BOTTOM, Color.DarkSlateGray);
            PlotterDelegates.PDSetGridDistanceX(display, 60);

            long start = DateTime.Now.Ticks;
            while (true)
            {
                // GetProcessById throws once the process has exited, which ends the sampling loop.
                try { p = Process.GetProcessById(p.Id); }
                catch (Exception) { break; }
                
                Track t = new Track();
                // DateTime ticks are 100 ns, so dividing by 10^7 gives seconds since start, e.g.
                // 25,000,000 ticks give 2.5.
                t.Ticks = (DateTime.Now.Ticks - start) / 10000000f;
                t.Value = p.WorkingSet64 / 1048576.0f;
                ramUsage.Add(t);
                
                // The x range is 0 up to the larger of MinXSizePlotter and the sample count.
                int displayMin = ramUsage.Count < MinXSizePlotter ? MinXSizePlotter : ramUsage.Count;
                PlotterDelegates.PDSetDisplayRange(display, PlotterDelegates.RANGE_TYPE.RANGE_X, 0, displayMin);
                
                ram.Length = ramUsage.Count;
                int downsampling = ramUsage.Count / MaxSamplesAtScreen;
                ram.Downsampling = downsampling > 0 ? downsampling : 1;
                
                // Length is set first because this writes the new sample into the last slot of
                // ram.Samples.
                UpdateDisplayPerfsRAM(ref ram, 0, t);
                PlotterDelegates.PDRefresh(display);
                
                Thread.Sleep(RefreshPlotterTimeMs);
            }
        }
        
        private string RenderXLabel(DataSource s, int idx)
        {
			// With AutoScaleX the label is the x value truncated to whole seconds; otherwise x is
			// divided by 200 and a quote mark is appended.
			if (s.AutoScaleX)
				return ((int)s.Samples[idx].x).ToString();
			else
            	return ((int)(s.Samples[idx].x / 200)).ToString() + "\"";
        }
        
        protected void UpdateDisplayPerfsRAM(ref DataSource src, int idx, Track tr)
        {
            src.Samples[src.Length - 1].x = tr.Ticks;
            src.Samples[src.Length - 1].y = tr.Value;
            // The y-label renderer is assigned again on every sample.
            src.OnRenderYAxisLabel = new DataSource.OnDrawYAxisLabelEvent(RenderYLabel);
        }
        
        private string RenderYLabel(DataSource s, float value)
        {
        	return string.Format("{0}", value);
        }

        /// <summary>
        /// Both lists share this handler, and a new sorter with that list's column types is built
        /// on each click.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
        	if (sender == listViewModules)
        	{
	            UISorting uiSort = new UISorting();
	            uiSort.RegisterIndex((int)ModuleColumns.MOD_NAME, UISorting.ColumnType.COL_STRING);
	            uiSort.RegisterIndex((int)ModuleColumns.MOD_BASE_ADDR, UISorting.ColumnType.COL_HEXINTEGER);
	            uiSort.RegisterIndex((int)ModuleColumns.MOD_ENTRY, UISorting.ColumnType.COL_HEXINTEGER);
	            uiSort.RegisterIndex((int)ModuleColumns.MOD_SIZE, UISorting.ColumnType.COL_INTEGER);
	            uiSort.RegisterIndex((int)ModuleColumns.MOD_FILENAME, UISorting.ColumnType.COL_STRING);
	            uiSort.RegisterIndex((int)ModuleColumns.MOD_COMPANY, UISorting.ColumnType.COL_STRING);
	            uiSort.RegisterIndex((int)ModuleColumns.MOD_DESCRIPTION, UISorting.ColumnType.COL_STRING);
	            uiSort.SetColumn(e.Column);
	            uiSort.SetAscending(ascending);
	            ascending = !ascending;
	            
        		listViewModules.ListViewItemSorter = uiSort;
        	}
        	else if (sender == listViewIAT)
        	{
                UISorting uiSort = new UISorting();
                uiSort.RegisterIndex((int)IATColumns.IAT_ADDR, UISorting.ColumnType.COL_HEXINTEGER);
                uiSort.RegisterIndex((int)IATColumns.IAT_FUNC, UISorting.ColumnType.COL_STRING);
                uiSort.RegisterIndex((int)IATColumns.IAT_MODULE, UISorting.ColumnType.COL_STRING);

                uiSort.SetColumn(e.Column);
                uiSort.SetAscending(ascending);
                ascending = !ascending;
                listViewIAT.ListViewItemSorter = uiSort;
        	}
        }
	}
}
