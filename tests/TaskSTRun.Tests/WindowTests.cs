/*
 * Integration tests that open the real main window on the test thread and drive it as a user
 * would: they pump the message loop through the UI helper until rows appear, select rows, click
 * context menu items and read controls found by name. Private members, the column-click handler
 * and the graph field, are reached through reflection. Dispose closes every open form after each
 * test and pumps until they are gone.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GraphLib;
using Xunit;

namespace TaskSTRun.Tests
{
	/// <summary>
	/// What each window does, through the windows and classes as the program joins them.
	/// </summary>
	public class WindowTests : IDisposable
	{
		private Form1 main;
		private ListView processes;
		private TreeView tree;
		private readonly int self = Process.GetCurrentProcess().Id;

		/// <summary>
		/// Each window test calls this first; it waits up to the helper's default 15 seconds for
		/// the row of the test's own process.
		/// </summary>
		private void OpenMainWindow()
		{
			main = new Form1();
			main.Show();
			processes = UI.Find<ListView>(main, "listViewProcesses");
			tree = UI.Find<TreeView>(main, "treeViewProcesses");
			Assert.True(UI.PumpUntil(() => UI.RowOf(processes, self) != null));
		}

		public void Dispose()
		{
			// The forms are copied to a list first, because closing one changes OpenForms while it
			// is being enumerated; the result of the wait is ignored.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				f.Close();
			UI.PumpUntil(() => Application.OpenForms.Count == 0, 2000);
		}

		[Fact]
		public void MainWindowListsOwnProcessInGreen()
		{
			OpenMainWindow();
			ListViewItem row = UI.RowOf(processes, self);
			Assert.Equal(Process.GetCurrentProcess().ProcessName, row.Text);
			Assert.Equal(Color.Green, row.ForeColor);
		}

		[Fact]
		public void LiveListAndTreeFollowAStartedAndEndedProcess()
		{
			OpenMainWindow();
			using (Process child = Process.Start("sleep", "30"))
			{
				Assert.True(UI.PumpUntil(() => UI.RowOf(processes, child.Id) != null && tree.Nodes.Find(child.Id.ToString(), true).Length == 1));
				// The probe row has a single cell, so RowOf never matches it; it must still be in
				// the list at the end, which fails if the list is cleared and refilled.
				ListViewItem probe = processes.Items.Insert(0, child.Id + "_probe");
				child.Kill();
				// Both the list row and the tree node must go once the child has ended.
				Assert.True(UI.PumpUntil(() => UI.RowOf(processes, child.Id) == null && tree.Nodes.Find(child.Id.ToString(), true).Length == 0));
				Assert.Contains(probe, processes.Items.Cast<ListViewItem>());
			}
		}

		[Fact]
		public void SelectingARowSelectsItsTreeNode()
		{
			OpenMainWindow();
			Assert.True(UI.PumpUntil(() => tree.Nodes.Find(self.ToString(), true).Length == 1));
			// Selecting the row should make the main window select the tree node named by the same
			// id.
			UI.RowOf(processes, self).Selected = true;
			Assert.True(UI.PumpUntil(() => tree.SelectedNode != null));
			Assert.Equal(self.ToString(), tree.SelectedNode.Name);
		}

		private T OpenFromProcessMenu<T>(string menuItem) where T : Form
		{
			OpenMainWindow();
			UI.RowOf(processes, self).Selected = true;
			// Items is indexed by the menu item's Name; OpenForm then takes the most recently
			// opened form of that type.
			processes.ContextMenuStrip.Items[menuItem].PerformClick();
			T window = UI.OpenForm<T>();
			Assert.NotNull(window);
			return window;
		}

		[Fact]
		public void ModulesWindowListsModulesAndSortsBySize()
		{
			Modules modules = OpenFromProcessMenu<Modules>("modulesToolStripMenuItem");
			ListView list = UI.Find<ListView>(modules, "listViewModules");
			// Waits for loading: more than one module row and a title ending in one of the two IAT
			// results.
			Assert.True(UI.PumpUntil(() => list.Items.Count > 1 && (modules.Text.EndsWith("IAT ERROR") || modules.Text.EndsWith("IAT OK"))));
			Assert.All(list.Items.Cast<ListViewItem>(), row => Assert.Equal(7, row.SubItems.Count));
			Assert.EndsWith(Environment.OSVersion.Platform == PlatformID.Win32NT ? "IAT OK" : "IAT ERROR", modules.Text);

			// Invoking the protected OnColumnClick raises ColumnClick as a click on the size
			// header would; after one click the sizes in column 3 are expected in ascending order.
			typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic)
			                .Invoke(list, new object[] { new ColumnClickEventArgs((int)Modules.ModuleColumns.MOD_SIZE) });
			int[] sizes = list.Items.Cast<ListViewItem>().Select(i => int.Parse(i.SubItems[3].Text)).ToArray();
			Assert.Equal(sizes.OrderBy(s => s), sizes);
		}

		[Fact]
		public void RamGraphGetsSamplesWhileModulesIsOpen()
		{
			Modules modules = OpenFromProcessMenu<Modules>("modulesToolStripMenuItem");
			// display is a private field of Modules; the graph is expected to get one data source
			// whose sample count keeps growing while the window stays open.
			PlotterDisplayEx display = (PlotterDisplayEx)typeof(Modules).GetField("display", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(modules);
			Assert.True(UI.PumpUntil(() => display.DataSources.Count == 1 && display.DataSources[0].Length >= 1));
			int first = display.DataSources[0].Length;
			Assert.True(UI.PumpUntil(() => display.DataSources[0].Length > first));
		}

		[Fact]
		public void MemoryWindowListsTheWorkingSet()
		{
			Memory memory = OpenFromProcessMenu<Memory>("memoryToolStripMenuItem");
			ListView list = UI.Find<ListView>(memory, "listViewMemory");
			// Single also checks that exactly one Working set row exists.
			ListViewItem row = list.Items.Cast<ListViewItem>().Single(i => i.Text == "Working set");
			Assert.True(long.Parse(row.SubItems[1].Text) > 0);
			Assert.Contains("[" + self + "]", memory.Text);
		}

		[Fact]
		public void DeleteRemovesAStartupFile()
		{
			string file = Path.GetTempFileName();
			// The row is built by hand with the kind in column 2 and the path in column 3, so no
			// window is opened; GetTempFileName has already created the file.
			ListViewItem row = new ListViewItem(new[] { Path.GetFileName(file), "", RegMon.REGBOX_STARTUP, file });
			Form1.BoxItemFromRow(row).Delete();
			Assert.False(File.Exists(file));
		}

		[Fact]
		public void EulaTextIsThere()
		{
			Assert.Contains("warranty", Properties.Resources.eula_en);
		}
	}
}
