using System;

namespace Syncfusion.TreeView.Engine
{
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines the tree collection view for TreeView.
    /// </summary>
    internal class TreeCollectionView : IDisposable
    {
        /// <summary>
        /// Represents the treeViewNodes collection of this node.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        internal TreeViewNodeCollection NodeCollection;

        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Reviewed. Suppression is OK here.")]
        internal bool SuspendCheckedItemsChangeProcess = false;

        /// <summary>
        /// When true, Nodes_PropertyChanged returns before forwarding anything to the tree view.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Reviewed. Suppression is OK here.")]
        internal bool SuspendPropertyChangeProcess = false;

        /// <summary>
        /// Represents a backing field for TreeView interface.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        protected ITreeCollectionView treeView;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeCollectionView" /> class.
        /// </summary>
        public TreeCollectionView()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeCollectionView" /> class.
        /// </summary>
        /// <param name="treeView">Takes TreeView instance as a parameter.</param>
        public TreeCollectionView(ITreeCollectionView treeView)
        {
            this.treeView = treeView;
        }

        /// <summary>
        /// Gets the collection of treeViewNodes.
        /// </summary>
        public TreeViewNodeCollection Nodes
        {
            get
            {
                // Reads go through the virtual GetNodes so a derived view can build the collection
                // on first access. The setter writes the field directly and skips that step.
                return this.GetNodes();
            }

            internal set
            {
                this.NodeCollection = value;
            }
        }

        /// <summary>
        /// Gets the root Node of this node.
        /// </summary>
        internal TopLevelNode RootNode
        {
            get;
            set;
        }

        /// <summary>
        /// Detaches the specified TreeView from this TreeCollectionView instance.
        /// </summary>
        public virtual void DetachTreeView()
        {
            // Members that forward to this.treeView need a tree view attached again before they
            // are called.
            this.treeView = null;
        }

        /// <summary>
        /// Attaches the specified TreeView to TreeCollectionView instance.
        /// </summary>
        /// <param name="treeView">Takes tree view as parameter.</param>
        public virtual void AttachTreeView(ITreeCollectionView treeView)
        {
            this.treeView = treeView;
        }
       
        /// <summary>
        /// Performs the application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The event that raises when a node's property is changed.
        /// </summary>
        /// <param name="node">The node in which property is changed.</param>
        /// <param name="notificationSource">The notification is raised by content or tree.</param>
        /// <param name="e">The event arg.</param>
        internal virtual void Nodes_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            // Only forwarding to the tree view is suspended; derived overrides that handle a
            // change themselves are not affected by this flag.
            if (this.SuspendPropertyChangeProcess)
            {
                return;
            }

            this.treeView.Node_PropertyChanged(node, notificationSource, e);
        }
            
        /// <summary>
        /// The event that raises when a childItemSource is changed.
        /// </summary>
        internal void ChildItemsSourceChanged(TreeViewNode node,int oldChildNodesCount,int newChildNodescount, PropertyChangedEventArgs e)
        {
            this.treeView.ChildItemsSourceChanged(node,oldChildNodesCount,newChildNodescount,e);
        }
        /// <summary>
        /// The event that raises when the collection is changed.
        /// </summary>
        /// <param name="parentNode">The node's in which the collection is changed.</param>
        /// <param name="count">The no.of Y amount in parent node.</param>
        /// <param name="e">The event arg.</param>
        internal virtual void Nodes_CollectionChanged(TreeViewNode parentNode, int count, NotifyCollectionChangedEventArgs e)
        {
            // Each notification is treated as a single-item change: only the first entry of
            // NewItems or OldItems is used.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var newNode = e.NewItems[0] as TreeViewNode;
                // Handlers are attached only when the subscription mode includes the
                // PropertyChange flag.
                if ((this.treeView.NotificationSubscriptionMode & NotificationSubscriptionMode.PropertyChange) == NotificationSubscriptionMode.PropertyChange)
                {
                    newNode.SubscribeContentPropertyChange();
                }

                // A node under a collapsed ancestor has no displayed row, so nothing is forwarded
                // for it.
                if (this.IsNodeVisible(newNode))
                {
                    // The cache is reset before IndexOf below, so the row index is computed
                    // against the changed tree.
                    this.RootNode.ResetCache = true;
                    this.RootNode.SetDirty();
                    // The new node's child items are requested before the tree view is told about
                    // it.
                    this.RequestTreeItems(newNode);
                    // Child positions are made flat by counting from the parent's row. The +1
                    // skips the parent row itself. Example: parent at row 4, inserted at child
                    // position 2, gives row 7.
                    int collectionIndex = this.RootNode.IndexOf(parentNode) + e.NewStartingIndex + 1;
                    this.treeView.Node_CollectionChanged(parentNode, count, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newNode, collectionIndex));
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Move)
            {
                var newNode = e.NewItems[0] as TreeViewNode;
                if (this.IsNodeVisible(newNode))
                {
                    this.RootNode.ResetCache = true;
                    int index = this.RootNode.IndexOf(parentNode);
                    int oldStartingIndex = index + e.OldStartingIndex + 1;
                    // Both indices are offset from the same parent row. Example: parent at row 2,
                    // move from 0 to 3, gives rows 3 and 6.
                    int newStartingIndex = index + e.NewStartingIndex + 1;
                    this.treeView.Node_CollectionChanged(parentNode, count, new NotifyCollectionChangedEventArgs(e.Action, newNode, newStartingIndex, oldStartingIndex));
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var oldNode = e.OldItems[0] as TreeViewNode;
                if ((this.treeView.NotificationSubscriptionMode & NotificationSubscriptionMode.PropertyChange) == NotificationSubscriptionMode.PropertyChange)
                {
                    oldNode.UnSubscribeContentPropertyChange();
                }

                // The flag checks are done before the visibility check, so handlers are detached
                // even from a hidden node.
                if (this.IsNodeVisible(oldNode))
                {
                    this.RootNode.ResetCache = true;
                    this.RootNode.SetDirty();
                    int collectionIndex = 0;
                    // Root-level nodes have no parent row, so the child position is already the
                    // flat index. Example: parent at row 3, removed at 0, gives row 4.
                    if (parentNode != null)
                    {
                        collectionIndex = this.RootNode.IndexOf(parentNode);
                        collectionIndex += e.OldStartingIndex + 1;
                    }
                    else
                    {
                        collectionIndex = e.OldStartingIndex;
                    }

                    this.treeView.Node_CollectionChanged(parentNode, count, new NotifyCollectionChangedEventArgs(e.Action, oldNode, collectionIndex));
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                var oldNode = e.OldItems[0] as TreeViewNode;
                var newNode = e.NewItems[0] as TreeViewNode;
                 if((this.treeView.NotificationSubscriptionMode & NotificationSubscriptionMode.PropertyChange) == NotificationSubscriptionMode.PropertyChange)
                {
                oldNode.UnSubscribeContentPropertyChange();
                newNode.SubscribeContentPropertyChange();
                }

                // Visibility is judged on the outgoing node, which shares its parent and ancestors
                // with the incoming one.
                if (this.IsNodeVisible(e.OldItems[0] as TreeViewNode))
                {
                    this.RootNode.ResetCache = true;
                    this.RootNode.SetDirty();
                    this.RequestTreeItems(newNode);
                    // The original args are forwarded, so their indices stay relative to the
                    // parent's child list.
                    this.treeView.Node_CollectionChanged(parentNode, count, e);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A root-level reset is always forwarded. A child reset is forwarded only when the
                // parent has no collapsed ancestor.
                if ((parentNode != null && this.IsNodeVisible(parentNode)) || parentNode == null)
                {
                    this.RootNode.ResetCache = true;
                    this.RootNode.SetDirty();
                    this.treeView.Node_CollectionChanged(parentNode, count, e);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the node is in visible area.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>True if the node is visible, basically the node which does not have any collapsed parent node is visible.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Reviewed. Suppression is OK here.")]
        internal bool IsNodeVisible(TreeViewNode node)
        {
            // Only ancestors are checked; the node's own IsExpanded does not matter. A root-level
            // node is always visible.
            while (node.ParentNode != null)
            {
                if (!node.ParentNode.IsExpanded)
                {
                    return false;
                }

                node = node.ParentNode;
            }

            return true;
        }

        /// <summary>
        /// Expand the node from root node to the given level.
        /// </summary>
        /// <param name="level">Take the level as parameter.</param>
        internal void ExpandNodes(int level)
        {
            // A level of -1 means no limit, so every node that has children is expanded.
            this.ExpandNodes(this.Nodes, level);
        }

        /// <summary>
        /// Expand all the nodes.
        /// </summary>
        /// <param name="nodes">Takes the node collection as parameter.</param>
        /// <param name="level">Takes the level as parameter.</param>
        internal void ExpandNodes(TreeViewNodeCollection nodes, int level)
        {
            if (nodes == null)
            {
                return;
            }
            
            foreach (TreeViewNode node in nodes)
            {
                // The loop breaks instead of skipping. This relies on all siblings sharing one
                // level.
                if (level != -1 && node.Level > level)
                {
                    break;
                }
                this.ExpandNode(node, level);
            }
        }

        /// <summary>
        /// Expand the node.
        /// </summary>
        /// <param name="node">Takes the node as parameter.</param>
        /// <param name="level">Take the level of the node as parameter.</param>
        /// <returns>Returns the no.of ynodesAmount.</returns>
        internal int ExpandNode(TreeViewNode node, int level)
        {
            if (!node.IsExpanded)
            {
                // The load-on-demand check runs only for a node that is still collapsed, and
                // before its children are requested.
                this.treeView.CanRaiseLoadOnDemandEvent(node);
            }

            // Children are requested even when the node lies beyond the level limit.
            this.RequestTreeItems(node);
            if (level == -1 || node.Level <= level)
            {
                // A node without children stays collapsed, even when it lies within the level.
                node.IsExpanded = node.ChildNodes.Any();

                // At the target level, the children get their own items requested but are not
                // expanded.
                if (node.Level == level)
                {
                    this.RequestTreeItems(node.ChildNodes);
                }
                else
                {
                    this.ExpandNodes(node.ChildNodes, level);
                }
            }

            // This is the cached amount minus one. CollapseNode treats a negative result of the
            // same value as an error.
            return node.GetYAmountCache() - 1;
        }

        /// <summary>
        /// Collapse all the nodes.
        /// </summary>
        /// <param name="level"> Takes the level as parameter.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        internal void CollapseNodes(int level)
        {
            this.CollapseNodes(this.Nodes, level);
        }

        /// <summary>
        /// Collapse all the node.
        /// </summary>
        /// <param name="nodes">Nodes the node to be collapsed.</param>
        /// <param name="level"> The node's level.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        internal void CollapseNodes(TreeViewNodeCollection nodes, int level)
        {
            if (nodes == null)
            {
                return;
            }

            foreach (TreeViewNode node in nodes)
            {
                if (level != -1 && node.Level > level)
                {
                    break;
                }

                this.CollapseNode(node, level);
            }
        }

        /// <summary>
        /// Collapse all the nodes.
        /// </summary>
        /// <param name="node">Takes the node which is to be collapsed.</param>
        /// <param name="level">Take the level of the node as parameter.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        internal int CollapseNode(TreeViewNode node, int level)
        {
            // The count is taken before IsExpanded changes, so it reflects the state before
            // collapsing.
            int nodesCount = node.GetYAmountCache() - 1;
            // With a level other than -1, only nodes at exactly that level collapse. Shallower
            // nodes are walked but keep their state.
            if (level == -1 || node.Level == level)
            {
                node.IsExpanded = false;
            }

            // Descendants are visited even when this node has just been collapsed.
            this.CollapseNodes(node.ChildNodes, level);
            // The check runs after the children are processed, so they are already collapsed when
            // it throws.
            if (nodesCount < 0)
            {
                throw new InvalidOperationException("nodesCount should be zero or less than zero");
            }

            return nodesCount;
        }

        /// <summary>
        /// Request child nodes to node items. Intended to be used when node cache invalid
        /// </summary>
        /// <param name="nodes">Takes node collection as parameter.</param>
        internal void RequestTreeItems(TreeViewNodeCollection nodes)
        {
            foreach (var node in nodes)
            {
                this.RequestTreeItems(node);
            }
        }

        /// <summary>
        /// Request child nodes to node items. Intended to be used when node cache invalid.
        /// </summary>
        /// <param name="treeNode">Takes treenode as parameter.</param>
        internal void RequestTreeItems(TreeViewNode treeNode)
        {
            // The third argument sets CanAddChildNode to true.
            var args = new TreeViewRequestTreeItemsEventArgs(treeNode, treeNode.Content, true);
            this.RequestTreeItems(args);
        }

        /// <summary>
        /// Requests the Tree items.
        /// </summary>
        internal void PopulateTree()
        {
            // A null parent item marks a request for the root items.
            var args = new TreeViewRequestTreeItemsEventArgs(null);
            args.CanAddChildNode = true;
            this.RequestTreeItems(args);
        }

        /// <summary>
        /// Requests tree items.
        /// </summary>
        /// <param name="e">Take a event args.</param>
        internal virtual void RequestTreeItems(TreeViewRequestTreeItemsEventArgs e)
        {
        }

        /// <summary>
        /// Gets the treenodecollection.
        /// </summary>
        /// <returns>Returns a node collection.</returns>
        protected internal virtual TreeViewNodeCollection GetNodes()
        {
            return this.NodeCollection;
        }

        /// <summary>
        /// Ensures the initialized.
        /// </summary>
        protected internal virtual void EnsureInitialized()
        {
        }

        /// <summary>
        /// Create the tree nodes withiout any child nodes.
        /// </summary>
        /// <param name="items">Take the child item collection as parameter.</param>
        /// <param name="nodes">Take the node collection as parameter.</param>
        /// <param name="isExpanded">Check whether the node is exapnded or not.</param>
        /// <param name="parentNode">Take the parent node as parameter.</param>
        protected internal virtual void CreateTreeNodes(IEnumerable items, TreeViewNodeCollection nodes, bool isExpanded, TreeViewNode parentNode = null)
        {
            // With no items, nodes already in the collection are left as they are; only ChildItems
            // is cleared.
            if (items == null)
            {
                nodes.ChildItems = null;
                return;
            }

            bool subscribe = (this.treeView.NotificationSubscriptionMode & NotificationSubscriptionMode.PropertyChange) == NotificationSubscriptionMode.PropertyChange;

            // Root nodes are level 0 and children are parent level + 1. Example: a parent at level
            // 2 gives children at level 3.
            int level = parentNode == null ? 0 : parentNode.Level + 1;
            foreach (var item in items)
            {
                TreeViewNode node = this.CreateTreeNode(item, level, isExpanded, parentNode);
                nodes.Add(node);
                if (subscribe)
                {
                    // Once a node reports false, no later item in this batch is subscribed.
                    subscribe = node.SubscribeContentPropertyChange();
                }
            }

            // The source enumerable is kept only when the mode includes CollectionChange;
            // otherwise no reference to it is held.
            if ((this.treeView.NotificationSubscriptionMode & NotificationSubscriptionMode.CollectionChange) == NotificationSubscriptionMode.CollectionChange)
            {
                nodes.ChildItems = items;
            }
            else
            {
                nodes.ChildItems = null;
            }
        }

        /// <summary>
        /// Create the tree nodes withiout any child nodes.
        /// </summary>
        /// <param name="item">Take the node item as parameter.</param>
        /// <param name="level">Take the level of the node as parameter.</param>
        /// <param name="isExpanded">Check whether the node is exapnded or not.</param>
        /// <param name="parentNode">Take the parent node as parameter.</param>
        /// <returns>The treeview node.</returns>
        protected internal virtual TreeViewNode CreateTreeNode(object item, int level, bool isExpanded, TreeViewNode parentNode)
        {
            return new TreeViewNode(item, level, isExpanded, parentNode);
        }

        /// <summary>
        /// Performs the application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="isDisposing">check if needs to dispose.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // The collection is disposed and dropped, so a later Nodes read goes through GetNodes
            // again.
            if (this.NodeCollection != null)
            {
                this.NodeCollection.Dispose();
                this.NodeCollection = null;
            }

            if (this.RootNode != null)
            {
                this.RootNode = null;
            }

            this.DetachTreeView();
        }
    }
}
