namespace Syncfusion.Android.TreeView
{
    using System;
    using System.ComponentModel;
    using Syncfusion.TreeView.Engine;

    /// <summary>
    /// Provides information about events raised when a <see cref="TreeViewNode"/> is expanding or collapsing.
    /// </summary>
    [global::Android.Runtime.PreserveAttribute(AllMembers = true)]
    public class NodeExpandingCollapsingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeExpandingCollapsingEventArgs"/> class.
        /// </summary>
        public NodeExpandingCollapsingEventArgs()
        {
        }

        /// <summary>
        /// Gets the node.
        /// </summary>
        /// <value>
        /// The node.
        /// </value>
        public TreeViewNode Node
        {
            get;
            // The setter is internal, so only the engine can assign the node; a handler can cancel
            // through the inherited Cancel flag.
            internal set;
        }
    }

    /// <summary>
    /// Provides information about events raised when a <see cref="TreeViewNode"/> is expanded or collpased.
    /// </summary>
    [global::Android.Runtime.PreserveAttribute(AllMembers = true)]
    public class NodeExpandedCollapsedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeExpandedCollapsedEventArgs"/> class.
        /// </summary>
        public NodeExpandedCollapsedEventArgs()
        {
        }

        /// <summary>
        /// Gets the node.
        /// </summary>
        /// <value>
        /// The node.
        /// </value>
        public TreeViewNode Node
        {
            get;
            // The node is set by the engine after the expand or collapse has finished; handlers
            // only read it.
            internal set;
        }
    }
}
