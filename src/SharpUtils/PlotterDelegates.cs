/*
 * Each change to a GraphLib PlotterDisplayEx comes as a pair of methods. A private underscore
 * method does the work. A public PD method checks InvokeRequired and either sends that work
 * through Control.Invoke, using the matching private delegate, or runs it directly. Invoke waits
 * until the display thread has run the work, so each change is in place when its PD method
 * returns. The two enums choose which background colour or which axis range a shared method sets.
 * Callers set the order of calls, because a Y range reaches only the data sources present when it
 * is set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GraphLib;

namespace SharpUtils
{
	/// <summary>
	/// The GraphLib display's calls, made safe from a worker thread in the same way as DelegatesUI:
	/// through Control.Invoke when the caller is not on the display's thread, directly otherwise.
	/// </summary>
	class PlotterDelegates
	{
		/// <summary>
		/// Chooses which end of the background gradient PDSetColor changes.
		/// </summary>
		public enum BACK_COLOR_TYPE
		{
			BACK_COLOR_TOP,
			BACK_COLOR_BOTTOM
		}

		/// <summary>
		/// Chooses the axis for PDSetDisplayRange; a Y range is held by each data source, not by
		/// the display.
		/// </summary>
		public enum RANGE_TYPE
		{
			RANGE_X,
			RANGE_Y
		}

		private static void _pdSetSmooth(PlotterDisplayEx pd, SmoothingMode mode) { pd.Smoothing = mode; }
		public static void PDSetSmooth(PlotterDisplayEx pd, SmoothingMode mode)
		{
			// The object[] must match _PDSetSmooth's parameters in order and type, or Invoke
			// throws at run time; the same holds for every PD method below.
			if (pd.InvokeRequired == true)
			{ pd.Invoke(new _PDSetSmooth(_pdSetSmooth), new object[] { pd, mode }); }
			else
			{ _pdSetSmooth(pd, mode); }
		}

		/// <summary>
		/// Removes every data source, and with them any Y range set through _pdSetDisplayRange, so
		/// sources added later do not inherit it.
		/// </summary>
		private static void _pdClearDatas(PlotterDisplayEx pd) { pd.DataSources.Clear(); }
		public static void PDClearDatas(PlotterDisplayEx pd)
		{
			if (pd.InvokeRequired == true)
			{ pd.Invoke(new _PDClearDatas(_pdClearDatas), new object[] { pd }); }
			else
			{ _pdClearDatas(pd); }
		}

		/// <summary>
		/// The new source gets a Y range from PDSetDisplayRange only if it is added before that
		/// call.
		/// </summary>
		private static void _pdAddDataSource(PlotterDisplayEx pd, DataSource src) { pd.DataSources.Add(src); }
		public static void PDAddDataSource(PlotterDisplayEx pd, DataSource src)
		{
			if (pd.InvokeRequired == true)
			{ pd.Invoke(new _PDAddDataSource(_pdAddDataSource), new object[] { pd, src }); }
			else
			{ _pdAddDataSource(pd, src); }
		}

		private static void _pdSetCanMove(PlotterDisplayEx pd, bool move) { pd.CanMove = move; }
		public static void PDSetCanMove(PlotterDisplayEx pd, bool move)
		{
			if (pd.InvokeRequired == true)
			{ pd.Invoke(new _PDSetCanMove(_pdSetCanMove), new object[] { pd, move }); }
			else
			{ _pdSetCanMove(pd, move); }
		}

		private static void _pdSetHasBoundingBox(PlotterDisplayEx pd, bool box) { pd.HasBoundingBox = box; }
		public static void PDSetHasBoundingBox(PlotterDisplayEx pd, bool box)
		{
			if (pd.InvokeRequired == true)
			{ pd.Invoke(new _PDSetHasBoundingBox(_pdSetHasBoundingBox), new object[] { pd, box }); }
			else
			{ _pdSetHasBoundingBox(pd, box); }
		}

		private static void _pdSetPanelLayout(PlotterDisplayEx pd, PlotterGraphPaneEx.LayoutMode layout) { pd.PanelLayout = layout; }
		public static void PDSetPanelLayout(PlotterDisplayEx pd, PlotterGraphPaneEx.LayoutMode layout)
		{
			if (pd.InvokeRequired == true)
			{ pd.Invoke(new _PDSetPanelLayout(_pdSetPanelLayout), new object[] { pd, layout }); }
			else
			{ _pdSetPanelLayout(pd, layout); }
		}

		/// <summary>
		/// The background is a gradient from the top colour to the bottom one.
		/// </summary>
		private static void _pdSetColor(PlotterDisplayEx pd, BACK_COLOR_TYPE type, Color color)
		{
			// A value that is neither enum member matches no case and changes nothing.
			switch (type)
			{
				case BACK_COLOR_TYPE.BACK_COLOR_TOP:
					pd.BackgroundColorTop = color;
					break;
				case BACK_COLOR_TYPE.BACK_COLOR_BOTTOM:
					pd.BackgroundColorBot = color;
					break;
			}
		}
		public static void PDSetColor(PlotterDisplayEx pd, BACK_COLOR_TYPE type, Color color)
		{
			if (pd.InvokeRequired == true)
			{ pd.Invoke(new _PDSetColor(_pdSetColor), new object[] { pd, type, color }); }
			else
			{ _pdSetColor(pd, type, color); }
		}

		private static void _pdSetGridDistanceX(PlotterDisplayEx pd, float distance) { pd.SetGridDistanceX(distance); }
		public static void PDSetGridDistanceX(PlotterDisplayEx pd, float distance)
		{
			if (pd.InvokeRequired == true)
			{ pd.Invoke(new _PDSetGridDistanceX(_pdSetGridDistanceX), new object[] { pd, distance }); }
			else
			{ _pdSetGridDistanceX(pd, distance); }
		}

		/// <summary>
		/// The X range is the display's; a Y range applies to each of its data sources.
		/// </summary>
		private static void _pdSetDisplayRange(PlotterDisplayEx pd, RANGE_TYPE type, float min, float max)
		{
			// With RANGE_Y and no data sources, nothing changes. For example, if sources A and B
			// are present, (RANGE_Y, 0, 100) sets both to 0–100, and a source C added afterwards
			// keeps its own range.
			switch (type)
			{
				case RANGE_TYPE.RANGE_X:
					pd.SetDisplayRangeX(min, max);
					break;
				case RANGE_TYPE.RANGE_Y:
					// All PD calls from other threads run on the display thread too, so none of
					// them can add or clear sources while this loop runs.
					foreach (DataSource src in pd.DataSources)
						src.SetDisplayRangeY(min, max);
					break;
			}
		}
		public static void PDSetDisplayRange(PlotterDisplayEx pd, RANGE_TYPE type, float min, float max)
		{
			// min and max are passed on unchecked; nothing here requires min to be below max.
			if (pd.InvokeRequired == true)
			{ pd.Invoke(new _PDSetDisplayRange(_pdSetDisplayRange), new object[] { pd, type, min, max }); }
			else
			{ _pdSetDisplayRange(pd, type, min, max); }
		}

		/// <summary>
		/// Repaints the display, so it shows the settings applied before this call.
		/// </summary>
		private static void _pdRefresh(PlotterDisplayEx pd) { pd.Refresh(); }
		public static void PDRefresh(PlotterDisplayEx pd)
		{
			if (pd.InvokeRequired == true)
			{ pd.Invoke(new _PDRefresh(_pdRefresh), new object[] { pd }); }
			else
			{ _pdRefresh(pd); }
		}

		/* Delegates */
		private delegate void _PDAddDataSource(PlotterDisplayEx pd, DataSource src);
		/// <summary>
		/// Each delegate mirrors its underscore method's signature. Changing a method's parameters
		/// means changing its delegate and the object[] in its PD method as well.
		/// </summary>
		private delegate void _PDClearDatas(PlotterDisplayEx pd);
		private delegate void _PDRefresh(PlotterDisplayEx pd);
		private delegate void _PDSetCanMove(PlotterDisplayEx pd, bool move);
		private delegate void _PDSetColor(PlotterDisplayEx pd, BACK_COLOR_TYPE type, Color color);
		private delegate void _PDSetDisplayRange(PlotterDisplayEx pd, RANGE_TYPE type, float min, float max);
		private delegate void _PDSetGridDistanceX(PlotterDisplayEx pd, float distance);
		private delegate void _PDSetHasBoundingBox(PlotterDisplayEx pd, bool box);
		private delegate void _PDSetPanelLayout(PlotterDisplayEx pd, PlotterGraphPaneEx.LayoutMode layout);
		private delegate void _PDSetSmooth(PlotterDisplayEx pd, SmoothingMode mode);
	}
}
