/*
 * Lets any thread read and change WinForms controls through static helpers. Each public wrapper
 * checks InvokeRequired on a control; if the caller is on another thread, it hands the matching
 * private worker to Control.Invoke through a private delegate type, and otherwise it calls the
 * worker directly. Invoke blocks the caller until the UI thread has run the worker, and it passes
 * the worker's return value back, which is how the getters work. Tree nodes, list items, sub
 * items, image lists and status labels are not controls, so their wrappers take a separate control
 * that is used only for the thread check. Tree lookup by path splits a slash-separated string and
 * walks the nodes level by level by Name, optionally creating missing levels.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SharpUtils
{
	/// <summary>
	/// Has no fields or state. Each feature is a pair: a private worker that touches the control,
	/// and a public wrapper that decides on which thread the worker runs.
	/// </summary>
	class DelegatesUI
	{
		private static void _tvBeginUpdate(TreeView tv) { tv.BeginUpdate(); }
		/// <summary>
		/// Pair this with TVEndUpdate on the same tree. Repainting stays suspended between the two
		/// calls, so adding many nodes does not redraw after each one.
		/// </summary>
		public static void TVBeginUpdate(TreeView tv)
		{
			//TreeView is a special case, since the Begin/EndUpdate method is needed in order to handle better the flickering while inserting multiple TreeNodes.

			if (tv.InvokeRequired == true)
			{ tv.Invoke(new _TVBeginUpdate(_tvBeginUpdate), new object[] { tv }); }
			else
			{ _tvBeginUpdate(tv); }
		}

		private static void _tvEndUpdate(TreeView tv) { tv.EndUpdate(); }
		public static void TVEndUpdate(TreeView tv)
		{
			//TreeView is a special case, since the Begin/EndUpdate method is needed in order to handle better the flickering while inserting multiple TreeNodes.

			if (tv.InvokeRequired == true)
			{ tv.Invoke(new _TVEndUpdate(_tvEndUpdate), new object[] { tv }); }
			else
			{ _tvEndUpdate(tv); }
		}

		private static void _tvClearNodes(TreeView tv) { tv.Nodes.Clear(); }
		/// <summary>
		/// Clearing the root collection also drops every descendant, because child nodes live
		/// inside their parents.
		/// </summary>
		public static void TVClearNodes(TreeView tv)
		{
			if (tv.InvokeRequired == true)
			{
				tv.Invoke(new _TVClearNodes(_tvClearNodes), new object[] { tv });
			}
			else
			{
				_tvClearNodes(tv);
			}
		}

		private static void _tvExpand(TreeView tv) { tv.ExpandAll(); }
		/// <summary>
		/// ExpandAll opens nodes at every depth, not only the top level.
		/// </summary>
		public static void TVExpand(TreeView tv)
		{
			if (tv.InvokeRequired == true)
			{
				tv.Invoke(new _TVExpand(_tvExpand), new object[] { tv });
			}
			else
			{
				_tvExpand(tv);
			}
		}

		/// <summary>
		/// TreeView.Sort uses the tree's TreeViewNodeSorter if one is set, and otherwise orders
		/// sibling nodes by Text.
		/// </summary>
		private static void _tvSort(TreeView tv) { tv.Sort(); }
		public static void TVSort(TreeView tv)
		{
			if (tv.InvokeRequired == true)
			{
				tv.Invoke(new _TVSort(_tvSort), new object[] { tv });
			}
			else
			{
				_tvSort(tv);
			}
		}

		/// <summary>
		/// Shared by the tree and list helpers. The tree worker honours only BASE and STATE, and
		/// the list worker honours only SMALL, LARGE and STATE; any other value matches no case and
		/// is silently ignored.
		/// </summary>
		public enum IML_TYPE
		{
			BASE,
			SMALL,
			LARGE,
			STATE
		}
		/// <summary>
		/// For example, passing SMALL for a TreeView falls through the switch and leaves both image
		/// lists unchanged.
		/// </summary>
		private static void _tvSetImageList(TreeView tv, ImageList iml, IML_TYPE type)
		{
			switch (type)
			{
				case IML_TYPE.BASE:
					tv.ImageList = iml;
					break;
				case IML_TYPE.STATE:
					tv.StateImageList = iml;
					break;
			}
		}
		public static void TVSetImageList(TreeView tv, ImageList iml, IML_TYPE type)
		{
			if (tv.InvokeRequired == true)
				tv.Invoke(new _TVSetImageList(_tvSetImageList), new object[] { tv, iml, type });
			else
				_tvSetImageList(tv, iml, type);
		}
		/// <summary>
		/// Returns the node at the end of the path and creates any level that does not exist. Each
		/// new node gets the segment as both Name and Text, and image_key as both its normal and
		/// selected image. For example, "a/b\c" on an empty tree builds a → b → c and returns c.
		/// </summary>
		public static TreeNode TVCreatePath(TreeView tv, string path, string image_key)
		{
			if (tv.InvokeRequired == true)
			{
				// Invoke returns object, so the result is cast back to TreeNode; a null result
				// stays null.
				return (TreeNode)tv.Invoke(new _TVSearchByPath(TVSearchByPath), new object[] { tv, path, true, image_key });
			}
			else
			{
				return TVSearchByPath(tv, path, true, image_key);
			}
		}
		/// <summary>
		/// The same walk without creation. It returns null as soon as one segment has no node with
		/// that Name at its level.
		/// </summary>
		public static TreeNode TVSearchPath(TreeView tv, string path)
		{
			if (tv.InvokeRequired == true)
			{
				return (TreeNode)tv.Invoke(new _TVSearchByPath(TVSearchByPath), new object[] { tv, path, false, "" });
			}
			else
			{
				return TVSearchByPath(tv, path, false, "");
			}
		}
		/// <summary>
		/// Both '\' and '/' separate segments, so "a/b" and "a\b" address the same node. Matching
		/// is by node Name, not by displayed Text.
		/// </summary>
		private static TreeNode TVSearchByPath(TreeView tv, string path, bool create_path, string image_key)
		{
			string[] list = path.Split('\\', '/');
			if (list.Length == 0) { return null; }
			// The walk starts with segment 0 against the tree's top-level collection.
			return TNSearchByPath(ref list, 0, tv.Nodes, create_path, image_key);
		}
		/// <summary>
		/// Recursive step. It looks up segment list_index by Name in tnc only, not in deeper
		/// levels, and then descends into each match. When several siblings share a Name, the
		/// matches are tried in order and the first one that completes the path wins. For example,
		/// with two "a" nodes where only the second has a child "b", searching "a/b" returns the
		/// second one's "b". In create mode, the first "a" gets a new "b" instead, because the
		/// recursion creates what it does not find.
		/// </summary>
		private static TreeNode TNSearchByPath(ref string[] list, int list_index, TreeNodeCollection tnc, bool create_path, string image_key)
		{
			string name = list[list_index];
			// Find returns an array, which is copied into a list so that a node created just below
			// can be appended and walked like a found one.
			List<TreeNode> nodes_found = new List<TreeNode>(tnc.Find(name, false));
			if (nodes_found.Count == 0)
			{
				// In search mode, a missing segment ends the whole walk with null.
				if (!create_path) { return null; }
				TreeNode tn = new TreeNode();
				tn.Name = name;
				tn.Text = name;
				tn.ImageKey = image_key;
				tn.SelectedImageKey = image_key;
				tnc.Add(tn);
				nodes_found.Add(tn);
			}
			// At the last segment the first match is returned, whether it was found or just
			// created.
			if (list_index == list.Length - 1)
			{
				return nodes_found[0];
			}
			// Intermediate segments: a null from one candidate's subtree just moves on to the next
			// candidate sibling.
			foreach (TreeNode tn in nodes_found)
			{
				TreeNode found = TNSearchByPath(ref list, list_index + 1, tn.Nodes, create_path, image_key);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Find matches node Name keys. With recur true it searches all descendants, and otherwise
		/// only the top level. It returns an empty array when nothing matches.
		/// </summary>
		private static TreeNode[] _tvSearch(TreeView tv, string txt, bool recur) { return tv.Nodes.Find(txt, recur); }
		public static TreeNode[] TVSearch(TreeView tv, string txt, bool recur)
		{
			if (tv.InvokeRequired == true)
			{
				return (TreeNode[])tv.Invoke(new _TVSearch(_tvSearch), new object[] { tv, txt, recur });
			}
			else
			{
				return _tvSearch(tv, txt, recur);
			}
		}

		private static void _tvSelectNode(TreeView tv, TreeNode node) { tv.SelectedNode = node; }
		public static void TVSelectNode(TreeView tv, TreeNode node)
		{
			if (tv.InvokeRequired == true)
			{
				tv.Invoke(new _TVSelectNode(_tvSelectNode), new object[] { tv, node });
			}
			else
			{
				_tvSelectNode(tv, node);
			}
		}

		private static void _tvAddNode(TreeView tv, TreeNode tn) { tv.Nodes.Add(tn); }
		public static void TVAddNode(TreeView tv, TreeNode tn)
		{
			if (tv.InvokeRequired == true)
			{
				tv.Invoke(new _TVAddNode(_tvAddNode), new object[] { tv, tn });
			}
			else
			{
				_tvAddNode(tv, tn);
			}
		}

		private static void _tnAddNode(TreeNode parent, TreeNode tn) { parent.Nodes.Add(tn); }
		/// <summary>
		/// tv is used only for the thread check. parent must belong to a control owned by that same
		/// UI thread.
		/// </summary>
		public static void TNAddNode(TreeView tv, TreeNode parent, TreeNode tn)
		{
			if (tv.InvokeRequired == true)
			{
				tv.Invoke(new _TNAddNode(_tnAddNode), new object[] { parent, tn });
			}
			else
			{
				_tnAddNode(parent, tn);
			}
		}

		private static TreeNode _tnGetParent(TreeNode tn) { return tn.Parent; }
		/// <summary>
		/// The parent is null for a top-level node. _tnRemove relies on this to pick the root
		/// collection.
		/// </summary>
		public static TreeNode TNGetParent(TreeView tv, TreeNode tn)
		{
			if (tv.InvokeRequired == true)
			{
				return (TreeNode)tv.Invoke(new _TNGetParent(_tnGetParent), new object[] { tn });
			}
			else
			{
				return _tnGetParent(tn);
			}
		}

		private static void _tnClearNodes(TreeNode parent) { parent.Nodes.Clear(); }
		public static void TNClearNodes(TreeView tv, TreeNode parent)
		{
			if (tv.InvokeRequired == true)
			{
				tv.Invoke(new _TNClearNodes(_tnClearNodes), new object[] { parent });
			}
			else
			{
				_tnClearNodes(parent);
			}
		}

		/// <summary>
		/// Removes a node from the collection that owns it: the parent's Nodes, or the tree's own
		/// Nodes for a top-level node. It calls the other workers directly because it already runs
		/// on the UI thread when marshalled.
		/// </summary>
		private static void _tnRemove(TreeView tv, TreeNode node)
		{
			TreeNode parent = _tnGetParent(node);
			if (parent != null)
			{
				_tncRemoveNode(parent.Nodes, node);
			}
			else
			{
				_tncRemoveNode(tv.Nodes, node);
			}
		}
		public static void TNRemove(TreeView tv, TreeNode node)
		{
			if (tv.InvokeRequired == true)
			{
				tv.Invoke(new _TNRemove(_tnRemove), new object[] { tv, node });
			}
			else
			{
				_tnRemove(tv, node);
			}
		}

		private static void _tncRemoveNodeByIndex(TreeNodeCollection col, int index) { col.RemoveAt(index); }
		/// <summary>
		/// RemoveAt performs no bounds check here, so an index outside the collection throws.
		/// Invoke rethrows that exception on the calling thread.
		/// </summary>
		public static void TNCRemoveNode(TreeView tv, TreeNodeCollection col, int index)
		{
			if (tv.InvokeRequired == true)
			{
				tv.Invoke(new _TNCRemoveNodeByIndex(_tncRemoveNodeByIndex), new object[] { col, index });
			}
			else
			{
				_tncRemoveNodeByIndex(col, index);
			}
		}
		private static void _tncRemoveNode(TreeNodeCollection col, TreeNode node) { col.Remove(node); }
		/// <summary>
		/// Removes by reference instead of by position.
		/// </summary>
		public static void TNCRemoveNode(TreeView tv, TreeNodeCollection col, TreeNode node)
		{
			if (tv.InvokeRequired == true)
			{
				tv.Invoke(new _TNCRemoveNode(_tncRemoveNode), new object[] { col, node });
			}
			else
			{
				_tncRemoveNode(col, node);
			}
		}
		private static CheckState _cbGetState(CheckBox cb) { return cb.CheckState; }
		/// <summary>
		/// Invoke boxes the enum value, so the cast unboxes it into Checked, Unchecked or
		/// Indeterminate.
		/// </summary>
		public static CheckState CBGetState(CheckBox cb)
		{
			if (cb.InvokeRequired == true)
			{
				return (CheckState)cb.Invoke(new _CBGetState(_cbGetState), new object[] { cb });
			}
			else
			{
				return _cbGetState(cb);
			}
		}

		private static void _lbAddItem(ListBox lb, string txt) { lb.Items.Add(txt); }
		/// <summary>
		/// The string itself becomes the list entry.
		/// </summary>
		public static void LBAddItem(ListBox lb, string txt)
		{

			if (lb.InvokeRequired == true)
			{
				lb.Invoke(new _LBAddItem(_lbAddItem), new object[] { lb, txt });
			}
			else
			{
				_lbAddItem(lb, txt);
			}
		}


		private static void _lvBeginUpdate(ListView lv) { lv.BeginUpdate(); }
		/// <summary>
		/// Pair this with LVEndUpdate to suspend list repainting while many items are added.
		/// </summary>
		public static void LVBeginUpdate(ListView lv)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVBeginUpdate(_lvBeginUpdate), new object[] { lv });
			}
			else
			{
				_lvBeginUpdate(lv);
			}
		}

		private static void _lvEndUpdate(ListView lv) { lv.EndUpdate(); }
		public static void LVEndUpdate(ListView lv)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVEndUpdate(_lvEndUpdate), new object[] { lv });
			}
			else
			{
				_lvEndUpdate(lv);
			}
		}

		/// <summary>
		/// The ListView counterpart of _tvSetImageList. Here a BASE value is the one that is
		/// ignored.
		/// </summary>
		private static void _lvSetImageList(ListView lv, ImageList iml, IML_TYPE type)
		{
			switch (type)
			{
				case IML_TYPE.SMALL:
					lv.SmallImageList = iml;
					break;
				case IML_TYPE.LARGE:
					lv.LargeImageList = iml;
					break;
				case IML_TYPE.STATE:
					lv.StateImageList = iml;
					break;
			}
		}
		public static void LVSetImageList(ListView lv, ImageList iml, IML_TYPE type)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVSetImageList(_lvSetImageList), new object[] { lv, iml, type });
			}
			else
			{
				_lvSetImageList(lv, iml, type);
			}
		}

		private static void _lvAutoResize(ListView lv)
		{
			// ColumnContent sizes each column to its widest cell, so a header text longer than its
			// cells may be cut off.
			lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
		}
		public static void LVAutoResize(ListView lv)
		{
			if (lv.InvokeRequired == true)
			{ lv.Invoke(new _LVAutoResize(_lvAutoResize), new object[] { lv }); }
			else
			{ _lvAutoResize(lv); }
		}

		//####################################################################
		//      LIST VIEW LIST OPPERATIONS
		//####################################################################

		private static void _lvAddItem(ListView lv, ListViewItem item)
		{
			lv.Items.Add(item);
		}
		/// <summary>
		/// Appends at the end. A ListViewItem can sit in only one ListView at a time, so adding an
		/// item that is still in another list throws.
		/// </summary>
		public static void LVAddItem(ListView lv, ListViewItem item)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVAddItem(_lvAddItem), new object[] { lv, item });
			}
			else
			{
				_lvAddItem(lv, item);
			}
		}

		private static void _lvAddCol(ListView lv, string text, int width, HorizontalAlignment align)
		{
			lv.Columns.Add(text, width, align);
		}
		/// <summary>
		/// The new column is appended after the existing ones with the given pixel width and text
		/// alignment.
		/// </summary>
		public static void LVAddCol(ListView lv, string text, int width, HorizontalAlignment align)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVAddCol(_lvAddCol), new object[] { lv, text, width, align });
			}
			else
			{
				_lvAddCol(lv, text, width, align);
			}
		}

		private static void _lvRemoveItem(ListView lv, ListViewItem item) { lv.Items.Remove(item); }
		public static void LVRemoveItem(ListView lv, ListViewItem item)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVRemoveItem(_lvRemoveItem), new object[] { lv, item });
			}
			else
			{
				_lvRemoveItem(lv, item);
			}
		}
		/// <summary>
		/// An index at or past Count is ignored instead of throwing. A negative index is not
		/// checked.
		/// </summary>
		private static void _lvRemoveItemByIndex(ListView lv, int index) { if (index < lv.Items.Count) lv.Items.RemoveAt(index); }
		public static void LVRemoveItemByIndex(ListView lv, int index)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVRemoveItemByIndex(_lvRemoveItemByIndex), new object[] { lv, index });
			}
			else
			{
				_lvRemoveItemByIndex(lv, index);
			}
		}

		/// <summary>
		/// Returns the first item whose sub items match every entry in subtexts. Each key is a
		/// column index, and each value must equal that column's text exactly, case included. For
		/// example, {0:"foo", 2:"bar"} matches ["foo","x","bar"] but rejects ["foo","x"], which has
		/// no column 2. An empty dictionary matches the first item, and an empty list gives null.
		/// </summary>
		private static ListViewItem _lvFindItemByMatchingSubtexts(ListView lv, Dictionary<int, string> subtexts)
		{
			ListViewItem clvi = null;
			string searchedstring = "";
			foreach (ListViewItem lvi in lv.Items)
			{
				bool ok = true;
				foreach (int i in subtexts.Keys)
				{
					// An item with too few sub items cannot match and is skipped; reading
					// SubItems[i] there would throw.
					if (i >= lvi.SubItems.Count)
					{
						ok = false;
						break;
					}
					if (subtexts.TryGetValue(i, out searchedstring) == true)
					{
						if (lvi.SubItems[i].Text != searchedstring)
						{
							ok = false;
							break;
						}
					}
					else
					{
						ok = false;
						break;
					}
				}
				if (ok == true)
				{
					clvi = lvi;
					break;
				}
			}
			return clvi;
		}
		public static ListViewItem LVFindItemByMatchingSubtexts(ListView lv, Dictionary<int, string> subtexts)
		{
			if (lv.InvokeRequired == true)
			{
				var lvi = lv.Invoke(new _LVFindItemByMatchingSubtexts(_lvFindItemByMatchingSubtexts), new object[] { lv, subtexts });
				if (lvi != null) { return (ListViewItem)lvi; }
				else { return null; }
			}
			else
			{
				return _lvFindItemByMatchingSubtexts(lv, subtexts);
			}
		}
		/// <summary>
		/// Removes only the first matching item. The search and the removal run in one worker, so a
		/// marshalled call does both in a single trip to the UI thread.
		/// </summary>
		private static void _lvRemoveItemByMatchingSubtexts(ListView lv, Dictionary<int, string> subtexts)
		{
			ListViewItem lvi = _lvFindItemByMatchingSubtexts(lv, subtexts);
			if (lvi != null)
			{
				_lvRemoveItem(lv, lvi);
			}
		}
		public static void LVRemoveItemByMatchingSubtexts(ListView lv, Dictionary<int, string> subtexts)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVRemoveItemByMatchingSubtexts(_lvRemoveItemByMatchingSubtexts), new object[] { lv, subtexts });
			}
			else
			{
				_lvRemoveItemByMatchingSubtexts(lv, subtexts);
			}
		}

		private static void _lvRemoveItemByText(ListView lv, string text, bool subitems)
		{
			// ListView.FindItemWithText matches items whose text begins with text, ignoring case,
			// starting at index 0. With subitems true it also checks sub item texts. Only the
			// first hit is removed.
			ListViewItem lvi = lv.FindItemWithText(text, subitems, 0);
			if (lvi != null)
			{
				_lvRemoveItem(lv, lvi);
			}
		}
		public static void LVRemoveItemByText(ListView lv, string text, bool subitems)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVRemoveItemByText(_lvRemoveItemByText), new object[] { lv, text, subitems });
			}
			else
			{
				_lvRemoveItemByText(lv, text, subitems);
			}
		}

		/// <summary>
		/// Returns the control's own live collection. Anything the caller later does with it runs
		/// on the caller's thread, outside this marshalling.
		/// </summary>
		private static ListView.ListViewItemCollection _lvGetItems(ListView lv) { return lv.Items; }
		public static ListView.ListViewItemCollection LVGetItems(ListView lv)
		{
			if (lv.InvokeRequired == true)
				return (ListView.ListViewItemCollection)lv.Invoke(new _LVGetItems(_lvGetItems), new object[] { lv });
			else
				return _lvGetItems(lv);
		}

		private static int _lvGetItemsCount(ListView lv) { return lv.Items.Count; }
		public static int LVGetItemsCount(ListView lv)
		{
			if (lv.InvokeRequired == true)
			{
				return (int)lv.Invoke(new _LVGetItemsCount(_lvGetItemsCount), new object[] { lv });
			}
			else
			{
				return _lvGetItemsCount(lv);
			}
		}

		/// <summary>
		/// Returns null for an index at or past Count. A negative index is not checked.
		/// </summary>
		private static ListViewItem _lvGetItemByIndex(ListView lv, int index) { if (lv.Items.Count > index) { return lv.Items[index]; } else { return null; } }
		public static ListViewItem LVGetItemByIndex(ListView lv, int index)
		{
			if (lv.InvokeRequired == true)
			{
				return (ListViewItem)lv.Invoke(new _LVGetItemByIndex(_lvGetItemByIndex), new object[] { lv, index });
			}
			else
			{
				return _lvGetItemByIndex(lv, index);
			}
		}

		/// <summary>
		/// Linear scan for the first item whose column subitem equals text exactly. Items without
		/// that column are skipped. Any exception during the scan yields null, the same result as
		/// "not found".
		/// </summary>
		private static ListViewItem _lvGetItemByText(ListView lv, int subitem, string text)
		{
			try
			{
				foreach (ListViewItem lvi in lv.Items)
				{
					if (subitem < lvi.SubItems.Count)
					{
						if (lvi.SubItems[subitem].Text == text)
						{
							return lvi;
						}
					}
				}
			}
			catch (Exception)
			{ /*nothing to do (maybe collection has changed)*/ }
			return null;
		}
		public static ListViewItem LVGetItemByText(ListView lv, int subitem, string text)
		{
			if (lv.InvokeRequired == true)
			{
				return (ListViewItem)lv.Invoke(new _LVGetItemByText(_lvGetItemByText), new object[] { lv, subitem, text });
			}
			else
			{
				return _lvGetItemByText(lv, subitem, text);
			}
		}

		private static void _lvClearItems(ListView lv)
		{
			// Only the rows are removed; columns and image lists stay.
			lv.Items.Clear();
		}
		public static void LVClearItems(ListView lv)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVClearItems(_lvClearItems), new object[] { lv });
			}
			else
			{
				_lvClearItems(lv);
			}
		}

		/// <summary>
		/// Only changes an existing sub item; an index beyond the item's columns is silently
		/// ignored and adds nothing.
		/// </summary>
		private static void _lviSetText(ListViewItem lvi, int subitem_index, string text) { if (lvi.SubItems.Count > subitem_index) { lvi.SubItems[subitem_index].Text = text; } }
		public static void LVISetText(ListView lv, ListViewItem lvi, int subitem_index, string text)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVISetText(_lviSetText), new object[] { lvi, subitem_index, text });
			}
			else
			{
				_lviSetText(lvi, subitem_index, text);
			}
		}

		/// <summary>
		/// Gives string.Empty both for a missing column and for an empty cell, so callers cannot
		/// tell the two apart.
		/// </summary>
		private static string _lviGetText(ListViewItem lvi, int subitem_index)
		{
			if (lvi.SubItems.Count > subitem_index)
			{
				return lvi.SubItems[subitem_index].Text;
			}
			return string.Empty;
		}
		public static string LVIGetText(ListView lv, ListViewItem lvi, int subitem_index)
		{
			if (lv.InvokeRequired == true)
			{
				return (string)lv.Invoke(new _LVIGetText(_lviGetText), new object[] { lvi, subitem_index });
			}
			else
			{
				return _lviGetText(lvi, subitem_index);
			}
		}

		/// <summary>
		/// Only sets this item's Selected flag to true; it never clears the flag on other items.
		/// </summary>
		private static void _lviSetSelected(ListViewItem lvi) { lvi.Selected = true; }
		public static void LVISetSelected(ListView lv, ListViewItem lvi)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVISetSelected(_lviSetSelected), new object[] { lvi });
			}
			else
			{
				_lviSetSelected(lvi);
			}
		}

		/// <summary>
		/// Chooses which colour of a ListViewItem _lviSetColor changes.
		/// </summary>
		public enum ColorType
		{
			COLOR_BACK,
			COLOR_FORE
		}
		private static void _lviSetColor(ListViewItem lvi, ColorType type, Color color)
		{
			switch (type)
			{
				case ColorType.COLOR_BACK:
					lvi.BackColor = color;
					break;
				case ColorType.COLOR_FORE:
					lvi.ForeColor = color;
					break;
			}
		}
		public static void LVISetColor(ListView lv, ListViewItem lvi, ColorType type, Color color)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVISetColor(_lviSetColor), new object[] { lvi, type, color });
			}
			else
			{
				_lviSetColor(lvi, type, color);
			}
		}

		/// <summary>
		/// EnsureVisible scrolls the list until the item is in view.
		/// </summary>
		private static void _lviGiveFocus(ListViewItem lvi) { lvi.EnsureVisible(); }
		public static void LVIGiveFocus(ListView lv, ListViewItem lvi)
		{
			if (lv.InvokeRequired == true)
			{
				lv.Invoke(new _LVIGiveFocus(_lviGiveFocus), new object[] { lvi });
			}
			else
			{
				_lviGiveFocus(lvi);
			}
		}

		/// <summary>
		/// Returns the sub item object itself, or null when the column is missing, unlike
		/// _lviGetText, which returns an empty string.
		/// </summary>
		private static ListViewItem.ListViewSubItem _lviGetSubItemByIndex(ListViewItem lvi, int subitem_index)
		{
			if (lvi.SubItems.Count > subitem_index)
			{
				return lvi.SubItems[subitem_index];
			}
			return null;
		}
		public static ListViewItem.ListViewSubItem LVIGetSubItemByIndex(ListView lv, ListViewItem lvi, int subitem_index)
		{
			if (lv.InvokeRequired == true)
			{
				return (ListViewItem.ListViewSubItem)lv.Invoke(new _LVIGetSubItemByIndex(_lviGetSubItemByIndex), new object[] { lvi, subitem_index });
			}
			else
			{
				return _lviGetSubItemByIndex(lvi, subitem_index);
			}
		}

		private static string _lvsiGetText(ListViewItem.ListViewSubItem lvsi) { return lvsi.Text; }
		/// <summary>
		/// lv is used only for the thread check. lvsi must belong to an item in a list on the same
		/// UI thread.
		/// </summary>
		public static string LVSIGetText(ListView lv, ListViewItem.ListViewSubItem lvsi)
		{
			if (lv.InvokeRequired == true)
			{
				return (string)lv.Invoke(new _LVSIGetText(_lvsiGetText), new object[] { lvsi });
			}
			else
			{
				return _lvsiGetText(lvsi);
			}
		}

		private static void _rtbClear(RichTextBox rtb) { rtb.Clear(); }
		public static void RTBClear(RichTextBox rtb)
		{
			if (rtb.InvokeRequired == true)
			{
				rtb.Invoke(new _RTBClear(_rtbClear), new object[] { rtb });
			}
			else
			{
				_rtbClear(rtb);
			}
		}

		private static void _rtbAppend(RichTextBox rtb, string txt) { rtb.AppendText(txt); }
		/// <summary>
		/// Appends at the end of the existing text without adding a line break.
		/// </summary>
		public static void RTBAppend(RichTextBox rtb, string txt)
		{
			if (rtb.InvokeRequired == true)
			{
				rtb.Invoke(new _RTBAppend(_rtbAppend), new object[] { rtb, txt });
			}
			else
			{
				_rtbAppend(rtb, txt);
			}
		}

		private static string _rtbGetText(RichTextBox rtb) { return rtb.Text; }
		/// <summary>
		/// Text returns the plain text without formatting.
		/// </summary>
		public static string RTBGetText(RichTextBox rtb)
		{
			if (rtb.InvokeRequired == true)
			{
				return (string)rtb.Invoke(new _RTBGetText(_rtbGetText), new object[] { rtb });
			}
			else
			{
				return _rtbGetText(rtb);
			}
		}


		/* Form */
		private static void _fSetTitle(Form f, string txt) { f.Text = txt; }
		public static void FSetTitle(Form f, string txt)
		{
			if (f.InvokeRequired == true)
			{ f.Invoke(new _FSetTitle(_fSetTitle), new object[] { f, txt }); }
			else
			{ _fSetTitle(f, txt); }
		}

		/* Button */
		private static void _bSetEnable(Button b, bool enable) { b.Enabled = enable; }
		public static void BSetEnable(Button b, bool enable)
		{
			if (b.InvokeRequired == true)
			{ b.Invoke(new _BSetEnable(_bSetEnable), new object[] { b, enable }); }
			else
			{ _bSetEnable(b, enable); }
		}

		private static void _bSetText(Button b, string txt) { b.Text = txt; }
		public static void BSetText(Button b, string txt)
		{
			if (b.InvokeRequired == true)
			{ b.Invoke(new _BSetText(_bSetText), new object[] { b, txt }); }
			else
			{ _bSetText(b, txt); }
		}

		/* Progress Bar */
		private static void _pbSetStyle(ProgressBar pb, ProgressBarStyle style) { pb.Style = style; }
		/// <summary>
		/// Switching to Marquee shows continuous animation; Blocks or Continuous return to showing
		/// Value.
		/// </summary>
		public static void PBSetStyle(ProgressBar pb, ProgressBarStyle style)
		{
			if (pb.InvokeRequired == true)
			{ pb.Invoke(new _PBSetStyle(_pbSetStyle), new object[] { pb, style }); }
			else
			{ _pbSetStyle(pb, style); }
		}
		private static void _pbSetValue(ProgressBar pb, int value) { pb.Value = value; }
		/// <summary>
		/// The value must lie between the bar's Minimum and Maximum, or ProgressBar throws. Through
		/// Invoke, the exception reaches the calling thread.
		/// </summary>
		public static void PBSetValue(ProgressBar pb, int value)
		{
			if (pb.InvokeRequired == true)
			{ pb.Invoke(new _PBSetValue(_pbSetValue), new object[] { pb, value }); }
			else
			{ _pbSetValue(pb, value); }
		}

		private static void _imlClear(ImageList iml) { iml.Images.Clear(); }
		/// <summary>
		/// An ImageList is not a control, so any control created on the UI thread, such as the one
		/// showing the images, supplies the thread check.
		/// </summary>
		public static void IMLClear(Control c, ImageList iml)
		{
			if (c.InvokeRequired == true)
			{ c.Invoke(new _IMLClear(_imlClear), new object[] { iml }); }
			else
			{ _imlClear(iml); }
		}

		private static void _imlAdd(ImageList iml, string key, Icon icon) { iml.Images.Add(key, icon); }
		public static void IMLAdd(Control c, ImageList iml, string key, Icon icon)
		{
			if (c.InvokeRequired == true)
			{ c.Invoke(new _IMLAdd(_imlAdd), new object[] { iml, key, icon }); }
			else
			{ _imlAdd(iml, key, icon); }
		}

		/// <summary>
		/// Replaces dest's contents with src's keyed images, in key order. If dest and src are the
		/// same list, the first Clear empties it and nothing is copied back.
		/// </summary>
		private static void _imlCopy(ImageList dest, ImageList src)
		{
			dest.Images.Clear();
			foreach (string key in src.Images.Keys)
			{
				dest.Images.Add(key, src.Images[key]);
			}
		}
		public static void IMLCopy(Control c, ImageList dest, ImageList src)
		{
			if (c.InvokeRequired == true)
			{ c.Invoke(new _IMLCopy(_imlCopy), new object[] { dest, src }); }
			else
			{ _imlCopy(dest, src); }
		}

		private static void _lbSetText(Label lb, string text) { lb.Text = text; }
		/// <summary>
		/// Sets the caption of a Label control.
		/// </summary>
		public static void LBSetText(Label lb, string text)
		{
			if (lb.InvokeRequired == true)
			{
				lb.Invoke(new _LBSetText(_lbSetText), new object[] { lb, text });
			}
			else
			{
				_lbSetText(lb, text);
			}
		}

		/** StatusStrip */
		private static void _tsmSetText(ToolStripStatusLabel tsm, string txt) { tsm.Text = txt; }
		/// <summary>
		/// A ToolStripStatusLabel is not a control, so its StatusStrip performs the thread check.
		/// </summary>
		public static void TSMSetText(StatusStrip st, ToolStripStatusLabel tsm, string txt)
		{
			if (st.InvokeRequired == true)
			{
				st.Invoke(new _TSMSetText(_tsmSetText), new object[] { tsm, txt });
			}
			else
			{
				_tsmSetText(tsm, txt);
			}
		}

		/* Delegates */
		private delegate void _BSetEnable(Button b, bool enable);
		/// <summary>
		/// These delegate types mirror the workers' signatures, because Control.Invoke needs a
		/// concrete delegate instance. The object array passed with each one must match its
		/// parameters in count, order and type, or the call fails at run time, not at compile time.
		/// </summary>
		private delegate void _BSetText(Button b, string txt);
		private delegate CheckState _CBGetState(CheckBox cb);
		private delegate void _FSetTitle(Form f, string txt);
		private delegate void _IMLAdd(ImageList iml, string key, Icon icon);
		private delegate void _IMLClear(ImageList iml);
		private delegate void _IMLCopy(ImageList dest, ImageList src);
		private delegate void _LBAddItem(ListBox lb, string txt);
		private delegate void _LBSetText(Label lb, string text);
		private delegate void _LVAddCol(ListView lv, string text, int width, HorizontalAlignment align);
		private delegate void _LVAddItem(ListView lv, ListViewItem item);
		private delegate void _LVAutoResize(ListView lv);
		private delegate void _LVBeginUpdate(ListView lv);
		private delegate void _LVClearItems(ListView lv);
		private delegate void _LVEndUpdate(ListView lv);
		private delegate ListViewItem _LVFindItemByMatchingSubtexts(ListView lv, Dictionary<int, string> subtexts);
		private delegate ListViewItem _LVGetItemByIndex(ListView lv, int index);
		private delegate ListViewItem _LVGetItemByText(ListView lv, int subitem, string text);
		private delegate ListView.ListViewItemCollection _LVGetItems(ListView lv);
		private delegate int _LVGetItemsCount(ListView lv);
		private delegate ListViewItem.ListViewSubItem _LVIGetSubItemByIndex(ListViewItem lvi, int subitem_index);
		private delegate string _LVIGetText(ListViewItem lvi, int subitem_index);
		private delegate void _LVIGiveFocus(ListViewItem lvi);
		private delegate void _LVISetColor(ListViewItem lvi, ColorType type, Color color);
		private delegate void _LVISetSelected(ListViewItem lvi);
		private delegate void _LVISetText(ListViewItem lvi, int subitem_index, string text);
		private delegate void _LVRemoveItem(ListView lv, ListViewItem item);
		private delegate void _LVRemoveItemByIndex(ListView lv, int index);
		private delegate void _LVRemoveItemByMatchingSubtexts(ListView lv, Dictionary<int, string> subtexts);
		private delegate void _LVRemoveItemByText(ListView lv, string text, bool subitems);
		private delegate string _LVSIGetText(ListViewItem.ListViewSubItem lvsi);
		private delegate void _LVSetImageList(ListView lv, ImageList iml, IML_TYPE type);
		private delegate void _PBSetStyle(ProgressBar pb, ProgressBarStyle style);
		private delegate void _PBSetValue(ProgressBar pb, int value);
		private delegate void _RTBAppend(RichTextBox rtb, string txt);
		private delegate void _RTBClear(RichTextBox rtb);
		private delegate string _RTBGetText(RichTextBox rtb);
		private delegate void _TNAddNode(TreeNode parent, TreeNode tn);
		private delegate void _TNCRemoveNode(TreeNodeCollection col, TreeNode node);
		private delegate void _TNCRemoveNodeByIndex(TreeNodeCollection col, int index);
		private delegate void _TNClearNodes(TreeNode parent);
		private delegate TreeNode _TNGetParent(TreeNode tn);
		private delegate void _TNRemove(TreeView tv, TreeNode node);
		private delegate void _TSMSetText(ToolStripStatusLabel tsm, string txt);
		private delegate void _TVAddNode(TreeView tv, TreeNode tn);
		private delegate void _TVBeginUpdate(TreeView tv);
		private delegate void _TVClearNodes(TreeView tv);
		private delegate void _TVEndUpdate(TreeView tv);
		private delegate void _TVExpand(TreeView tv);
		private delegate TreeNode[] _TVSearch(TreeView tv, string txt, bool recur);
		private delegate TreeNode _TVSearchByPath(TreeView tv, string path, bool create_path, string image_key);
		private delegate void _TVSelectNode(TreeView tv, TreeNode node);
		private delegate void _TVSetImageList(TreeView tv, ImageList iml, IML_TYPE type);
		private delegate void _TVSort(TreeView tv);
	}
}
