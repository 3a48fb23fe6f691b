using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Host;
using Xunit;

namespace Syletix.Claims.Tests
{
    /// <summary>
    /// The tree-view engine driven by the host's tree, as the control (SolnoDor) drives it for the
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

        private static IEnumerable<string> Rows(HostTree tree) => tree.Rows.Select(node => ((CategoryDto)node.Content).Description);

        private static CategoryDto Category(string description, params CategoryDto[] children)
        {
            return new CategoryDto { Description = description, Children = new ObservableCollection<CategoryDto>(children) };
        }
    }
}
