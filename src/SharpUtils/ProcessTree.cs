using System;
using System.Collections.Generic;

namespace SharpUtils
{
    /*
	 * Goal : Create a tree-based view of processes, including parent-child representation
	 */
    public class ProcessTree
    {
        /// <summary>
        /// Top node of the tree; it carries no process and holds the processes that have no usable
        /// parent.
        /// </summary>
        public ProcessTreeNode Root;
        public List<ProcessEx> procs;

        public ProcessTree()
        {
            Refresh();
        }
        /*
         * Fetch all active processes, convert to ProcessEx objects and rebuild the tree
         */
        public void Refresh()
        {
            Root = new ProcessTreeNode();
            procs = ProcessEx.GetProcesses();
            BuildTree();
        }
        /*
	     * Main process-tree building loop
	     *  For each node, check parent process in the list
	     *   The tree will automatically stop when no longer finding any parent
	     */
        private void BuildTree()
        {
            // Each sweep takes out of procs every process whose parent node already exists; the
            // loop repeats until all are placed, so the list is empty once the tree is built. A
            // process whose parent is not in the list goes under Root.
            while (procs.Count > 0)
            {
                for (int i = 0; i < procs.Count; i++)
                {
                    ProcessEx proc = procs[i];
                    ProcessTreeNode node = null;
                    bool try_parent = true;

                    /*
                     * Setup order :
                     * Root  => no parent  => Parent 0
                     * Root <= system idle => Pid 0 => Parent 0
                     * Root <= system (is a child process of idle  via fake object)
                     */
                    if (proc.parent == null || proc.proc.Id == proc.parent.Id || proc.proc.Id == 4)
                    {
                        node = Root;
                        try_parent = false;
                    }

                    if (try_parent)
                    {
                        DateTime proc_time = proc.GetStartTime();
                        DateTime parent_time = proc.GetParentStartTime();

                        // can't retreive any date
                        if (proc_time == DateTime.MinValue && parent_time == DateTime.MinValue)
                        {
                            node = Root;
                        }
                        // Parent is newer => PID has probably been recycled
                        else if (proc_time < parent_time)
                        {
                            node = Root;
                        } else { 
                            // A null result means the parent is not placed yet; the process stays
                            // in the list for a later sweep, unless its parent is not in the list.
                            node = Root.SearchChild(proc.parent.Id, true);
                            if (node == null && !procs.Exists(p => p.proc.Id == proc.parent.Id))
                                node = Root;
                        }
                    }

                    if (node != null)
                    {
                        ProcessTreeNode child = new ProcessTreeNode();
                        child.proc = proc;
                        // Keyed by PID, so a second process with the same PID under one node
                        // throws from the dictionary.
                        node.childs.Add(proc.proc.Id, child);

                        // Step the index back after removal so the next element is not skipped.
                        procs.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
    }
}
