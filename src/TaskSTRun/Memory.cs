using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace TaskSTRun
{
	/// <summary>
	/// The memory figures of one process, as they are when the window opens.
	/// </summary>
	public partial class Memory : Form
	{
		private Process p;

		public Memory(Process process)
		{
			InitializeComponent();
			p = process;
		}

		void Memory_Load(object sender, EventArgs e)
		{
			this.Text = "---  [" + p.Id.ToString() + "] " + p.ProcessName + "  --- MEMORY";

			AddFigure("Working set", () => p.WorkingSet64);
			AddFigure("Peak working set", () => p.PeakWorkingSet64);
			AddFigure("Private bytes", () => p.PrivateMemorySize64);
			AddFigure("Virtual size", () => p.VirtualMemorySize64);
			AddFigure("Peak virtual size", () => p.PeakVirtualMemorySize64);
			AddFigure("Paged memory", () => p.PagedMemorySize64);
			AddFigure("Paged system memory", () => p.PagedSystemMemorySize64);
			AddFigure("Non-paged system memory", () => p.NonpagedSystemMemorySize64);
		}

		/// <summary>
		/// One row, in KB; "--" when the figure cannot be read.
		/// </summary>
		private void AddFigure(string name, Func<long> figure)
		{
			ListViewItem item = new ListViewItem(name, 0);
			try
			{
				item.SubItems.Add((figure() / 1024).ToString());
			}
			catch (Exception)
			{
				item.SubItems.Add("--");
			}
			listViewMemory.Items.Add(item);
		}
	}
}
