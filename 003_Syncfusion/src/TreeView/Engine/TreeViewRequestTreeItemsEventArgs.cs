/// <summary>
/// Defines the class for the treeView request tree items event args..
/// </summary>
namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections;

    /// <summary>    
    /// Defines the TreeViewRequestTreeItemsEventArgs instance for TreeView.
    /// </summary>
    internal class TreeViewRequestTreeItemsEventArgs : EventArgs
    {
        /// <summary>
        /// Represents the parent node of this node.
        /// </summary>
        private TreeViewNode parentNode;

        /// <summary>
        /// Check whether the child node can be added or not
        /// </summary>
        private bool canAddChildNode;

        /// <summary>
        /// Represents the parent item object.
        /// </summary>
        private object parentItem;

        /// <summary>
        /// Represents the child items of this node.
        /// </summary>
        private IEnumerable childItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewRequestTreeItemsEventArgs" /> class.
        /// </summary>
        /// <param name="parentItem">Takes object as a parameter.</param>
        public TreeViewRequestTreeItemsEventArgs(object parentItem)
        {
            // Used for the root request: ParentNode stays null and CanAddChildNode stays false
            // unless set later.
            this.parentItem = parentItem;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewRequestTreeItemsEventArgs" /> class.
        /// </summary>
        /// <param name="parentNode">Takes TreeViewnode as a parameter.</param>
        /// <param name="parentItem">Take object as a parameter.</param>
        /// <param name="addChildNode">checks whether the childnode can be added or not.</param>
        public TreeViewRequestTreeItemsEventArgs(TreeViewNode parentNode, object parentItem, bool addChildNode)
        {
            this.parentItem = parentItem;
            this.parentNode = parentNode;
            this.canAddChildNode = addChildNode;
        }

        /// <summary>
        /// Gets the value that indicates the node.
        /// </summary>
        public TreeViewNode ParentNode
        {
            get
            {
                return this.parentNode;
            }
        }

        /// <summary>
        /// Gets the value indicating the item.
        /// </summary>
        public object ParentItem
        {
            get
            {
                return this.parentItem;
            }
        }

        /// <summary>
        /// Gets or sets the collection of the items.
        /// </summary>
        public IEnumerable ChildItems
        {
            get
            {
                return this.childItems;
            }

            // Filled by whoever handles the request. A null value means no nodes are created for
            // the parent.
            set
            {
                this.childItems = value;
            }
        }

        /// <summary>
        /// Set by PopulateTree, and by the node-based constructor through its third argument.
        /// </summary>
        internal bool CanAddChildNode
        {
            get
            {
                return this.canAddChildNode; 
            }

            set
            {
                this.canAddChildNode = value;
            }
        }
    }
}
