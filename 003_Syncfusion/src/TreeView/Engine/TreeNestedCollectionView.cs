namespace Syncfusion.TreeView.Engine
{
    using System.Collections;
    using System.Linq;

    /// <summary>
    /// The collection view for an items source whose items hold their children in a property
    /// (the tree view's ChildPropertyName, or the matching HierarchyPropertyDescriptor). The root
    /// nodes are the items of the source; a node's children are read from its item when they are
    /// requested.
    /// </summary>
    internal class TreeNestedCollectionView : TreeQueryableCollectionView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TreeNestedCollectionView"/> class.
        /// </summary>
        /// <param name="source">The root items.</param>
        /// <param name="treeView">The tree view that names the child property.</param>
        public TreeNestedCollectionView(IEnumerable source, ITreeCollectionView treeView)
            : base(source, treeView)
        {
        }

        /// <summary>
        /// Supplies the items of a request (the source for the root request, the item's
        /// children otherwise) and creates the nodes for them.
        /// </summary>
        /// <param name="e">The request.</param>
        internal override void RequestTreeItems(TreeViewRequestTreeItemsEventArgs e)
        {
            if (e.ParentItem == null)
            {
                e.ChildItems = this.Source;
            }
            else
            {
                e.ChildItems = this.GetChildItems(e.ParentItem);
            }

            this.PopulateTreeNodes(e);
        }

        /// <summary>
        /// Reads the children of an item.
        /// </summary>
        /// <param name="item">The parent item.</param>
        /// <returns>The children; null when the item has none or no child property is named.</returns>
        private IEnumerable GetChildItems(object item)
        {
            if (this.treeView == null)
            {
                return null;
            }

            string propertyName = null;
            var descriptors = this.treeView.HierarchyPropertyDescriptors;
            if (descriptors != null)
            {
                var descriptor = descriptors.FirstOrDefault(d => d.TargetType != null && d.TargetType.IsInstanceOfType(item));
                if (descriptor != null)
                {
                    propertyName = descriptor.ChildPropertyName;
                }
            }

            if (string.IsNullOrEmpty(propertyName))
            {
                propertyName = this.treeView.ChildPropertyName;
            }

            if (string.IsNullOrEmpty(propertyName))
            {
                return null;
            }

            return TreeViewCollectionHelper.GetValue(item, propertyName) as IEnumerable;
        }
    }
}
