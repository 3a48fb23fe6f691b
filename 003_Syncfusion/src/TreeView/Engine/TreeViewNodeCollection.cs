namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Class holds the child nodes to its appropriate parents.
    /// </summary>
    public class TreeViewNodeCollection : Collection<TreeViewNode>, IDisposable
    {
		 /// <summary>
		 /// Value that describes the parent node of this node.
		 /// </summary>
		 /// <value>The parent node.</value>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed. Suppression is OK here.")]
        protected internal TreeViewNode ParentNode;
         /// <summary> 
		 /// A private variable that represents whether the given node is in suspended state or not.
		 /// </summary>
		 /// <value>It can be of bool type.</value>
		private bool isInSuspend;
		
		 /// <summary> 
		 /// A private object variable that represents the item ChildItems.
		 /// </summary>
		private object childItems;
		
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewNodeCollection"/> class.
        /// </summary>
        public TreeViewNodeCollection()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewNodeCollection"/> class.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        public TreeViewNodeCollection(TreeViewNode parentNode)
        {
            this.ParentNode = parentNode;
        }

        /// <summary>
        /// Represents delegate method that will handle TreeNodeCollectionChanged event.
        /// </summary>
        internal event TreeViewNodeChildNodesCollectionChangedEventHandler NodeCollectionChanged;

        /// <summary>
        /// Represents delegate method that will handle TreeNodePropertyChanged event.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        internal event TreeViewNodePropertyChangedEventHandler NodePropertyChanged;

        /// <summary>
        /// Gets or sets child items.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
		 /// <sets>The childItems.</sets>
        internal object ChildItems
        {
            get
            {
                return childItems;
            }

            set
            {
                // Any previously bound source that does not raise collection change notifications
                // makes the setter return here, so the new value is ignored and the old source
                // stays bound.
                if (childItems != null)
                {
                    var childItemsCollection = childItems as INotifyCollectionChanged;
                    if (childItemsCollection == null)
                    {
                        return;
                    }

                    childItemsCollection.CollectionChanged -= this.ChildItems_CollectionChanged;
                }

                // Assigning null, or a source that is not tracked, leaves ChildItems null.
                childItems = null;
                if (value != null)
                {
                    var valueCollection = value as INotifyCollectionChanged;
                    if (valueCollection == null)
                    {
                        // A source that does not raise collection change notifications is never
                        // stored.
                        return;
                    }

                    childItems = value;
                    valueCollection.CollectionChanged += this.ChildItems_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Get the index of node in child nodes.
        /// </summary>
        /// <param name="record">Node item</param>
        /// <returns>Index of node in child nodes</returns>
        public int IndexOfNode(object record)
        {
            // Matching is by reference equality on Content, so two distinct but equal data items
            // are not treated as the same node.
            var node = this.FirstOrDefault(tnode => tnode.Content == record);

            if (node == null)
            {
                return -1;
            }

            return this.IndexOf(node);
        }

        /// <summary>
        /// Removes a range of items from the System.Collections.ObjectModel.Collection(T).
        /// </summary>
        /// <param name="index">Index value of specified node.</param>
        /// <param name="count">The specified number of nodes to remove.</param>
        public void RemoveRange(int index, int count)
        {
            // Removes from the highest index down so that earlier indices stay valid while items
            // shift; a count of zero or less removes nothing.
            for (int i = (index + count) - 1; i > index - 1; i--)
            {
                this.RemoveAt(i);
            }
        }

        /// <summary>
        /// Moves the item in the collection at the specified index to the new specified position in the collection.
        /// </summary>
        /// <param name="oldIndex">Current node index</param>
        /// <param name="index">New index to insert the node</param>
        public void Move(int oldIndex, int index)
        {
            TreeViewNode oldNode = this[oldIndex];
            if (oldNode == null)
            {
                throw new InvalidOperationException("There is no node in the given index to move");
            }

            // Suspending stops the RemoveAt and InsertItem calls below from raising Remove and
            // Add, so listeners see one Move event instead of two.
            this.Suspend();
            this.RemoveAt(oldIndex);
            // The index is applied after the removal, so it is a position in the list that is
            // already one item shorter.
            this.InsertItem(index, oldNode);
            this.Resume();
            this.RaiseCollectionChanged(this.ParentNode, -1, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, oldNode, index, oldIndex));
        }

        /// <summary>
        /// Gets the tree view node based on associated content.
        /// </summary>
        /// <param name="record">The content associated with node.</param>
        /// <returns>The associated node.</returns>
        public TreeViewNode GetNode(object record)
        {
            return this.FirstOrDefault(tnode => tnode.Content == record);
        }

        /// <summary>
        ///  Dispose the tree view node.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///  Suspend the collection changed in child tree nodes.
        /// </summary>
        internal void Suspend()
        {
            this.isInSuspend = true;
        }

        /// <summary>
        ///  Resume the collection changed in child tree nodes.
        /// </summary> 
        internal void Resume()
        {
            this.isInSuspend = false;
        }

        /// <summary>
        /// Raise the collection changed event when ever child tree nodes modified.
        /// </summary>
        /// <param name="node">The tree node modified.</param>
        /// <param name="count">The count of node.</param>
        /// <param name="e">The event argument.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        internal void RaiseCollectionChanged(TreeViewNode node, int count, NotifyCollectionChangedEventArgs e)
        {
            if (!this.isInSuspend)
            {
                if (this.ParentNode != null)
                {
                    // HasChildNodes becomes true only when the added items are now the whole
                    // collection, that is, when the parent went from empty to having children.
                    if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems.Count == this.Count)
                    {
                        this.ParentNode.HasChildNodes = true;
                    }
                    else if (e.Action == NotifyCollectionChangedAction.Remove && this.Count == 0)
                    {
                        this.ParentNode.HasChildNodes = false;
                    }
                    else if (e.Action == NotifyCollectionChangedAction.Reset)
                    {
                        this.ParentNode.HasChildNodes = false;
                    }

                    // Changes reach the top of the tree through the root node's notifier; the
                    // node's own NodeCollectionChanged is raised after that.
                    this.NotifyCollectionChangedToRootNode(node, count, e);
                }

                if (this.NodeCollectionChanged != null)
                {
                    this.NodeCollectionChanged(node, count, e);
                }
            }
        }

        /// <summary>
        /// Notify the collection changed in child tree nodes.
        /// </summary>
        /// <param name="node">The tree node.</param>
        /// <param name="count">The count of the node.</param>
        /// <param name="args">The event argument.</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Reviewed. Suppression is OK here.")]
        internal void NotifyCollectionChangedToRootNode(TreeViewNode node, int count, NotifyCollectionChangedEventArgs args)
        {
            // The walk starts at the node that was passed in, which is the parent of this
            // collection, not at one of its members.
            TreeViewNode topmostParent = node;
            /* Walk to topmost parent. */
            while (topmostParent.ParentNode != null)
            {
                topmostParent = topmostParent.ParentNode;
            }

            topmostParent.NotifyCollectionChangedToRootNode(node, count, args);
        }

        /// <summary>
        /// Inserts the node at the specified index of this collection.
        /// </summary>
        /// <param name="index">Index value of specified node</param>
        /// <param name="node">Node that has been inserted.</param>
        protected override void InsertItem(int index, TreeViewNode node)
        {
            // A null node is dropped without an exception and no Add event is raised.
            if (node == null)
            {
                return;
            }

            node.ParentNode = this.ParentNode;
            base.InsertItem(index, node);
            node.SetDirtyOnExpandOrCollapse();
            // Only root-level collections subscribe to their nodes. Nested changes bubble up
            // through NotifyCollectionChangedToRootNode instead.
            if (this.ParentNode == null)
            {
                this.WireEvents(node);
            }
            
            // The count of -1 passed here and in the other single-item paths means no row count
            // was computed for this change.
            this.RaiseCollectionChanged(this.ParentNode, -1, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, node, index));
        }

        /// <summary>
        /// Removes all list items.
        /// </summary>
        protected override void ClearItems()
        {
            if (this.Any())
            {
                int deleteCount = 0;
                TreeViewNode treeViewChildNode = null;

                if (this.ParentNode == null)
                {
                    for (int i = 0; i < this.Count; i++)
                    {
                        treeViewChildNode = this[i];
                        // Each root node adds its cached row amount to the count of display rows
                        // to delete, for example 3 roots of 1, 4 and 2 rows give 7.
                        deleteCount += treeViewChildNode.GetYAmountCache();

                        this.UnWireEvents(treeViewChildNode);
                        treeViewChildNode.UnSubscribeContentPropertyChange();
                        treeViewChildNode = null;
                    }
                }
                else
                {
                    // Subtracts one because the parent row itself stays visible and only its
                    // descendants go away.
                    deleteCount = this.ParentNode.GetYAmountCache() - 1;

                    this.ParentNode.SetDirtyOnExpandOrCollapse();
                }

                // Items are unwired before the list is cleared, because after the clear the nodes
                // can no longer be reached to unsubscribe them.
                base.ClearItems();

                this.RaiseCollectionChanged(this.ParentNode, deleteCount, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Removes the node at the specified index from this collection.
        /// </summary>
        /// <param name="index">Index of specified node.</param>
        protected override void RemoveItem(int index)
        {
            var nodeToRemove = this[index];
            // The node is read before base removal because the index no longer points at it once
            // it has been removed.
            base.RemoveItem(index);

            if (this.ParentNode == null)
            {
                this.UnWireEvents(nodeToRemove);
            }
            else
            {
                this.ParentNode.SetDirtyOnExpandOrCollapse();
            }

            this.RaiseCollectionChanged(this.ParentNode, -1, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, nodeToRemove, index));
        }

        /// <summary>
        /// Replaces the node at the specified index from this collection.
        /// </summary>
        /// <param name="index">Specified index</param>
        /// <param name="item">Item to set at specified index</param>
        protected override void SetItem(int index, TreeViewNode item)
        {
            var nodeToReplace = this[index];

            if (item == null)
            {
                throw new InvalidOperationException("Replace node should not be null");
            }

            // Remove and Insert run through the overrides, so Remove and Add events are raised for
            // the replacement, not a Replace event.
            this.Remove(nodeToReplace);
            this.Insert(index, item);

            this[index].ParentNode = this.ParentNode;
            this[index].SetDirtyOnExpandOrCollapse();
            // This writes the same item into the same slot again after the insert, through the
            // base implementation, so no further events are raised.
            base.SetItem(index, item);
        }

        /// <summary>
        /// Dispose the tree view node.
        /// </summary>
        /// <param name="isDisposing">Represents the status of disposing</param>
        protected virtual void Dispose(bool isDisposing)
        {
            /* Unsubscript child items collection. */
            if (this.ChildItems != null)
            {
                var childItemsCollection = childItems as INotifyCollectionChanged;

                if (childItemsCollection != null)
                {
                    childItemsCollection.CollectionChanged -= this.ChildItems_CollectionChanged;
                }
            }

            foreach (TreeViewNode node in this)
            {
                if (this.ParentNode == null)
                {
                    this.UnWireEvents(node);
                }

                // Each child node is disposed along with its collection, so nodes must not be
                // reused after Dispose.
                node.Dispose();
            }

            this.Clear();
            this.ParentNode = null;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        private void SetHasChildNodes(TreeViewNode node)
        {
            if (node.ParentNode == null || node.ParentNode.ChildNodes == null)
            {
                return;
            }

            if (node.ParentNode.ChildNodes.Count > 0)
            {
                node.ParentNode.HasChildNodes = true;
            }
            else
            {
                node.ParentNode.HasChildNodes = false;
            }
        }

        private void RaiseNodePropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            this.NodePropertyChanged?.Invoke(node, notificationSource, e);
        }

        /// <summary>
        /// Invoked whenever the ChildNodesCollection has updated.
        /// </summary>
        /// <param name="treeViewNode">The instance containing the event data.</param>
        /// <param name="count">The Count of node.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void Node_TreeViewNodeChildNodesCollectionChanged(TreeViewNode treeViewNode, int count, NotifyCollectionChangedEventArgs e)
        {
            this.RaiseCollectionChanged(treeViewNode, count, e);
        }

        private void Node_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            this.RaiseNodePropertyChanged(node, notificationSource, e);
        }

        private void ChildItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // While a Move is in progress, changes from the source are ignored so they do not
            // interleave with it.
            if (this.isInSuspend)
            {
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var index = e.NewStartingIndex;
                foreach (var item in e.NewItems)
                {
                    // Root nodes are level 0 and each child is one deeper than its parent, for
                    // example the children of a level 2 node are level 3.
                    var level = this.ParentNode == null ? 0 : this.ParentNode.Level + 1;
                    var node = new TreeViewNode(item, level, false, this.ParentNode);
                    // The items of a batch are inserted one after another from NewStartingIndex,
                    // keeping the source's order.
                    this.Insert(index++, node);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    var node = this.GetNode(item);
                    this.Remove(node);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
               var level = this.ParentNode == null ? 0 : this.ParentNode.Level + 1;
                var node = new TreeViewNode(e.NewItems[0], level, false, this.ParentNode);
                // Only the first new item is used; a Replace carrying several items maps only to
                // one slot.
                this[e.NewStartingIndex] = node;
            }
            else if (e.Action == NotifyCollectionChangedAction.Move)
            {
                this.Move(e.OldStartingIndex, e.NewStartingIndex);
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset from the source clears every node, and ClearItems then raises a single
                // Reset event.
                this.Clear();
            }
        }

        private void WireEvents(TreeViewNode node)
        {
            node.TreeViewNodePropertyChanged += this.Node_PropertyChanged;
            node.TreeViewNodeChildNodesCollectionChanged += this.Node_TreeViewNodeChildNodesCollectionChanged;
        }

        private void UnWireEvents(TreeViewNode node)
        {
            node.TreeViewNodePropertyChanged -= this.Node_PropertyChanged;
            node.TreeViewNodeChildNodesCollectionChanged -= this.Node_TreeViewNodeChildNodesCollectionChanged;
        }
	}
}
