using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The windows are pumped on the test's own thread: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TaskSTRun.Tests
{
	/// <summary>
	/// Pumps the message loop of the test's thread, as the program's own loop would.
	/// </summary>
	static class UI
	{
		public static bool PumpUntil(Func<bool> done, int timeoutMs = 15000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.ElapsedMilliseconds > timeoutMs)
					return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		public static T OpenForm<T>() where T : Form
		{
			return Application.OpenForms.OfType<T>().LastOrDefault();
		}

		public static ListViewItem RowOf(ListView lv, int pid)
		{
			return lv.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems.Count > 1 && i.SubItems[1].Text == pid.ToString());
		}
	}
}
