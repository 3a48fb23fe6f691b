namespace Syncfusion.TreeView.Engine
{
    using System.Collections.Generic;

    /// <summary>
    /// The flattened list of visible rows of a tree: the root nodes in order, each followed by
    /// the rows of its child nodes while it is expanded. Row i of the tree view shows this[i].
    /// The list is built when it is read after the tree was marked dirty.
    /// </summary>
    internal class TopLevelNode
    {
        /// <summary>
        /// The visible nodes in display order.
        /// </summary>
        private readonly List<TreeViewNode> rows = new List<TreeViewNode>();

        /// <summary>
        /// The row index of each visible node.
        /// </summary>
        private readonly Dictionary<TreeViewNode, int> rowIndexes = new Dictionary<TreeViewNode, int>();

        private TreeViewNodeCollection rootNodes;

        /// <summary>
        /// True while the rows must be built again.
        /// </summary>
        private bool isDirty = true;

        /// <summary>
        /// True when the cached row counts of the nodes themselves are recomputed as well on the
        /// next build.
        /// </summary>
        private bool resetCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="TopLevelNode"/> class.
        /// </summary>
        /// <param name="rootNodes">The root nodes of the tree; may be null.</param>
        public TopLevelNode(TreeViewNodeCollection rootNodes)
        {
            this.rootNodes = rootNodes;
        }

        /// <summary>
        /// Gets or sets the root nodes of the tree.
        /// </summary>
        public TreeViewNodeCollection RootNodes
        {
            get
            {
                return this.rootNodes;
            }

            set
            {
                this.rootNodes = value;
                this.isDirty = true;
            }
        }

        /// <summary>
        /// Sets a value indicating whether the next build also recomputes the cached row count
        /// of every node, not only the list of rows.
        /// </summary>
        public bool ResetCache
        {
            set
            {
                this.resetCache = value;
                if (value)
                {
                    this.isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets the number of visible rows.
        /// </summary>
        public int Count
        {
            get
            {
                this.EnsureRows();
                return this.rows.Count;
            }
        }

        /// <summary>
        /// Gets the node shown in the given row.
        /// </summary>
        /// <param name="index">The row index, from 0 to <see cref="Count"/> - 1.</param>
        /// <returns>The node of that row.</returns>
        public TreeViewNode this[int index]
        {
            get
            {
                this.EnsureRows();
                return this.rows[index];
            }
        }

        /// <summary>
        /// Marks the list of rows as stale, after nodes were expanded, collapsed, added or
        /// removed.
        /// </summary>
        public void SetDirty()
        {
            this.isDirty = true;
        }

        /// <summary>
        /// Gets the row index of a node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>The row index; -1 for null or for a node that is not shown (under a collapsed
        /// node or not in this tree).</returns>
        public int IndexOf(TreeViewNode node)
        {
            if (node == null)
            {
                return -1;
            }

            this.EnsureRows();
            int index;
            return this.rowIndexes.TryGetValue(node, out index) ? index : -1;
        }

        /// <summary>
        /// Gets the row index of a node, or of the first visible node whose Content is the given
        /// data object (compared by reference).
        /// </summary>
        /// <param name="data">A <see cref="TreeViewNode"/> or a data object.</param>
        /// <returns>The row index; -1 when no visible row matches.</returns>
        public int IndexOf(object data)
        {
            var node = data as TreeViewNode;
            if (node != null || data == null)
            {
                return this.IndexOf(node);
            }

            this.EnsureRows();
            for (int i = 0; i < this.rows.Count; i++)
            {
                if (this.rows[i].Content == data)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Gets the node for a node or a data object.
        /// </summary>
        /// <param name="data">A <see cref="TreeViewNode"/> or a data object, matched to Content by
        /// reference.</param>
        /// <param name="includeCollapsedNodes">False to look only at visible rows; true to look
        /// at every node of the tree, also under collapsed nodes.</param>
        /// <returns>The node; null when none matches.</returns>
        public TreeViewNode GetNode(object data, bool includeCollapsedNodes)
        {
            if (data == null)
            {
                return null;
            }

            if (!includeCollapsedNodes)
            {
                int index = this.IndexOf(data);
                return index < 0 ? null : this.rows[index];
            }

            return FindNode(this.rootNodes, data);
        }

        private static TreeViewNode FindNode(TreeViewNodeCollection nodes, object data)
        {
            if (nodes == null)
            {
                return null;
            }

            foreach (var node in nodes)
            {
                if (node == data || node.Content == data)
                {
                    return node;
                }

                var found = FindNode(node.ChildNodes, data);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        private static void ResetNodeCaches(TreeViewNodeCollection nodes)
        {
            foreach (var node in nodes)
            {
                node.SetDirty();
                ResetNodeCaches(node.ChildNodes);
            }
        }

        private void EnsureRows()
        {
            if (!this.isDirty)
            {
                return;
            }

            this.rows.Clear();
            this.rowIndexes.Clear();
            if (this.rootNodes != null)
            {
                if (this.resetCache)
                {
                    ResetNodeCaches(this.rootNodes);
                }

                this.AddRows(this.rootNodes);
            }

            this.resetCache = false;
            this.isDirty = false;
        }

        private void AddRows(TreeViewNodeCollection nodes)
        {
            foreach (var node in nodes)
            {
                this.rowIndexes[node] = this.rows.Count;
                this.rows.Add(node);
                if (node.IsExpanded)
                {
                    this.AddRows(node.ChildNodes);
                }
            }
        }
    }
}
