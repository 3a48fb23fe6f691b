namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// TreeView Node traversal helper class.
    /// </summary>
    internal class TreeNodesTraversalHelper : IDisposable
    {
        /// <summary>
        /// Range of TreeNodeCollection as root nodes.
        /// </summary>
        private TreeViewNodeCollection rootNodes;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeNodesTraversalHelper"/> class.
        /// </summary>
        /// <param name="nodes">TreeView Nodes Collection.</param>
        public TreeNodesTraversalHelper(TreeViewNodeCollection nodes)
        {
            this.rootNodes = nodes;
        }

        /// <summary>
        /// Get previous TreeViewNode.
        /// </summary>
        /// <param name="node">From given node.</param>
        /// <returns>Previous node.</returns>
        public TreeViewNode GetPrevious(TreeViewNode node)
        {
            TreeViewNode previousNode = null;
            TreeViewNode parentNode = node.ParentNode;
            if (parentNode != null)
            {
                IList<TreeViewNode> nodes = parentNode.ChildNodes;
                int index = nodes.IndexOf(node);
                // The first child's previous node in display order is its parent row.
                if (index == 0)
                {
                    previousNode = parentNode;
                }
                else if (index != -1)
                {
                    previousNode = nodes[index - 1];
                    if (previousNode.IsExpanded)
                    {
                        previousNode = GetLastNode(previousNode);
                    }
                }
            }
            else if (this.rootNodes != null)
            {
                TreeViewNodeCollection roots = this.rootNodes;
                int index = roots.IndexOf(node);
                // The first root has no previous node.
                previousNode = index > 0 ? roots[index - 1] : null;
                if (previousNode != null && previousNode.IsExpanded)
                {
                    previousNode = GetLastNode(previousNode);
                }
            }

            return previousNode;
        }

        /// <summary>
        /// Gets the last node under specified node.
        /// </summary>
        /// <param name="node">TreeView node.</param>
        /// <returns>TreeView node.</returns>
        public TreeViewNode GetLastNode(TreeViewNode node)
        {
            if (!node.IsExpanded)
            {
                return node;
            }

            // An expanded node with no children is itself the last visible row of its subtree.
            TreeViewNode lastNode = node.ChildNodes.LastOrDefault();
            if (lastNode == null)
            {
                return node;
            }

            return GetLastNode(lastNode);
        }

        /// <summary>
        /// Gets the TreeView node based on items count.
        /// </summary>
        /// <param name="treeViewNodes">TreeView Nodes collection.</param>
        /// <param name="index">Index nodes in TreeView.</param>
        /// <returns>Node in items count.</returns>
        public TreeViewNode GetNode(TreeViewNodeCollection treeViewNodes, int index)
        {
            TreeViewNode node = null;
            foreach (TreeViewNode treeNode in treeViewNodes)
            {
                // The index counts visible rows. Zero selects the current node and negative values
                // also select the first node.
                if (index <= 0)
                {
                    /* if index is negative or zero, sets the first mode */
                    node = treeNode;
                    break;
                }
                else if (treeNode != null && treeNode.IsExpanded)
                {
                    // The cached amount covers the node row and all its visible descendants, for
                    // example 4 for an expanded node with 3 leaf children.
                    int amount = treeNode.GetYAmountCache();
                    if (index <= amount - 1)
                    {
                        /* if indexis equal within the limit of node and its child nodes, decrement 
                           the count by one and recursively find node item in child node collection */
                        index--;
                        // The decrement skips the node's own row, so index 1 under an expanded
                        // node maps to its first child, index 0.
                        node = this.GetNode(treeNode.ChildNodes, index);
                        break;
                    }
                    else
                    {
                        /* else if index value greater than the range of node and its child nodes, 
                           reduce the count by node and its child nodes current range value */
                        index -= amount;
                    }
                }
                else
                {
                    index--;
                }
            }

            // An index at or past the number of visible rows finds no node and returns null.
            return node;
        }

        /// <summary>
        /// Get the next node.
        /// </summary>
        /// <param name="node">From given node.</param>
        /// <returns>Next node.</returns>
        public TreeViewNode GetNext(TreeViewNode node)
        {
            TreeViewNode nextNode = null;
            // Expanded nodes come first in display order through their first child; collapsed
            // children are skipped.
            if (node.IsExpanded)
            {
                nextNode = node.ChildNodes.FirstOrDefault();
            }

            if (nextNode != null)
            {
                return nextNode;
            }

            TreeViewNode parent = node.ParentNode;
            if (parent != null)
            {
                // When the node is the last of its siblings, the search goes up to the next
                // sibling of an ancestor.
                nextNode = this.FindNode(parent.ChildNodes, node);
                if (nextNode == null)
                {
                    // from parent to find next node
                    nextNode = this.GetNextNode(parent);
                }
            }
            else if (this.rootNodes != null)
            {
                nextNode = this.FindNode(this.rootNodes, node);
            }

            return nextNode;
        }

        /// <summary>
        /// Releases all resources.
        /// </summary>
        public void Dispose()
        {
            this.rootNodes = null;
        }

        /// <summary>
        /// Find node from nodes.
        /// </summary>
        /// <param name="nodes">Given nodes.</param>
        /// <param name="node">Node to find.</param>
        /// <returns>The next node. Return null if find the end.</returns>
        private TreeViewNode FindNode(TreeViewNodeCollection nodes, TreeViewNode node)
        {
            int nodeIndex = nodes.IndexOf(node) + 1;
            // This loop runs at most once, so it acts as a bounds check. A node that is not found
            // gives an index of 0 and returns the first item.
            while (nodeIndex < nodes.Count)
            {
                return nodes[nodeIndex];
            }

            return null;
        }

        /// <summary>
        /// Gets the next node.
        /// </summary>
        /// <param name="node">Node for base.</param>
        /// <returns>Next node.</returns>
        private TreeViewNode GetNextNode(TreeViewNode node)
        {
            TreeViewNode nextNode = null;
            TreeViewNode parentNode = node.ParentNode;
            while (node != null && parentNode != null)
            {
                nextNode = this.FindNode(parentNode.ChildNodes, node);
                if (nextNode != null)
                {
                    return nextNode;
                }

                parentNode = parentNode.ParentNode;
                node = node.ParentNode;
            }

            if (parentNode == null)
            {
                // When the walk reaches the roots, the next root after the top ancestor is the
                // next node, or null after the last root.
                nextNode = this.FindNode(this.rootNodes, node);
            }

            return nextNode;
        }
    }
}
