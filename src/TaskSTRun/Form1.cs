using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SharpUtils;

namespace TaskSTRun
{
	/// <summary>
	/// The main window: the live process list and tree (ProcMon), the autostart lists (RegMon) and
	/// the actions on them.
	/// </summary>
	public partial class Form1 : Form
	{
		private ProcMon procMon;
		private RegMon regMon;
		// Set while one process view is made to follow the other, so that it does not follow back.
		private bool synchronizing;

		public Form1()
		{
			InitializeComponent();
			// Where Windows offers to go on after an exception in a window's message handling, Mono
			// ends the program; its ListView throws one on a mouse hover while rows are added
			// between BeginUpdate and EndUpdate. Outside Windows the exception is written out and
			// the program goes on.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				Application.ThreadException -= WriteThreadException;
				Application.ThreadException += WriteThreadException;
			}
		}

		static void WriteThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Console.Error.WriteLine(e.Exception);
		}

		void Form1_Shown(object sender, EventArgs e)
		{
			// ProcMon and RegMon write to the lists from worker threads through DelegatesUI, so
			// the window's handle is created before they start.
			if (!this.IsHandleCreated)
				this.CreateHandle();
			// The lists on hidden tabs too: a list without a handle would be written from the
			// worker thread itself.
			foreach (ListView lv in new ListView[] { listViewAutostart, listViewRun, listViewShell, listViewTasks, listViewProxy, listViewDns, listViewHijack })
			{
				IntPtr handle = lv.Handle;
			}

			procMon = new ProcMon(listViewProcesses, treeViewProcesses, imageListProcesses);
			regMon = new RegMon(listViewRun, listViewShell, listViewTasks, listViewProxy, listViewDns, listViewHijack, listViewAutostart);
		}

		void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The other windows stop their own threads when they close.
			foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != this).ToList())
				f.Close();

			if (procMon != null)
				procMon.Dispose();
			if (regMon != null)
				regMon.Dispose();
		}

		#region Processes

		private List<string> SelectedPIDs()
		{
			List<string> pids = new List<string>();
			foreach (ListViewItem item in listViewProcesses.SelectedItems)
				pids.Add(item.SubItems[(int)ProcMon.ProcMonColumns.PROC_PID].Text);
			return pids;
		}

		void listViewProcesses_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (synchronizing || procMon == null)
				return;

			List<string> pids = SelectedPIDs();
			synchronizing = true;
			try
			{
				procMon.SynchronizeViews(ProcMon.View.VIEW_TREEVIEW, pids);
			}
			finally
			{
				synchronizing = false;
			}
			regMon.SearchAutoStartThreaded(pids);
		}

		void treeViewProcesses_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (synchronizing || procMon == null || e.Node == null)
				return;

			List<string> pids = new List<string> { e.Node.Name };
			synchronizing = true;
			try
			{
				listViewProcesses.SelectedItems.Clear();
				procMon.SynchronizeViews(ProcMon.View.VIEW_LISTVIEW, pids);
			}
			finally
			{
				synchronizing = false;
			}
			regMon.SearchAutoStartThreaded(pids);
		}

		void treeViewProcesses_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// A right click selects the node, so that the context menu acts on it.
			if (e.Button == MouseButtons.Right)
				treeViewProcesses.SelectedNode = e.Node;
		}

		/// <summary>
		/// The PID of the process the user points at: the tree's selected node when the context
		/// menu was opened on the tree, else the first selected row; -1 when there is none.
		/// </summary>
		private int PointedPID()
		{
			if (contextMenuProcesses.SourceControl == treeViewProcesses && treeViewProcesses.SelectedNode != null)
				return Convert.ToInt32(treeViewProcesses.SelectedNode.Name);
			List<string> pids = SelectedPIDs();
			return pids.Count > 0 ? Convert.ToInt32(pids[0]) : -1;
		}

		void modulesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int pid = PointedPID();
			if (pid != -1)
				procMon.ShowProcModules(pid);
		}

		void memoryToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int pid = PointedPID();
			if (pid != -1)
				procMon.ShowProcMemory(pid);
		}

		void listViewProcesses_DoubleClick(object sender, EventArgs e)
		{
			List<string> pids = SelectedPIDs();
			if (pids.Count > 0)
				procMon.ShowProcModules(Convert.ToInt32(pids[0]));
		}

		void treeViewProcesses_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			procMon.ShowProcModules(Convert.ToInt32(e.Node.Name));
		}

		#endregion

		#region Autostart lists

		/// <summary>
		/// A row's four cells in the order RegistryBoxItem.Delete reads them: root, key path, value
		/// name and data for a registry row; name, target, type tag and path for the others.
		/// </summary>
		internal static RegistryBoxItem BoxItemFromRow(ListViewItem row)
		{
			return new RegistryBoxItem {
				name = row.SubItems[0].Text,
				target = row.SubItems[1].Text,
				type = row.SubItems[2].Text,
				path = row.SubItems[3].Text };
		}

		void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ListView lv = contextMenuAutostart.SourceControl as ListView;
			if (lv == null || lv.SelectedItems.Count == 0)
				return;

			try
			{
				BoxItemFromRow(lv.SelectedItems[0]).Delete();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			regMon.Refresh();
			if (lv == listViewAutostart)
				regMon.SearchAutoStartThreaded(SelectedPIDs());
		}

		void refreshToolStripMenuItem_Click(object sender, EventArgs e)
		{
			regMon.Refresh();
		}

		#endregion

		void eulaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MessageBox.Show(Properties.Resources.eula_en, "EULA", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
