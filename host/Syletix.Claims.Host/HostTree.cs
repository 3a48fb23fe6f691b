using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Syncfusion.TreeView.Engine;

namespace Syletix.Claims.Host
{
    /// <summary>
    /// The tree control of the category and location sheets (003's SfTreeView) on this machine: it
    /// builds its rows with the tree engine over the sheet's Items, ChildPropertyName "Children",
    /// and expands or collapses a row as the control's expander does. A console has no rows to
    /// lay out, so the engine's notifications need no answer.
    /// </summary>
    public class HostTree : ITreeCollectionView
    {
        private readonly TreeCollectionView _view;

        public HostTree(IEnumerable itemsSource)
        {
            Source = itemsSource;
            _view = new TreeNestedCollectionView(itemsSource, this);
            _view.RootNode = new TopLevelNode(new TreeViewNodeCollection(null));
            _view.RootNode.ResetCache = true;
            _view.RootNode.RootNodes = _view.Nodes;
            _view.RootNode.SetDirty();
        }

        /// <summary>The items the tree was built over.</summary>
        public IEnumerable Source { get; }

        /// <summary>The visible rows, top to bottom.</summary>
        public IList<TreeViewNode> Rows => Enumerable.Range(0, _view.RootNode.Count).Select(i => _view.RootNode[i]).ToList();

        /// <summary>Expands the row's node, or collapses it if expanded.</summary>
        public void Toggle(int row)
        {
            var node = _view.RootNode[row];
            if (node.IsExpanded)
            {
                _view.CollapseNode(node, node.Level);
                _view.RootNode.SetDirty();
            }
            else
            {
                _view.ExpandNode(node, node.Level);
                _view.RootNode.SetDirty();
                _view.RootNode.ResetCache = true;
            }
        }

        public AutoExpandMode AutoExpandMode => AutoExpandMode.None;

        public NotificationSubscriptionMode NotificationSubscriptionMode => NotificationSubscriptionMode.None;

        public string ChildPropertyName => "Children";

        public HierarchyPropertyDescriptors HierarchyPropertyDescriptors { get; } = new HierarchyPropertyDescriptors();

        public void Node_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
        }

        public void Node_CollectionChanged(TreeViewNode parentNode, int count, NotifyCollectionChangedEventArgs e)
        {
        }

        public void ChildItemsSourceChanged(TreeViewNode node, int oldChildNodesCount, int newChildNodescount, PropertyChangedEventArgs e)
        {
        }

        public void CanRaiseLoadOnDemandEvent(TreeViewNode node)
        {
        }

        public void RequestLoadOnDemand(TreeViewNode node, Syncfusion.Action action, ref bool hasChildNodes)
        {
        }

        public bool CanTriggerLoadOnDemand() => false;
    }
}
