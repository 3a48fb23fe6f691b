using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Host;
using Syncfusion.TreeView.Engine;
using Xunit;

namespace Syletix.Claims.Tests
{
    /// <summary>
    /// The tree-view engine driven by the host's tree, as the control (SfTreeView) drives it for the
    /// category sheet: ChildPropertyName "Children", ItemsSource the categories.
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
            var tree = new HostTree(items);

            Assert.Equal(new[] { "Vehicles", "Buildings", "Other" }, Rows(tree));
            Assert.Same(vehicles, tree.Rows[0].Content);
            Assert.All(tree.Rows, node => Assert.Equal(0, node.Level));
            Assert.All(tree.Rows, node => Assert.False(node.IsExpanded));
            // The roots' children are read ahead, so a root shows an expander only when it has some.
            Assert.Equal(new[] { true, true, false }, tree.Rows.Select(node => node.HasChildNodes));
        }

        [Fact]
        public void ExpandingANodeShowsItsChildrenAsRowsBelowIt()
        {
            var tree = new HostTree(items);

            tree.Toggle(0);
            Assert.Equal(new[] { "Vehicles", "Car", "Truck", "Buildings", "Other" }, Rows(tree));
            Assert.Same(car, tree.Rows[1].Content);
            Assert.Equal(1, tree.Rows[1].Level);
            Assert.True(tree.Rows[2].HasChildNodes);
            Assert.Equal(3, tree.Rows[0].GetYAmountCache());

            tree.Toggle(2);
            Assert.Equal(new[] { "Vehicles", "Car", "Truck", "Trailer", "Buildings", "Other" }, Rows(tree));
            Assert.Same(trailer, tree.Rows[3].Content);
            Assert.Equal(2, tree.Rows[3].Level);
            Assert.Equal(4, tree.Rows[0].GetYAmountCache());
        }

        [Fact]
        public void CollapsingANodeHidesItsChildren()
        {
            var tree = new HostTree(items);
            tree.Toggle(0);
            tree.Toggle(2);

            tree.Toggle(0);

            Assert.Equal(new[] { "Vehicles", "Buildings", "Other" }, Rows(tree));
            Assert.False(tree.Rows[0].IsExpanded);
            Assert.Equal(1, tree.Rows[0].GetYAmountCache());

            // Expanding again shows the subtree as it was left, the truck still expanded.
            tree.Toggle(0);
            Assert.Equal(new[] { "Vehicles", "Car", "Truck", "Trailer", "Buildings", "Other" }, Rows(tree));
        }

        [Fact]
        public void AReplacedRootRaisesEachChangeOnce()
        {
            var tree = new CountingTree(items);
            items[2] = Category("Sites", Category("Yard"));
            tree.Changes = 0;

            tree.Toggle(2);

            Assert.Equal(new[] { "Vehicles", "Buildings", "Sites", "Yard" }, Rows(tree));
            Assert.Equal(1, tree.Changes);
        }

        [Fact]
        public void StoppingAnEnumerationEarlyLeavesTheNextNodeInTheTree()
        {
            var roots = Roots();
            using (var nodes = (IEnumerator<TreeViewNode>)Engine("TreeNodesEnumerator", roots))
            {
                Assert.True(nodes.MoveNext());
            }

            Assert.Same(office, roots[1].ChildNodes.Single().Content);
        }

        [Fact]
        public void TheFirstRootHasNoPreviousNode()
        {
            var roots = Roots();
            var helper = Engine("TreeNodesTraversalHelper", roots);
            var previous = helper.GetType().GetMethod("GetPrevious");

            Assert.Null(previous.Invoke(helper, new object[] { roots[0] }));
            Assert.Same(roots[0], previous.Invoke(helper, new object[] { roots[1] }));
        }

        private static IEnumerable<string> Rows(HostTree tree) => tree.Rows.Select(node => ((CategoryDto)node.Content).Description);

        private static CategoryDto Category(string description, params CategoryDto[] children)
        {
            return new CategoryDto { Description = description, Children = new ObservableCollection<CategoryDto>(children) };
        }

        /// <summary>Root nodes Vehicles and Buildings, with Office under Buildings.</summary>
        private TreeViewNodeCollection Roots()
        {
            var roots = new TreeViewNodeCollection { new TreeViewNode(vehicles, 0, false, null), new TreeViewNode(buildings, 0, false, null) };
            roots[1].ChildNodes.Add(new TreeViewNode(office, 1, false, roots[1]));
            return roots;
        }

        /// <summary>An internal engine type over the roots; the host's tree does not use these.</summary>
        private static object Engine(string type, TreeViewNodeCollection roots)
        {
            return Activator.CreateInstance(typeof(TreeViewNode).Assembly.GetType("Syncfusion.TreeView.Engine." + type), roots);
        }

        /// <summary>The host's tree bound to the source's collection changes, counting the node changes it is told.</summary>
        private class CountingTree : HostTree, ITreeCollectionView
        {
            public int Changes;

            public CountingTree(IEnumerable itemsSource) : base(itemsSource)
            {
            }

            public new NotificationSubscriptionMode NotificationSubscriptionMode => NotificationSubscriptionMode.CollectionChange;

            public new void Node_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e) => Changes++;
        }
    }
}
