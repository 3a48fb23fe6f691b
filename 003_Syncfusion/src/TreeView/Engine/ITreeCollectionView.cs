namespace Syncfusion.TreeView.Engine
{
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// The tree view as seen by its collection view: the settings the view reads while it builds
    /// nodes, and the notifications it hands back so that the tree view can update its rows.
    /// </summary>
    public interface ITreeCollectionView
    {
        /// <summary>
        /// Gets which nodes are expanded when the tree is built.
        /// </summary>
        AutoExpandMode AutoExpandMode { get; }

        /// <summary>
        /// Gets which change notifications of the bound data are listened to.
        /// </summary>
        NotificationSubscriptionMode NotificationSubscriptionMode { get; }

        /// <summary>
        /// Gets the name of the data property that holds an item's children.
        /// </summary>
        string ChildPropertyName { get; }

        /// <summary>
        /// Gets the child property names per data type; they take precedence over
        /// <see cref="ChildPropertyName"/> for items of a listed type.
        /// </summary>
        HierarchyPropertyDescriptors HierarchyPropertyDescriptors { get; }

        /// <summary>
        /// Called when a property of a node, or of its content, changed.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="notificationSource">Whether the node or its content raised the change.</param>
        /// <param name="e">The name of the changed property.</param>
        void Node_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e);

        /// <summary>
        /// Called when visible nodes were added, removed, moved or replaced; indexes are row
        /// indexes in the flattened list of visible nodes.
        /// </summary>
        /// <param name="parentNode">The node whose children changed; null for the root nodes.</param>
        /// <param name="count">The number of rows involved, or -1 when it was not computed.</param>
        /// <param name="e">The change.</param>
        void Node_CollectionChanged(TreeViewNode parentNode, int count, NotifyCollectionChangedEventArgs e);

        /// <summary>
        /// Called when a visible, expanded node got its child nodes rebuilt from its content.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="oldChildNodesCount">The rows below the node before the change.</param>
        /// <param name="newChildNodescount">The rows below the node after the change.</param>
        /// <param name="e">The name of the content property that changed.</param>
        void ChildItemsSourceChanged(TreeViewNode node, int oldChildNodesCount, int newChildNodescount, PropertyChangedEventArgs e);

        /// <summary>
        /// Called before a collapsed node is expanded, so that its children can be loaded on
        /// demand.
        /// </summary>
        /// <param name="node">The node about to expand.</param>
        void CanRaiseLoadOnDemandEvent(TreeViewNode node);

        /// <summary>
        /// Asks the load-on-demand handler for one step of loading a node's children.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="action">The step asked for.</param>
        /// <param name="hasChildNodes">The handler's answer whether the node has child nodes.</param>
        void RequestLoadOnDemand(TreeViewNode node, Syncfusion.Action action, ref bool hasChildNodes);

        /// <summary>
        /// Tells whether a load-on-demand handler is attached.
        /// </summary>
        /// <returns>True when load on demand can be requested.</returns>
        bool CanTriggerLoadOnDemand();
    }
}
