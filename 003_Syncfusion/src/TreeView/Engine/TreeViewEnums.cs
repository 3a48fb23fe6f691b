namespace Syncfusion.TreeView.Engine
{
    using System;

    /// <summary>
    /// Tells where a node property change came from.
    /// </summary>
    public enum PropertyChangeNotificationSource
    {
        /// <summary>
        /// A property of the node itself (IsExpanded, HasChildNodes, Content, ...).
        /// </summary>
        Tree,

        /// <summary>
        /// A property of the data object held in the node's Content.
        /// </summary>
        Content
    }

    /// <summary>
    /// Tells whether a collection view rebuilds its nodes on the next read.
    /// </summary>
    internal enum TreeViewRefreshMode
    {
        /// <summary>
        /// The nodes are up to date.
        /// </summary>
        None,

        /// <summary>
        /// The nodes are rebuilt from the source when they are next read.
        /// </summary>
        DeferRefresh
    }

    /// <summary>
    /// Which change notifications of the bound data the tree listens to.
    /// </summary>
    [Flags]
    public enum NotificationSubscriptionMode
    {
        /// <summary>
        /// No notification is listened to.
        /// </summary>
        None = 0,

        /// <summary>
        /// Collection changes of the items source and of child item collections add, remove,
        /// move and replace nodes.
        /// </summary>
        CollectionChange = 1,

        /// <summary>
        /// Property changes of the data objects are forwarded to the tree.
        /// </summary>
        PropertyChange = 2
    }

    /// <summary>
    /// Which nodes are expanded when the tree is built.
    /// </summary>
    public enum AutoExpandMode
    {
        /// <summary>
        /// Every node starts collapsed.
        /// </summary>
        None,

        /// <summary>
        /// The root nodes start expanded.
        /// </summary>
        RootNodesExpanded,

        /// <summary>
        /// Every node that has children starts expanded.
        /// </summary>
        AllNodesExpanded
    }

    /// <summary>
    /// When child nodes are created.
    /// </summary>
    public enum TreeNodePopulationMode
    {
        /// <summary>
        /// A node's children are created when they are first needed (when the node is expanded,
        /// or when its parent is expanded, to know whether it shows an expander).
        /// </summary>
        OnDemand
    }
}
