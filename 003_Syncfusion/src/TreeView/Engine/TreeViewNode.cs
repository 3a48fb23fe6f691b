namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// A node of the tree: a data object (or a plain value) with its child nodes, its level and
    /// its expanded state. A node caches the number of display rows it takes (its own row plus
    /// the rows of its visible descendants) and marks that cache dirty when a change makes it
    /// stale. Property and child-collection changes anywhere below a root node are raised on the
    /// root node, which is the only node its collection listens to.
    /// </summary>
    public class TreeViewNode : IDisposable
    {
        /// <summary>
        /// Child items handed over through <see cref="ChildItemSource"/>. The collection view
        /// builds the child nodes from them and then clears this field.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Written by the collection view.")]
        internal IEnumerable childItemSource;

        private object content;

        private int level;

        private bool isExpanded;

        private bool hasChildNodes;

        private bool showExpanderAnimation;

        private TreeViewNode parentNode;

        private TreeViewNodeCollection childNodes;

        /// <summary>
        /// The cached number of display rows (see <see cref="GetYAmountCache"/>).
        /// </summary>
        private int yAmountCache;

        /// <summary>
        /// True while <see cref="yAmountCache"/> must be computed again.
        /// </summary>
        private bool isDirty = true;

        /// <summary>
        /// True while the node listens to PropertyChanged of its content.
        /// </summary>
        private bool isContentSubscribed;

        private bool isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewNode"/> class: a collapsed root
        /// node without content. Its level follows the parent it gets when it is added to
        /// another node's <see cref="ChildNodes"/>.
        /// </summary>
        public TreeViewNode()
        {
            this.childNodes = new TreeViewNodeCollection(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewNode"/> class.
        /// </summary>
        /// <param name="content">The data object the node shows.</param>
        /// <param name="level">The depth of the node; 0 for a root node.</param>
        /// <param name="isExpanded">Whether the node starts expanded.</param>
        /// <param name="parent">The parent node; null for a root node.</param>
        public TreeViewNode(object content, int level, bool isExpanded, TreeViewNode parent)
            : this()
        {
            this.content = content;
            this.level = level;
            this.isExpanded = isExpanded;
            this.parentNode = parent;
        }

        /// <summary>
        /// Raised on the topmost node when a property of this node, of any node below it, or of
        /// their contents changes. The handler gets the node that changed.
        /// </summary>
        internal event TreeViewNodePropertyChangedEventHandler TreeViewNodePropertyChanged;

        /// <summary>
        /// Raised on the topmost node when the child nodes of this node, or of any node below it,
        /// change. The handler gets the node whose children changed.
        /// </summary>
        internal event TreeViewNodeChildNodesCollectionChangedEventHandler TreeViewNodeChildNodesCollectionChanged;

        /// <summary>
        /// Gets or sets the data object the node shows.
        /// </summary>
        public object Content
        {
            get
            {
                return this.content;
            }

            set
            {
                if (this.content == value)
                {
                    return;
                }

                // A subscription to the old content moves to the new one.
                bool wasSubscribed = this.isContentSubscribed;
                this.UnSubscribeContentPropertyChange();
                this.content = value;
                if (wasSubscribed)
                {
                    this.SubscribeContentPropertyChange();
                }

                this.RaisePropertyChanged("Content");
            }
        }

        /// <summary>
        /// Gets the depth of the node: 0 for a root node, and one more than its parent otherwise.
        /// </summary>
        public int Level
        {
            get
            {
                return this.parentNode == null ? this.level : this.parentNode.Level + 1;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the child nodes are shown.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }

            set
            {
                if (this.isExpanded == value)
                {
                    return;
                }

                this.isExpanded = value;
                // The rows of this node and of every ancestor change with it.
                this.SetDirtyOnExpandOrCollapse();
                this.RaisePropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Gets the parent node; null for a root node.
        /// </summary>
        public TreeViewNode ParentNode
        {
            get
            {
                return this.parentNode;
            }

            internal set
            {
                this.parentNode = value;
            }
        }

        /// <summary>
        /// Gets the child nodes.
        /// </summary>
        public TreeViewNodeCollection ChildNodes
        {
            get
            {
                return this.childNodes;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the node has child nodes, that is, whether it
        /// shows an expander.
        /// </summary>
        public bool HasChildNodes
        {
            get
            {
                return this.hasChildNodes;
            }

            set
            {
                if (this.hasChildNodes == value)
                {
                    return;
                }

                this.hasChildNodes = value;
                this.RaisePropertyChanged("HasChildNodes");
            }
        }

        /// <summary>
        /// Gets or sets the items to build the child nodes from. The collection view replaces
        /// the child nodes with nodes for these items.
        /// </summary>
        public IEnumerable ChildItemSource
        {
            get
            {
                return this.childItemSource;
            }

            set
            {
                this.childItemSource = value;
                this.RaisePropertyChanged("ChildItemSource");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the node shows a busy indicator in place of
        /// its expander, as while its children are loaded on demand.
        /// </summary>
        public bool ShowExpanderAnimation
        {
            get
            {
                return this.showExpanderAnimation;
            }

            set
            {
                if (this.showExpanderAnimation == value)
                {
                    return;
                }

                this.showExpanderAnimation = value;
                this.RaisePropertyChanged("ShowExpanderAnimation");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the node's row is selected.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets the number of rows shown below the node: its visible descendants. It is 0 for a
        /// collapsed node.
        /// </summary>
        public int VisibleNodesCount
        {
            get
            {
                return this.GetYAmountCache() - 1;
            }
        }

        /// <summary>
        /// Gets the number of display rows the node takes: its own row, plus, when it is
        /// expanded, the rows of each child node. The value is cached until the node is marked
        /// dirty.
        /// </summary>
        /// <returns>The number of rows, at least 1.</returns>
        public int GetYAmountCache()
        {
            if (this.isDirty)
            {
                int amount = 1;
                if (this.isExpanded)
                {
                    amount += this.GetChildrenYAmount();
                }

                this.yAmountCache = amount;
                this.isDirty = false;
            }

            return this.yAmountCache;
        }

        /// <summary>
        /// Gets the number of rows the node's children take when the node is expanded, whether
        /// or not it is expanded now; after a collapse, these are the rows that were hidden.
        /// </summary>
        /// <returns>The number of rows of the child nodes.</returns>
        public int GetYAmountCacheOfCollaspedNode()
        {
            return this.GetChildrenYAmount();
        }

        /// <summary>
        /// Marks the cached row count of this node as stale.
        /// </summary>
        public void SetDirty()
        {
            this.isDirty = true;
        }

        /// <summary>
        /// Marks the cached row counts of this node and of every ancestor as stale, as after an
        /// expand, a collapse or a change of child nodes.
        /// </summary>
        public void SetDirtyOnExpandOrCollapse()
        {
            for (TreeViewNode node = this; node != null; node = node.parentNode)
            {
                node.isDirty = true;
            }
        }

        /// <summary>
        /// Listens to property changes of the content, which are then raised as
        /// <see cref="PropertyChangeNotificationSource.Content"/> changes of this node.
        /// </summary>
        /// <returns>False when the content does not implement <see cref="INotifyPropertyChanged"/>.</returns>
        public bool SubscribeContentPropertyChange()
        {
            var notifier = this.content as INotifyPropertyChanged;
            if (notifier == null)
            {
                return false;
            }

            if (!this.isContentSubscribed)
            {
                notifier.PropertyChanged += this.Content_PropertyChanged;
                this.isContentSubscribed = true;
            }

            return true;
        }

        /// <summary>
        /// Stops listening to property changes of the content.
        /// </summary>
        public void UnSubscribeContentPropertyChange()
        {
            var notifier = this.content as INotifyPropertyChanged;
            if (notifier != null && this.isContentSubscribed)
            {
                notifier.PropertyChanged -= this.Content_PropertyChanged;
            }

            this.isContentSubscribed = false;
        }

        /// <summary>
        /// Raises <see cref="TreeViewNodeChildNodesCollectionChanged"/> on the topmost node.
        /// </summary>
        /// <param name="node">The node whose child nodes changed.</param>
        /// <param name="count">The number of rows involved, or -1.</param>
        /// <param name="args">The change.</param>
        public void NotifyCollectionChangedToRootNode(TreeViewNode node, int count, NotifyCollectionChangedEventArgs args)
        {
            var handler = this.GetTopmostNode().TreeViewNodeChildNodesCollectionChanged;
            if (handler != null)
            {
                handler(node, count, args);
            }
        }

        /// <summary>
        /// Releases the node: it stops listening to its content, and its child nodes are
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the node.
        /// </summary>
        /// <param name="isDisposing">True when called from <see cref="Dispose()"/>.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            if (!isDisposing || this.isDisposed)
            {
                return;
            }

            this.isDisposed = true;
            this.UnSubscribeContentPropertyChange();
            this.TreeViewNodePropertyChanged = null;
            this.TreeViewNodeChildNodesCollectionChanged = null;
            this.childItemSource = null;
            this.childNodes.Dispose();
        }

        private int GetChildrenYAmount()
        {
            int amount = 0;
            foreach (var child in this.childNodes)
            {
                amount += child.GetYAmountCache();
            }

            return amount;
        }

        private TreeViewNode GetTopmostNode()
        {
            TreeViewNode node = this;
            while (node.parentNode != null)
            {
                node = node.parentNode;
            }

            return node;
        }

        private void RaisePropertyChanged(string propertyName)
        {
            this.NotifyPropertyChangedToRootNode(PropertyChangeNotificationSource.Tree, new PropertyChangedEventArgs(propertyName));
        }

        private void NotifyPropertyChangedToRootNode(PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            var handler = this.GetTopmostNode().TreeViewNodePropertyChanged;
            if (handler != null)
            {
                handler(this, notificationSource, e);
            }
        }

        private void Content_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.NotifyPropertyChangedToRootNode(PropertyChangeNotificationSource.Content, e);
        }
    }
}
