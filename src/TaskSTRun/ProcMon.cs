/*
 * Keeps a Windows Forms list view and tree view of running processes in step with a polling
 * process watcher. The watcher, created in the constructor, calls back through static methods that
 * cast their context object back to this ProcMon instance. While the first scan runs, isInit makes
 * the add and remove callbacks return early. Once the scan ends, both views are rebuilt in full
 * from the watcher's process list and the process tree. After that, each new process is appended
 * to the list and placed under its parent's tree node, and each ended one is removed from both
 * views, with every UI change going through DelegatesUI.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Cryptography;

using System.Collections.Generic;
using System.Linq;

using SharpUtils;


namespace TaskSTRun
{
	public class Track
	{
		public float Ticks;
		public float Value;
	}
	
	public class ProcMon : IDisposable
	{
		/// <summary>
		/// Values match the order in which FillItemWithProcess adds sub-items, and PROC_PID=1 is
		/// the column used to find a process's row again.
		/// </summary>
		public enum ProcMonColumns {PROC_NAME=0, PROC_PID=1, PROC_PRIO=2, PROC_PATH=3,
		    PROC_SIZE=4, PROC_PAR_PID=5, PROC_PAR_NAME=6, PROC_DESCR=7, PROC_COMP=8,
		    PROC_ARCHI=9}
		public enum ModulesColumns {MOD_NAME=0, MOD_BASE=1, MOD_SIZE=2}
		public enum NetColumns {NET_PROTOCOL=0, NET_STATE=1, NET_LADDR=2, NET_RADDR=3,
		    NET_PROCNAME=4, NET_PROCPID=5}
		public enum SvcColumns {SVC_NAME=0, SVC_STATUS=1, SVC_START=2, SVC_PATH=3}
		public enum View {VIEW_LISTVIEW=0, VIEW_TREEVIEW=1}
		
		public Database db;
		
		public SharpUtils.ProcessWatcher watcher;
		private bool isInit; // if procmon init state is still running
		private ProcessTree tree;
		
		
		// references from the outside
		private ImageList imageList;
		private ListView lv;
		private TreeView tv;
		
		public ProcMon(ListView lview, TreeView tview, ImageList imlist)
		{
			tv = tview;
			lv = lview;
			imageList = imlist;
			tree = new SharpUtils.ProcessTree();
			
			db = new Database();
			
			// The watcher polls the process list every 500 ms.
			watcher = new SharpUtils.ProcessWatcher(OnNewProc, OnOldProc, BeforeFirstProc,
			                                        AfterFirstProc, this, 500, true);
		}
		
		public void Dispose()
		{
			watcher.Dispose();
		}
		
		public void InitListView()
		{
			DelegatesUI.LVClearItems(lv);
			DelegatesUI.LVSetImageList(lv, imageList, DelegatesUI.IML_TYPE.SMALL);
			DelegatesUI.LVSetImageList(lv, imageList, DelegatesUI.IML_TYPE.LARGE);
			// The image list is emptied so each row's icon can be re-added under its PID key
			// during the loop below.
			DelegatesUI.IMLClear(lv, imageList);
			
			DelegatesUI.LVBeginUpdate(lv);
			foreach(Process proc in watcher.processes) {
				ListViewItem item = FillItemWithProcess(proc);
				DelegatesUI.LVAddItem(lv, item);
			}
			DelegatesUI.LVEndUpdate(lv);
		}
		
		public void InitTreeView()
		{
			DelegatesUI.TVClearNodes(tv);
			DelegatesUI.TVSetImageList(tv, imageList, DelegatesUI.IML_TYPE.BASE);
			
			DelegatesUI.TVBeginUpdate(tv);
			// A null parent makes the children of the tree's root top-level nodes.
			TreePopulateNode(tv, null, tree.Root);
			DelegatesUI.TVEndUpdate(tv);
			
			DelegatesUI.TVExpand(tv);
			DelegatesUI.TVSort(tv);
		}
		
		// recursive function that builds the nodes for the treeview
		public void TreePopulateNode(TreeView tv, TreeNode root, ProcessTreeNode root_node)
		{
			// Depth-first: each child's node is attached before its own children are built beneath
			// it.
			foreach(ProcessTreeNode n in root_node.childs.Values) {
				TreeNode tn = FillNodeWithProcess(n.proc.proc);
				if(root == null) {
					DelegatesUI.TVAddNode(tv, tn);
				}
				else {
					DelegatesUI.TNAddNode(tv, root, tn);
				}
				TreePopulateNode(tv, tn, n);
			}
		}
		
		// proc watcher discovery callbacks
		private static void BeforeFirstProc(object ctx)
		{
		    ((ProcMon) ctx).BeforeFirstProcPriv();
		}
		private void BeforeFirstProcPriv()
		{
		    isInit = true;
		}
		
		private static void AfterFirstProc(object ctx)
		{
		    ((ProcMon) ctx).AfterFirstProcPriv();
		}
		private void AfterFirstProcPriv()
		{
		    isInit = false;
		    // Both views are rebuilt here because processes reported while isInit was set were
		    // skipped by AddNewProc.
		    InitListView();
		    InitTreeView();
		}
		
		private static void OnNewProc(Process p, object ctx)
		{
			((ProcMon)ctx).AddNewProc(p);
		}
		
		private void AddNewProc(Process p)
		{
			if(isInit) {
				return;
			}
			
			// add it to the lv (appends it)
			ListViewItem item = FillItemWithProcess(p);
			DelegatesUI.LVAddItem(lv, item);
			
			// add it to the tv
			Process parent = ProcessParent.Get(p);
			TreeNode node = FillNodeWithProcess(p);
			if(parent == null) {
				DelegatesUI.TVAddNode(tv, node);
			}
			else {
				// Node names hold the PID (see FillNodeWithProcess). If the parent has no node,
				// for instance because it has already ended, the new node goes to the top level.
				TreeNode[] nodes = DelegatesUI.TVSearch(tv, parent.Id.ToString(), true);
				if(nodes.Length > 0) {
					DelegatesUI.TNAddNode(tv, nodes[0], node);
				}
				else {
					DelegatesUI.TVAddNode(tv, node);
				}
			}
		}
		
		private static void OnOldProc(Process p, object ctx)
		{
			((ProcMon)ctx).RemoveOldProc(p);
		}
		
		private void RemoveOldProc(Process p)
		{
			if(isInit) {
				return;
			}
			
			// remove it from the lv
			ListViewItem item = DelegatesUI.LVGetItemByText(lv, (int)ProcMonColumns.PROC_PID, p.Id.ToString());
			if(item != null) {
				DelegatesUI.LVRemoveItem(lv, item);
			}
			
			// remove it from the tv
			TreeNode[] nodes = DelegatesUI.TVSearch(tv, p.Id.ToString(), true);
			if(nodes.Length > 0) {
				// Removing a node also removes its child nodes, so the children of an ended
				// process first move to the top of the tree, where processes without a parent go.
				foreach(TreeNode child in nodes[0].Nodes.Cast<TreeNode>().ToArray()) {
					DelegatesUI.TNRemove(tv, child);
					DelegatesUI.TVAddNode(tv, child);
				}
				DelegatesUI.TNRemove(tv, nodes[0]);
			}
		}
		
		public ListViewItem FillItemWithProcess(Process process)
		{
			ListViewItem item = new ListViewItem(process.ProcessName, 0);
			item.ForeColor = db.GetColorByProcess(process);
			
			String strProcPath = "--";
			
			item.SubItems.Add(process.Id.ToString());
			try {
				item.SubItems.Add(process.PriorityClass.ToString());
			}
			catch(Exception) {
				item.SubItems.Add("--");
			}
			try {
				strProcPath = FileUtils.ExpandPath(process.MainModule.FileName);
				item.SubItems.Add(strProcPath);
			}
			catch(Exception) {
				item.SubItems.Add("--");
			}
			try {
				// Bytes divided by 1000, so 2,500,000 bytes shows as 2500.
				item.SubItems.Add((process.WorkingSet64/1000).ToString());
			}
			catch(Exception) {
				item.SubItems.Add("--");
			}
			try {
				// A null parent makes parent.Id throw, which lands in the catch and adds two
				// placeholders.
				Process parent = ProcessParent.Get(process);
				// Both are read before either is added, so a parent that exits meanwhile adds none.
				item.SubItems.AddRange(new string[] { parent.Id.ToString(), parent.ProcessName });
			}
			catch(Exception) {
				item.SubItems.Add("--");
				item.SubItems.Add("--");
			}
			try {
				// Uses the path read above, which stays "--" when that read failed.
				FileVersionInfo version_info = FileVersionInfo.GetVersionInfo(strProcPath);
				item.SubItems.Add(version_info.FileDescription);
				item.SubItems.Add(version_info.CompanyName);
			}
			catch(Exception) {
				item.SubItems.Add("--");
				item.SubItems.Add("--");
			}
			try {
				// The icon is keyed by PID, the same key tree nodes use as ImageKey, so both views
				// show it. Any failure falls back to the default icon under the same key.
				DelegatesUI.IMLAdd(lv, imageList, process.Id.ToString(), FileUtils.ExtractIcon(strProcPath));
				item.ImageKey = process.Id.ToString();
			}
			catch(Exception) {
				DelegatesUI.IMLAdd(lv, imageList, process.Id.ToString(), FileUtils.GetDefaultIcon());
				item.ImageKey = process.Id.ToString();
			}
			// Last column, index 9 (PROC_ARCHI).
			item.SubItems.Add(ProcUtils.Is64BitsProcess(process.Id) ? "64 bits" : "32 bits");
			
			return item;
		}
		
		public TreeNode FillNodeWithProcess(Process process)
		{
			// Name carries the PID so TVSearch can find this node when the process or one of its
			// children changes.
			return new TreeNode {
					Name = process.Id.ToString(),
					Text = process.ProcessName,
					ForeColor = db.GetColorByProcess(process),
					ImageKey = process.Id.ToString(),
					SelectedImageKey = process.Id.ToString()};
		}
		
		/// <summary>
		/// In the list view every PID that has a row is selected and focused. In the tree view only
		/// the first PID is selected, and an empty list does nothing.
		/// </summary>
		public void SynchronizeViews(View view, List<string> PIDs)
		{
			if(view == View.VIEW_LISTVIEW) {
				foreach(string PID in PIDs) {
					ListViewItem item = DelegatesUI.LVGetItemByText(lv, (int)ProcMonColumns.PROC_PID, PID);
					if(item != null) {
						DelegatesUI.LVISetSelected(lv, item);
						DelegatesUI.LVIGiveFocus(lv, item);
					}
				}
			}
			else if(view == View.VIEW_TREEVIEW && PIDs.Count > 0) {
				TreeNode[] nodes = DelegatesUI.TVSearch(tv, PIDs[0], true);
				if(nodes.Length > 0) {
					DelegatesUI.TVSelectNode(tv, nodes[0]);
				}
			}
		}
		
		// show process properties
		public void ShowProcModules(int pid)
		{
			try {
				// Any exception, such as one from a PID that no longer exists, is swallowed, and
				// no window opens.
				Modules new_modules = new Modules(Process.GetProcessById(pid), ref db);
				new_modules.Show();
			}
			catch(Exception) {
			}
		}
		
		public void ShowProcMemory(int pid)
		{
			try {
				Memory new_memory = new Memory(Process.GetProcessById(pid));
				new_memory.Show();
			}
			catch(Exception) {
			}
		}
	}
}
