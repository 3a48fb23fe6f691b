/// <summary>
/// Defines the class for the Unbound collection view.
/// </summary>
namespace Syncfusion.TreeView.Engine
{
    /// <summary>    
    /// Defines the tree Unboundview for TreeView.
    /// </summary>
    internal class TreeUnboundCollectionView : TreeCollectionView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeUnboundCollectionView" /> class.
        /// </summary>
        /// <param name="treeViewNodes">Take the collection of TreeViewNodes as a parameter</param>
        /// <param name="treeView">Takes TreeView as a parameter.</param>
        public TreeUnboundCollectionView(TreeViewNodeCollection treeViewNodes, ITreeCollectionView treeView)
            : base(treeView)
        {
            // The nodes are used as supplied; this view never creates nodes. With null, no
            // handlers are attached.
            this.Nodes = treeViewNodes;

            if (treeViewNodes != null)
            {
                treeViewNodes.NodePropertyChanged += new TreeViewNodePropertyChangedEventHandler(this.Nodes_PropertyChanged);
                treeViewNodes.NodeCollectionChanged += new TreeViewNodeChildNodesCollectionChangedEventHandler(this.Nodes_CollectionChanged);
            }
        }

        /// <summary>
        /// Populate the given Tree node with children items.
        /// </summary>
        /// <param name="args">Takes tree view request item event calss as a parameter.</param>
        internal override void RequestTreeItems(TreeViewRequestTreeItemsEventArgs args)
        {
            base.RequestTreeItems(args);
        }
        
        /// <summary>
        /// Performs the application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="isDisposing">check if needs to dispose.</param>
        protected override void Dispose(bool isDisposing)
        {
            // With isDisposing false, nothing is released, and the base Dispose is not called
            // either.
            if (!isDisposing)
            {
                return;
            }

            if (this.Nodes != null)
            {
                // Handlers are removed before the base disposes the collection and sets it to
                // null.
                this.Nodes.NodePropertyChanged -= new TreeViewNodePropertyChangedEventHandler(this.Nodes_PropertyChanged);
                this.Nodes.NodeCollectionChanged -= new TreeViewNodeChildNodesCollectionChangedEventHandler(this.Nodes_CollectionChanged);
            }

            base.Dispose(isDisposing);
        }
    }
}
