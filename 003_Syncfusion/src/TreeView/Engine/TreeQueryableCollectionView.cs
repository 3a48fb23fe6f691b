/// <summary>
/// Defines the class for the Query able collection view.
/// </summary>
namespace Syncfusion.TreeView.Engine
{
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    
    /// <summary>    
    /// Defines the Tree QueryableView for TreeView.
    /// </summary>
    internal class TreeQueryableCollectionView : TreeCollectionView
    {
        /// <summary>
        /// Backing Field for Source property.
        /// </summary>
        internal IEnumerable Source;

        /// <summary>
        /// Filled on the first GetFirstItem call and returned from then on. Changes to Source do
        /// not update it.
        /// </summary>
        internal object FirstItem;

        /// <summary>
        /// Represents the refresh mode of the view.
        /// </summary>
        private TreeViewRefreshMode refreshMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeQueryableCollectionView" /> class.
        /// </summary>
        /// <param name="source">Takes Query able source as a parameter.</param>
        /// <param name="treeView">Takes TreeView as a parameter.</param>
        public TreeQueryableCollectionView(IEnumerable source, ITreeCollectionView treeView)
        {
            // SetSource is virtual and runs before treeView is assigned, so an override must not
            // use the tree view.
            this.SetSource(source);
            this.treeView = treeView;
        }

        /// <summary>
        /// The event that raised when a node is property is changed.
        /// </summary>
        /// <param name="node">The node prop is changed.</param>
        /// <param name="notificationSource">Specify the source of notification.</param>
        /// <param name="e">The event arg.</param>
        internal override void Nodes_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            // A tree-sourced ChildItemSource change rebuilds the children from the node's
            // ChildItemSource.
            if (notificationSource == PropertyChangeNotificationSource.Tree && e.PropertyName == "ChildItemSource")
            {
                this.PopulateNodes(node, node.ChildItemSource);
                node.SetDirty();
                // Every ancestor is marked dirty as well, because the subtree below each of them
                // changed.
                for (TreeViewNode n = node.ParentNode; n != null; n = n.ParentNode)
                {
                    n.SetDirty();
                }

                // The field is cleared once the children are built, so the items are not held
                // after this.
                node.childItemSource = null;
            }
            else if (notificationSource == PropertyChangeNotificationSource.Content)
            {
                if (this.treeView.HierarchyPropertyDescriptors.Any(hd => hd.ChildPropertyName == e.PropertyName) || e.PropertyName == this.treeView.ChildPropertyName)
                {
                    // Taken before clearing; it is passed on together with the new count taken
                    // after the request.
                    int oldChildCount = node.GetYAmountCache() - 1;
                    node.ChildNodes.Suspend();
                    // The children must be empty here, because PopulateTreeNodes fills a parent
                    // only when its ChildNodes count is zero.
                    node.ChildNodes.Clear();
                    node.HasChildNodes = false;
                    node.ChildNodes.Resume();
                    this.RootNode.SetDirty();
                    this.RequestTreeItems(node);
                    int newChildCount = node.GetYAmountCache() - 1;

                    // The tree view is told only when the node's rows are actually shown: it has
                    // no collapsed ancestor and is expanded itself.
                    if (this.IsNodeVisible(node) && node.IsExpanded)
                    {
                        this.ChildItemsSourceChanged(node, oldChildCount, newChildCount, e);
                    }
                }
            }
            else
            {
                // Other tree-sourced changes go to the base, which honours
                // SuspendPropertyChangeProcess.
                base.Nodes_PropertyChanged(node, notificationSource, e);
            }
        }

        /// <summary>
        /// Gets the first item of the collection.
        /// </summary>
        /// <returns>The first item object.</returns>
        internal virtual object GetFirstItem()
        {
            // Any exception while reading the source gives null instead of being thrown.
            try
            {
                if (this.FirstItem == null)
                {
                    if (this.Source == null)
                    {
                        return null;
                    }

                    IEnumerator enumerator = this.Source.GetEnumerator();

                    if (enumerator == null)
                    {
                        return null;
                    }

                    if (!enumerator.MoveNext())
                    {
                        return null;
                    }

                    // Only the first element is read. Later calls return this cached value without
                    // enumerating again.
                    this.FirstItem = enumerator.Current;
                    return this.FirstItem;
                }
                else
                {
                    return this.FirstItem;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Used to populate the root nodes.
        /// </summary>
        /// <param name="rootItems">Takes IEnumerable as parameter.</param>
        internal void PopulateRootNodes(IEnumerable rootItems)
        {
            // Root nodes are created collapsed at level 0.
            this.CreateTreeNodes(rootItems, this.Nodes, false);
        }

        /// <summary>
        /// Populate the given Tree node with children items.
        /// </summary>
        /// <param name="args">Request child nodes today Tree.</param>
        internal void PopulateTreeNodes(TreeViewRequestTreeItemsEventArgs args)
        {
            if (args.ParentItem == null)
            {
                // A root request with null ChildItems leaves the root collection untouched.
                if (args.ChildItems != null)
                {
                    this.Nodes.Suspend();
                    this.PopulateRootNodes(args.ChildItems);
                    this.Nodes.Resume();
                }
            }
            else
            {
                // Existing children are kept, so a parent is filled only once until it is cleared.
                if (args.ParentNode.ChildNodes.Count == 0)
                {
                    this.PopulateNodes(args.ParentNode, args.ChildItems);
                }
            }
        }

        /// <summary>
        /// Populate the given node with child items.
        /// </summary>
        /// <param name="parentNode">Take tree node as parameter.</param>
        /// <param name="childItems">Take enumerable items as parameter.</param>
        internal void PopulateNodes(TreeViewNode parentNode, IEnumerable childItems)
        {
            parentNode.ChildNodes.Suspend();
            if (parentNode.ChildNodes.Any())
            {
                parentNode.ChildNodes.Clear();
            }

            this.CreateTreeNodes(childItems, parentNode.ChildNodes, false, parentNode);
            parentNode.ChildNodes.Resume();

            // HasChildNodes follows the result, so an empty or null source marks the parent as
            // childless.
            if (parentNode.ChildNodes.Any())
            {
                parentNode.HasChildNodes = true;
            }
            else
            {
                parentNode.HasChildNodes = false;
            }
        }

        /// <summary>
        /// Ensures the collection view is intialized.
        /// </summary>
        protected internal override void EnsureInitialized()
        {
            // PopulateTree and ExpandNodes read this.Nodes through GetNodes. Clearing the mode and
            // creating the collection first keeps that read from starting initialization again.
            this.refreshMode = TreeViewRefreshMode.None;
            if (this.NodeCollection != null)
            {
                this.NodeCollection.Dispose();
                this.NodeCollection = null;
            }

            // The root collection has no parent node.
            this.NodeCollection = new TreeViewNodeCollection(null);
            this.NodeCollection.NodePropertyChanged += new TreeViewNodePropertyChangedEventHandler(this.Nodes_PropertyChanged);
            this.NodeCollection.NodeCollectionChanged += new TreeViewNodeChildNodesCollectionChangedEventHandler(this.Nodes_CollectionChanged);
            this.PopulateTree();

            // Without a tree view the roots are still populated, but nothing is expanded.
            if ((this.treeView == null))
            {
                return;
            }

            if (this.treeView.AutoExpandMode == AutoExpandMode.AllNodesExpanded)
            {
                this.ExpandNodes(-1);
            }
            else if (this.treeView.AutoExpandMode == AutoExpandMode.RootNodesExpanded)
            {
                this.ExpandNodes(0);
            }
            else
            {
                // With no auto expansion, the root nodes' children are requested but none is
                // expanded.
                this.RequestTreeItems(this.Nodes);
            }
        }
        protected internal override TreeViewNodeCollection GetNodes()
        {
            // A missing collection or a deferred refresh rebuilds the whole tree on the next read.
            if (this.NodeCollection == null || this.refreshMode == TreeViewRefreshMode.DeferRefresh)
            {
                this.EnsureInitialized();
            }

            return base.GetNodes();
        }

        /// <summary>
        /// Create the tree nodes withiout any child nodes.
        /// </summary>
        /// <param name="item">Take the node item as parameter.</param>
        /// <param name="level">Take the level of the node as parameter.</param>
        /// <param name="isExpanded">Check whether the node is exapnded or not.</param>
        /// <param name="parentNode">Take the parent node as parameter.</param>
        /// <returns>The treeview node.</returns>
        protected internal override TreeViewNode CreateTreeNode(object item, int level, bool isExpanded, TreeViewNode parentNode)
        {
            return new TreeViewNode(item, level, isExpanded, parentNode);
        }

        /// <summary>
        /// Sets the collection has source.
        /// </summary>
        /// <param name="source">Take the source as parameter.</param>
        protected virtual void SetSource(IEnumerable source)
        {
            this.Source = source;
        }
        
        /// <summary>
        /// Performs the application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="isDisposing">check if needs to dispose.</param>
        protected override void Dispose(bool isDisposing)
        {
            if (this.NodeCollection != null)
            {
                // Handlers are removed while the collection still exists, because the base
                // disposes it and sets it to null.
                this.NodeCollection.NodePropertyChanged -= new TreeViewNodePropertyChangedEventHandler(this.Nodes_PropertyChanged);
                this.NodeCollection.NodeCollectionChanged -= new TreeViewNodeChildNodesCollectionChangedEventHandler(this.Nodes_CollectionChanged);
                this.Nodes.ChildItems = null;
            }

            base.Dispose(isDisposing);
            this.Source = null;
            this.DetachTreeView();
        }
    }
}
