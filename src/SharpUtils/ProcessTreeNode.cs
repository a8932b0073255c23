using System;
using System.Collections.Generic;

namespace SharpUtils
{
    /*
     * One node of the ProcessTree: a process (null for the root) and its child processes by PID
     */
    public class ProcessTreeNode
    {
        public ProcessEx proc;
        public Dictionary<int, ProcessTreeNode> childs = new Dictionary<int, ProcessTreeNode>();

        /// <summary>
        /// The node of that PID among the children, or below them when recursive; null if none.
        /// </summary>
        public ProcessTreeNode SearchChild(int pid, bool recursive)
        {
            ProcessTreeNode node;
            if (childs.TryGetValue(pid, out node))
                return node;

            if (recursive)
            {
                foreach (ProcessTreeNode child in childs.Values)
                {
                    node = child.SearchChild(pid, true);
                    if (node != null)
                        return node;
                }
            }
            return null;
        }
    }
}
