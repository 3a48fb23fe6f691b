/*
 * Builds and refreshes the row views of the tree. CreateNodeItem makes a TreeViewItemInfo and a
 * TreeViewItem, links each to the other, adds the view to the tree's TreeNodeContainer and then
 * binds it through UpdateNodeItem. LayoutBase calls these two methods for new and reused rows.
 * UpdateNodeItem rebuilds or refreshes the adapter's view holder, then sets selection, binding and
 * animation state, and leaves the row visible and marked ensured.
 */
using Syncfusion.TreeView.Engine;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Syncfusion.Android.TreeView.Control.Helpers;
using Android.Views;

namespace Syncfusion.Android.TreeView
{
    internal class ItemGenerator
    {
        #region Fields
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = "Verified. Suppression is  OK here.")]
        private SfTreeView TreeView;
        #endregion

        #region Constructor
        public ItemGenerator(SfTreeView treeView)
        {
            this.TreeView = treeView;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Releases the tree view reference held since construction.
        /// </summary>
        public void Dispose()
        {
            this.TreeView = null;
        }

        internal TreeViewItemInfo CreateNodeItem(int rowindex, TreeViewNode treeViewNode)
        {
            TreeViewItemInfo iteminfo = new TreeViewItemInfo();
            iteminfo.Element = this.OnCreateTreeViewItem(ItemType.Node);
            iteminfo.ItemType = ItemType.Node;
            iteminfo.TreeView = this.TreeView;
            // The back link lets the view's touch handling reach its row and tree view.
            iteminfo.Element.TreeViewItemInfo = iteminfo;
            this.TreeView.TreeNodeContainer.AddChild(iteminfo.Element);
            UpdateNodeItem(iteminfo, rowindex, treeViewNode);
            return iteminfo;
        }

        internal void UpdateNodeItem(TreeViewItemInfoBase itemInfo, int rowindex, TreeViewNode treeViewnode)
        {
            itemInfo.Node = treeViewnode;
            int itemType = 0;
            TreeViewHelper.ValidateExpanderView(this.TreeView, itemInfo);
            itemType = this.TreeView.Adapter.GetItemViewType(rowindex);
            // The view holder is rebuilt when a reload is flagged, when there is none yet, or when
            // the row's view type has changed; the previous view is removed first. Otherwise only
            // the expander and content views are refreshed when flagged.
            if (itemInfo.NeedToReloadNodeView || itemInfo.ViewHolder == null || itemInfo.ViewType != itemType)
            {
                itemInfo.Element.RemoveAllViews();
                itemInfo.ViewHolder = this.TreeView.Adapter.OnCreateViewHolder(itemInfo.Element, itemType);
                itemInfo.Element.AddChild(itemInfo.ViewHolder.ItemView);
                itemInfo.ViewType = itemType;
            }
            else if (itemInfo.NeedToReloadExpanderView || itemInfo.NeedToReloadContentView)
            {
                this.TreeView.Adapter.RefreshExpanderAndContentView(itemInfo, this.TreeView, itemInfo.TreeNodeView.ExpanderView, itemInfo.TreeNodeView.ContentView);
            }

            // The flags are cleared after either branch, so the next update skips this work unless
            // something sets them again.
            itemInfo.NeedToReloadNodeView = false;
            itemInfo.NeedToReloadContentView = false;
            itemInfo.NeedToReloadExpanderView = false;

            // SelectedItems may hold either nodes or their content objects, so both are checked.
            var isSelected = this.TreeView.SelectedItems.Contains(treeViewnode) || this.TreeView.SelectedItems.Contains(treeViewnode.Content);
            itemInfo.IsSelectedItem = isSelected;
            // Binding happens only when the element actually holds a child view.
            if (TreeViewHelper.ContainsChildren(itemInfo.Element))
                this.TreeView.Adapter.OnBindViewHolder(itemInfo.ViewHolder, rowindex);

            // animationIndex is -1 when no node is animating. Otherwise a row whose parent is the
            // animating row, or is itself fading in, fades in, and any other row after the
            // animating one gets Transform. Example: with animationIndex 3, row 4 under row 3
            // fades in, row 9 under a non-fading row 0 transforms, and row 2 keeps its previous
            // type.
            var animationIndex = this.TreeView.View.RootNode.IndexOf(this.TreeView.LayoutManager.NodeInAnimation);
            if (animationIndex != -1)
            {
                TreeViewItemInfoBase parentNodeInfo = this.TreeView.LayoutManager.GetItemInfo(treeViewnode.ParentNode);
                if (parentNodeInfo != null)
                {
                    if (parentNodeInfo.AnimationType == AnimationType.FadeIn || parentNodeInfo.ItemIndex == animationIndex)
                        itemInfo.AnimationType = AnimationType.FadeIn;
                }

                if (rowindex > animationIndex && itemInfo.AnimationType != AnimationType.FadeIn)
                    itemInfo.AnimationType = AnimationType.Transform;
            }

            TreeViewHelper.SetItemVisibility(itemInfo.Element, true);
            itemInfo.ItemIndex = rowindex;
            itemInfo.IsDirty= false;
            itemInfo.NeedToReloadNodeView = false;
            itemInfo.IsEnsured = true;
           }

        /// <summary>
        /// Virtual so a derived generator can supply its own row view; this one returns a plain
        /// TreeViewItem on the tree view's context.
        /// </summary>
        protected virtual TreeViewItem OnCreateTreeViewItem(ItemType type)
        {
            return new TreeViewItem(this.TreeView.Context);
        }
        #endregion
    }
}
