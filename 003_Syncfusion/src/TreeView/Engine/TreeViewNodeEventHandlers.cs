namespace Syncfusion.TreeView.Engine
{
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// Handles a property change of a node, or of the data object it holds.
    /// </summary>
    /// <param name="node">The node whose property, or whose content's property, changed.</param>
    /// <param name="notificationSource">Whether the node or its content raised the change.</param>
    /// <param name="e">The name of the changed property.</param>
    public delegate void TreeViewNodePropertyChangedEventHandler(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e);

    /// <summary>
    /// Handles a change of a node's child nodes.
    /// </summary>
    /// <param name="node">The node whose child nodes changed; null for the root collection.</param>
    /// <param name="count">The number of display rows involved, or -1 when it was not computed.</param>
    /// <param name="e">The change, with indexes relative to the node's child nodes.</param>
    public delegate void TreeViewNodeChildNodesCollectionChangedEventHandler(TreeViewNode node, int count, NotifyCollectionChangedEventArgs e);
}
