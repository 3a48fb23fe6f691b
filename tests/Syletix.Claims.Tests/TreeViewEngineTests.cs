using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syncfusion.TreeView.Engine;
using Xunit;

namespace Syletix.Claims.Tests
{
    /// <summary>
    /// The tree-view engine driven as the control (SolnoDor) drives it for the category sheet:
    /// ChildPropertyName "Children", ItemsSource the categories.
    /// </summary>
    public class TreeViewEngineTests
    {
        private readonly CategoryDto car = Category("Car");
        private readonly CategoryDto trailer = Category("Trailer");
        private readonly CategoryDto truck;
        private readonly CategoryDto vehicles;
        private readonly CategoryDto office = Category("Office");
        private readonly CategoryDto buildings;
        private readonly CategoryDto other = Category("Other");
        private readonly ObservableCollection<CategoryDto> items;

        public TreeViewEngineTests()
        {
            truck = Category("Truck", trailer);
            vehicles = Category("Vehicles", car, truck);
            buildings = Category("Buildings", office);
            items = new ObservableCollection<CategoryDto> { vehicles, buildings, other };
        }

        [Fact]
        public void RootNodesArePopulatedFromTheItems()
        {
            var tree = new TreeControl(items);

            Assert.Equal(new[] { "Vehicles", "Buildings", "Other" }, tree.Rows());
            Assert.Same(vehicles, tree.Nodes[0].Content);
            Assert.All(tree.Nodes, node => Assert.Equal(0, node.Level));
            Assert.All(tree.Nodes, node => Assert.False(node.IsExpanded));
            // The roots' children are read ahead, so a root shows an expander only when it has some.
            Assert.Equal(new[] { true, true, false }, tree.Nodes.Select(node => node.HasChildNodes));
        }

        [Fact]
        public void ExpandingANodeShowsItsChildrenAsRowsBelowIt()
        {
            var tree = new TreeControl(items);

            tree.Expand(vehicles);
            Assert.Equal(new[] { "Vehicles", "Car", "Truck", "Buildings", "Other" }, tree.Rows());
            Assert.Equal(1, tree.View.RootNode.IndexOf(car));
            Assert.Equal(2, tree.View.RootNode.IndexOf(tree.Node(truck)));
            Assert.Equal(1, tree.Node(car).Level);
            Assert.True(tree.Node(truck).HasChildNodes);
            Assert.Equal(3, tree.Node(vehicles).GetYAmountCache());

            tree.Expand(truck);
            Assert.Equal(new[] { "Vehicles", "Car", "Truck", "Trailer", "Buildings", "Other" }, tree.Rows());
            Assert.Equal(3, tree.View.RootNode.IndexOf(trailer));
            Assert.Equal(2, tree.Node(trailer).Level);
            Assert.Equal(4, tree.Node(vehicles).GetYAmountCache());
        }

        [Fact]
        public void CollapsingANodeHidesItsChildren()
        {
            var tree = new TreeControl(items);
            tree.Expand(vehicles);
            tree.Expand(truck);
            var carNode = tree.Node(car);

            int hiddenRows = tree.Collapse(vehicles);

            Assert.Equal(3, hiddenRows);
            Assert.Equal(new[] { "Vehicles", "Buildings", "Other" }, tree.Rows());
            Assert.Equal(-1, tree.View.RootNode.IndexOf(carNode));
            Assert.Equal(-1, tree.View.RootNode.IndexOf(trailer));
            Assert.Equal(1, tree.View.RootNode.IndexOf(buildings));
            Assert.Equal(1, tree.Node(vehicles).GetYAmountCache());

            // Expanding again shows the subtree as it was left, the truck still expanded.
            tree.Expand(vehicles);
            Assert.Equal(new[] { "Vehicles", "Car", "Truck", "Trailer", "Buildings", "Other" }, tree.Rows());
        }

        [Fact]
        public void AddingAChildToAnExpandedNodeShowsIt()
        {
            var tree = new TreeControl(items, NotificationSubscriptionMode.CollectionChange);
            tree.Expand(buildings);
            var warehouse = Category("Warehouse");

            buildings.Children.Add(warehouse);

            Assert.Equal(new[] { "Vehicles", "Buildings", "Office", "Warehouse", "Other" }, tree.Rows());
            Assert.Equal(1, tree.Node(warehouse).Level);
            var change = Assert.Single(tree.RowChanges);
            Assert.Equal(NotifyCollectionChangedAction.Add, change.Action);
            Assert.Equal(3, change.NewStartingIndex);

            // Under a collapsed node the child adds no row, but the node gets its expander.
            other.Children.Add(Category("Garden"));
            Assert.Equal(5, tree.View.RootNode.Count);
            Assert.True(tree.Node(other).HasChildNodes);
            Assert.Single(tree.RowChanges);
        }

        private static CategoryDto Category(string description, params CategoryDto[] children)
        {
            return new CategoryDto { Description = description, Children = new ObservableCollection<CategoryDto>(children) };
        }

        /// <summary>
        /// Stands in for SolnoDor: it builds the view as CreateTreeCollectionView does, expands
        /// and collapses as ExpandNode and CollapseNode do, and records the row changes the
        /// engine reports.
        /// </summary>
        private sealed class TreeControl : ITreeCollectionView
        {
            public TreeControl(IEnumerable itemsSource, NotificationSubscriptionMode mode = NotificationSubscriptionMode.None)
            {
                NotificationSubscriptionMode = mode;
                Nodes = new TreeViewNodeCollection(null);
                View = new TreeNestedCollectionView(itemsSource, this);
                View.RootNode = new TopLevelNode(Nodes);
                View.RootNode.ResetCache = true;
                Nodes = View.Nodes;
                View.RootNode.RootNodes = View.Nodes;
                View.RootNode.SetDirty();
            }

            public AutoExpandMode AutoExpandMode => AutoExpandMode.None;

            public NotificationSubscriptionMode NotificationSubscriptionMode { get; }

            public string ChildPropertyName => "Children";

            public HierarchyPropertyDescriptors HierarchyPropertyDescriptors { get; } = new HierarchyPropertyDescriptors();

            public List<NotifyCollectionChangedEventArgs> RowChanges { get; } = new List<NotifyCollectionChangedEventArgs>();

            internal TreeCollectionView View { get; }

            internal TreeViewNodeCollection Nodes { get; }

            public TreeViewNode Node(CategoryDto category) => View.RootNode.GetNode(category, true);

            public IEnumerable<string> Rows() =>
                Enumerable.Range(0, View.RootNode.Count).Select(i => ((CategoryDto)View.RootNode[i].Content).Description);

            public void Expand(CategoryDto category)
            {
                var node = Node(category);
                View.ExpandNode(node, node.Level);
                View.RootNode.SetDirty();
                View.RootNode.ResetCache = true;
            }

            public int Collapse(CategoryDto category)
            {
                var node = Node(category);
                int hiddenRows = View.CollapseNode(node, node.Level);
                View.RootNode.SetDirty();
                return hiddenRows;
            }

            public void Node_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
            {
            }

            public void Node_CollectionChanged(TreeViewNode parentNode, int count, NotifyCollectionChangedEventArgs e) => RowChanges.Add(e);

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
}
