namespace Syncfusion.Android.TreeView
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using global::Android.Runtime;
    using global::Android.Views;
    using global::Android.Views.Animations;
    using Syncfusion.Android.TreeView.Control.Helpers;
    using Syncfusion.GridCommon.ScrollAxis;
    using Syncfusion.TreeView.Engine;
 
    /// <summary>
    /// Represents linear layout that can be used to show the tree view items in linear order.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal class LinearLayout : LayoutBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Syncfusion.Android.TreeView.LinearLayout"/> class.
        /// </summary>
        public LinearLayout()
        {
            this.items = new List<TreeViewItemInfo>();
        }
        
        /// <summary>
        /// Gets or sets the collection of <see cref="Syncfusion.Android.TreeView.TreeViewItemInfo"/> that represents the tree view items in linear layout.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Verified. Suppression is  OK here.")]
        private List<TreeViewItemInfo> items { get; set; }
        
        /// <summary>
        /// Arranging the tree view item.
        /// </summary>
        /// <param name="size">Size of the tree view item.</param>
        internal override void ArrangeItems(Size size)
        {
            double left = 0d, height = 0d, top = 0d, width = 0d;
            int nodeInAnimationIndex = this.TreeView.View.RootNode.IndexOf(this.NodeInAnimation);
            for (int i = 0; i < this.items.Count; i++)
            {
                var item = this.items[i];
                if (TreeViewHelper.CheckItemVisibility(item.Element))
                {
                    // A row that is no longer in the visible lines is hidden and marked dirty, so
                    // the next EnsureItems rebinds it.
                    var visibleRow = this.GetVisibleLineInfo(item.ItemIndex);
                    if (visibleRow == null)
                    {
                        TreeViewHelper.SetItemVisibility(item.Element, false);
                        item.IsDirty = true;
                        continue;
                    }
                    else
                    {
                        // Origin is relative to the viewport. The scroll offset, truncated to
                        // whole units, is added to give content coordinates.
                        top = visibleRow.Origin;
                        if (this.TreeView.TreeNodeContainer.ScrollOwner != null)
                        {
                            top += (int)this.TreeView.TreeNodeContainer.ScrollOffset;
                        }

                        width = size.Width;
                        height = visibleRow.Size;
                        TreeViewHelper.LayoutItem(item.Element, left, top, width, height);
                        
                        if (this.TreeView.IsAnimationEnabled && item.AnimationType != AnimationType.None)
                        {
                            // The expanded or collapsed node's own row does not animate.
                            if (item.ItemIndex == nodeInAnimationIndex)
                            {
                                item.AnimationType = AnimationType.None;
                            }
                            if (item.AnimationType != AnimationType.None)
                            {
                                this.ApplyAnimationOnExpandCollapse(item);
                            }
                        }
                    }
                }
            }

            // The animation node is cleared after one arrange pass, so animations apply only to
            // the first layout after an expand or collapse.
            this.NodeInAnimation = null;
        }

        /// <summary>
        /// Ensures the tree view item in the view.
        /// </summary>
        /// <param name="visibleLines">The collection of visible rows.</param>
        internal override void EnsureItems(VisibleLinesCollection visibleLines)
        {
            ////Return when no visible rows are found.
            if (visibleLines.Count <= 0)
            {
                // Nothing is in view, so every item keeps its current state.
                return;
            }
       
            var firstIndex = visibleLines[visibleLines.FirstBodyVisibleIndex].LineIndex;
            // lastIndex bounds recycling, so views of rows still on screen are not reused.
            var lastIndex = visibleLines[visibleLines.LastBodyVisibleIndex].LineIndex;
            
            // Every element's running animation is cleared and IsEnsured is reset, so only rows
            // matched in this pass count as in use. AnimationType is kept while a node is
            // expanding or collapsing, so ArrangeItems can still play it after this pass.
            for (int i = 0; i < this.items.Count; i++)
            {
                var itemInfo = this.items[i];
                ////Ensure animation is not completed for any tree view item, If not moved to clear animation.
                ////If animation is in progress tree view item may not added to layout since it hold the layout.
                itemInfo.Element.ClearAnimation();
                if (this.NodeInAnimation == null)
                {
                    itemInfo.AnimationType = AnimationType.None;
                }
                itemInfo.IsEnsured = false;
            }
            
            // Heights are accumulated from the origin of the first visible line.
            double beginOffset = visibleLines.GetVisibleLineAtLineIndex(firstIndex).Origin;
            // With no items yet, one extra row height of room is allowed. For example, ItemHeight
            // 40 and Density 2 add 80.
            double endOffset = this.TreeView.TreeNodeContainer.ScrollRows.RenderSize + (this.items.Count == 0 ? this.TreeView.ItemHeight * this.TreeView.Density : 0);
            double itemSpacing = 0d;
            // Row height updates are suspended while many rows are sized and resumed afterwards,
            // and the scrollbar is updated once.
            this.TreeView.TreeNodeContainer.RowHeights.SuspendUpdates();
            // The loop stops when the accumulated heights pass the render size or the last row is
            // reached.
            for (int index = firstIndex;  beginOffset < endOffset && index <= this.TreeView.TreeNodeContainer.RowCount - 1; index++)
            {
                var rowType = ItemType.Node;
                TreeViewNode node = null;
                var showExpanderAnimation = false;
                bool hasChildNodes = false;
                int nodeLevel = 0;
                int childcount;
                int i = this.GetItemIndex(index, out childcount);

                TopLevelNode rootNode = this.TreeView.View.RootNode;
                // Rows beyond the node count are skipped without advancing the offset. The
                // RowCount bound still ends the loop.
                if (rootNode.Count > i)
                {
                    node = rootNode[i];
                    hasChildNodes = rootNode[i].HasChildNodes;
                    nodeLevel = rootNode[i].Level;
                    showExpanderAnimation = rootNode[i].ShowExpanderAnimation;
                    ////Check whether the row is already present.
                    TreeViewItemInfo itemInfo = null;
                    for (int j = 0; j < this.items.Count; j++)
                    {
                        var item = this.items[j];
                        // A view is reused for its own node only while the node's child state and
                        // expander animation flag are unchanged. Otherwise it is left unmatched
                        // and another view is recycled or created.
                        if (item.Node == node && item.ItemType == rowType && item.Node.HasChildNodes == hasChildNodes && item.Node.ShowExpanderAnimation == showExpanderAnimation)
                        {
                            // The node moved to another row, so the view is marked dirty and
                            // rebound at the new index below.
                            if (item.ItemIndex != index)
                            {
                                item.IsDirty = true;
                            }
                            itemInfo = item;
                            break;
                        }
                    }

                    // The existing view is still valid. Only its stored row height is added to the
                    // offset.
                    if (itemInfo != null && !itemInfo.IsDirty)
                    {
                        beginOffset += this.TreeView.TreeNodeContainer.RowHeights[index];
                        itemInfo.IsEnsured = true;
                        continue;
                    }

                    //// To check whether any item can be recycled, without add/remove.
                    if (itemInfo == null)
                    {
                        // Recycling is tried only when no view already belongs to this node.
                        itemInfo = this.RecycleTreeViewItem(index, lastIndex, rowType, hasChildNodes, nodeLevel);
                    }

                    if (itemInfo != null)
                    {
                        this.UpdateTreeViewItem(itemInfo, index, rowType, node);
                    }
                    else
                    {
                        // New views are only ever appended here.
                        itemInfo = this.CreateTreeViewItem(index, rowType, node);
                        this.items.Add(itemInfo);
                    }
                    
                    // The itemSpacing passed in is ignored. Node rows return their queried height
                    // and other rows return 0.
                    beginOffset += this.SetRowHeight(itemInfo, itemSpacing);
                }
            }

            this.TreeView.TreeNodeContainer.RowHeights.ResumeUpdates();
            this.TreeView.TreeNodeContainer.UpdateScrollBar();
            
            // Views not claimed in this pass are hidden. An ItemIndex of -1 frees them for
            // recycling and keeps GetItemInfo from returning them.
            for (int i = 0; i < this.items.Count; i++)
            {
                var item = this.items[i];
                if (!item.IsEnsured)
                {
                    TreeViewHelper.SetItemVisibility(item.Element, false);
                    item.ItemIndex = -1;
                }
            }
            this.ValidateAndScroll();
        }
        
        /// <summary>
        /// Adds the child to TreeView.
        /// </summary>
        internal override void AddChildren()
        {
            // After Dispose, items is null and every method that checks for null returns without
            // doing anything.
            if (this.items == null)
            {
                return;
            }
            for (int i = 0; i < this.items.Count; i++)
            {
                var itemInfo = this.items[i];
                // Rows hidden in the last EnsureItems pass are not added.
                if (!itemInfo.IsEnsured)
                {
                    continue;
                }
                this.TreeView.TreeNodeContainer.AddChild(itemInfo.Element, 0);
            }
        }
        
        /// <summary>
        /// Get the rowcount of tree view item.
        /// </summary>
        internal override void UpdateRowCount()
        {
            // One row is used per node in the flat RootNode list.
            this.TreeView.TreeNodeContainer.RowCount = this.TreeView.View.RootNode.Count;
        }
        
        /// <summary>
        /// Specified whether the specified item data has repesented item or not.
        /// </summary>
        /// <param name="itemdata">Specified item data that needs to be find for representing view.</param>
        /// <returns>Returns the tree view item representing the specified datacontext.</returns>
        internal override TreeViewItemInfoBase GetItemInfo(object itemdata)
        {
            if (itemdata == null)
            {
                return null;
            }
            
            for (int i = 0; i < this.items.Count; i++)
            {
                var itemInfo = this.items[i];
                TreeViewNode node = this.TreeView.View.RootNode.GetNode(itemdata, false);
                // Free views (ItemIndex -1) are never returned, even if they still hold the node.
                // A null itemdata returns null.
                if (itemInfo.ItemIndex >= 0 && itemInfo.Node == node)
                {
                    return itemInfo;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Get the index for the item to be representing.
        /// </summary>
        /// <param name="rowIndex">Index of the row to get the tree view item.</param>
        /// <param name="childcount">Child count of the item view to be gets loaded.</param>
        /// <returns>Returns index of the tree view item.</returns>
        internal override int GetItemIndex(int rowIndex, out int childcount)
        {
            // In this layout each row shows exactly one node, so the row index is also the node
            // index.
            childcount = 1;
            return rowIndex;
        }
        
        /// <summary>
        /// Refreshes the specified item view.
        /// </summary>
        /// <param name="itemData">Datacontext of the item view.</param>
        /// <param name="itemInfo">TreeView item that represents the data contet.</param>
        internal override void RefreshTreeViewItem(object itemData, TreeViewItemInfoBase itemInfo = null)
        {
            if (itemInfo == null)
            {
                // itemData may be the node itself or a data object that is looked up to find its
                // node.
                TreeViewNode node = itemData as TreeViewNode;
                if (node == null && this.TreeView.View != null)
                {
                    node = this.TreeView.View.RootNode.GetNode(itemData, false);
                }

                itemInfo = this.GetItemInfo(node);
            }

            if (itemInfo != null)
            {
                // The view is only marked dirty here. It is rebuilt on the next EnsureItems.
                itemInfo.IsDirty = true;
            }
        }
        
        /// <summary>
        /// Refreshes the tree view items.
        /// </summary>
        /// <param name="itemIndex">Needs to be refresh only specified item if value is greater than -1.</param>
        internal override void RefreshTreeViewItems(int itemIndex = -1)
        { 
            if (this.TreeView == null || this.items == null)
            {
                return;
            }

            for (int i = 0; i < this.items.Count; i++)
            {
                var item = this.items[i];
                // An itemIndex of -1 marks every item as dirty.
                if (itemIndex == -1 || item.ItemIndex == itemIndex)
                {
                    item.IsDirty = true;
                }
            }
        }
        
        /// <summary>
        /// Reset the tree view items.
        /// </summary>
        internal override void ResetTreeViewItems()
        {
            if (this.items == null)
            {
                return;
            }
            for (int i = 0; i < this.items.Count; i++)
            {
                var item = this.items[i];
                // Every view becomes free for recycling and is rebound on the next pass.
                item.ItemIndex = -1;
                item.IsDirty = true;
            }
        }
        
        /// <summary>
        ///  Reset the tree view items of specified type.
        /// </summary>
        /// <param name="type">Specified type of item needs to be reset.</param>
        /// <param name="needToReload">Specified the item needs to be reloaded with OnCreateTreeViewItem or not.</param>
        internal override void ResetTreeViewItems(ItemType type, bool needToReload = false)
        {
            if (this.items == null)
            {
                return;
            }

            foreach (var item in this.items)
            {
                ////ItemType will always be exist for tree view item info.
                if (item.ItemType == type)
                {
                    item.IsDirty = true;
                    // The flag is overwritten, so a call with false clears an earlier reload
                    // request.
                    item.NeedToReloadNodeView = needToReload;
                }
            }
        }
        
        /// <summary>
        /// Reset the expander views of tree view items.
        /// </summary>
        internal override void ResetExpanderViewItems()
        {
            if (this.items == null)
            {
                return;
            }

            foreach (var item in this.items)
            {
                item.IsDirty = true;
                item.NeedToReloadExpanderView = true;
            }
        }
        
        /// <summary>
        /// Reset the content views of tree view items.
        /// </summary>
        internal override void ResetContentViewItems()
        {
            if (this.items == null)
            {
                return;
            }

            foreach (var item in this.items)
            {
                item.IsDirty = true;
                item.NeedToReloadContentView = true;
            }
        }

        /// <summary>
        /// Unload tree view items.
        /// </summary>
        internal override void UnLoadTreeViewItems()
        {
            if (this.items == null)
            {
                return;
            }

            for (int i = 0; i < this.items.Count; i++)
            {
                // Each item is disposed before the list is cleared, so no live view remains
                // referenced.
                this.items[i].Dispose();
            }

            this.items.Clear();
        }

        /// <summary>
        /// Update the selected items view if the item is in view.
        /// </summary>
        internal override void UpdateSelectedItems()
        {
            if (this.items == null)
            {
                return;
            }

            for (int i = 0; i < this.items.Count; i++)
            {
                var item = this.items[i];
                if (item.IsSelectedItem)
                {
                    item.InvalidateSelectedItemView();
                }
            }
        }
        
        /// <summary>
        /// Update tree view item when its SelectedBackgroundColor is updated.
        /// </summary>
        /// <param name="itemInfo">The tree view item info of item which needs to be updated.</param>
        internal override void UpdateTreeViewItemSize(TreeViewItemInfoBase itemInfo)
        {
        }
        
        /// <summary>
        /// Set row height when detecting size dynamically.
        /// </summary>
        /// <param name="itemInfo">Tree view item for which height need to be set.</param>
        /// <returns>Whether dynamic change is happened or not.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Verified. Suppression is  OK here.")]
        internal bool SetRowHeightForDynamicChange(TreeViewItemInfo itemInfo)
        {
            // Node rows start from ItemHeight times Density, and QueryNodeSize may change it.
            // Other rows start at 0. Returns true only if the stored height changed.
            double itemSpacing = 0d;
            if (itemInfo.ItemType == ItemType.Node)
            {
                itemSpacing = this.TreeView.ItemHeight * this.TreeView.Density;
            }
            
            return this.SetRowHeight(itemInfo, itemInfo.ItemIndex, ref itemSpacing);
        }
        
        /// <summary>
        /// Processes the collection changed.
        /// </summary>
        /// <param name="action">Specifies the collectionchanged action.</param>
        /// <param name="index">Starting index from which the specified action will be done.</param>
        /// <param name="count">Indicates no.of times the specified item will be added or removed.</param>
        internal override void ProcessCollectionChanged(NotifyCollectionChangedAction action, int index, int count)
        {
            switch (action)
            {
                // Rows at or after the insert point shift down by count. For example, inserting 2
                // at index 5 moves row 7 to 9 and leaves row 4 unchanged.
                case NotifyCollectionChangedAction.Add:
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        var item = this.items[i];
                        if (item.ItemIndex >= index)
                        {
                            item.ItemIndex += count;
                        }
                    }
                    break;
                // Rows inside the removed range become -1 (free), and later rows shift up. For
                // example, removing 3 at index 5 sets rows 5 to 7 to -1 and moves row 10 to 7.
                // Other actions leave indexes unchanged.
                case NotifyCollectionChangedAction.Remove:
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        var item = this.items[i];
                        if (item.ItemIndex >= index)
                        {
                            if (item.ItemIndex >= (index + count))
                            {
                                item.ItemIndex -= count;
                            }
                            else
                            {
                                item.ItemIndex = -1;
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Disposes the LinearLayout.
        /// </summary>
        internal override void Dispose()
        {
            this.UnLoadTreeViewItems();
            this.items = null;
            base.Dispose();
        }
        
        /// <summary>
        /// Apply the animation for the specified tree view item.
        /// </summary>
        /// <param name="item">Tree view item to be animated.</param>
        private void ApplyAnimationOnExpandCollapse(TreeViewItemInfo item)
        {
            // yAmount is measured in rows. This requires NodeInAnimation to be set, since it is
            // dereferenced here.
            var yAmount = 0;
            if (this.NodeInAnimation.IsExpanded)
            {
                // On expand, rows start above their final place by the number of visible nodes and
                // slide down. For example, 3 nodes with a 50 px row height give a start offset of
                // -150 px.
                yAmount = -this.NodeInAnimation.VisibleNodesCount;
            }
            else
            {
                yAmount = this.NodeInAnimation.GetYAmountCacheOfCollaspedNode();
            }
 
            if (item.AnimationType == AnimationType.Transform)
            {
                var view = item.Element;
                var transAnimation = new TranslateAnimation(0, 0, item.Element.Height * yAmount, 0);
                transAnimation.Duration = 350;
                view.StartAnimation(transAnimation);
            }
            else if (item.AnimationType == AnimationType.FadeIn)
            {
                var view = item.Element;
                var animation = new AlphaAnimation(0, 1);
                animation.StartOffset = 350;
                animation.Duration = 150;
                view.StartAnimation(animation);
            }
            // Resetting the type makes the animation run only once.
            item.AnimationType = AnimationType.None;
        }
        
        /// <summary>
        /// Recycle the current tree view items.
        /// </summary>
        /// <param name="startRowIndex">Row index of start line index.</param>
        /// <param name="endRowIndex">Row index of last line index.</param>
        /// <param name="rowType">Item type of the tree view item.</param>
        /// <param name="haschildnodes">Whether the tree view item has child node or not.</param>
        /// <param name="nodelevel">Node level of the tree view item.</param>
        /// <returns>Returns the recycled tree view item.</returns>
        private TreeViewItemInfo RecycleTreeViewItem(int startRowIndex, int endRowIndex, ItemType rowType, bool haschildnodes, int nodelevel)
        {
            if (this.items == null)
            {
                return null;
            }
                
            for (int i = 0; i < this.items.Count; i++)
            {
                var tvitem = this.items[i];
                var nodeInAnimationIndex = this.NodeInAnimation != null ? this.TreeView.View.RootNode.IndexOf(this.NodeInAnimation) : -1;
                // A candidate must be unclaimed in this pass and must lie outside the rows from
                // the current index to the last visible one, so views still needed further down
                // are not taken.
                if (!tvitem.IsEnsured && (tvitem.ItemIndex < startRowIndex || tvitem.ItemIndex > endRowIndex))
                {
                    // While a node animates, nothing is recycled if the candidate is already free
                    // or sits at or below the animating row. A new view is created instead, so
                    // rows that need the animation keep their views.
                    if (nodeInAnimationIndex != -1 && (tvitem.ItemIndex == -1 || nodeInAnimationIndex <= tvitem.ItemIndex))
                    {
                        return null;
                    }

                    // Type, child state and level must all match so the reused view has the right
                    // shape. The first match wins.
                    if (tvitem.ItemType == rowType && tvitem.Node.HasChildNodes == haschildnodes && tvitem.Node.Level == nodelevel)
                    {
                        return tvitem;
                    }
                }
            }
                
            return null;
        }

        /// <summary>
        /// Sets the height of the specified item.
        /// </summary>
        /// <param name="itemInfo">Item whoose height needs to be set.</param>
        /// <param name="itemSpacing">Spacing of the row, that will be added to height.</param>
        /// <returns>Returns the total height after setting expected height.</returns>
        private double SetRowHeight(TreeViewItemInfo itemInfo, double itemSpacing)
        {
            int i = itemInfo.ItemIndex;
            double size = 0d;
            if (itemInfo.ItemType == ItemType.Node)
            {
                // The default node height is the starting size for QueryNodeSize, which may
                // replace it.
                itemSpacing = this.TreeView.ItemHeight * this.TreeView.Density;
                this.SetRowHeight(itemInfo, i, ref itemSpacing);
                size = itemSpacing;
            }

            return size;
        }
        
        /// <summary>
        /// Sets the height for the tree view item.
        /// </summary>
        /// <param name="itemInfo">Item whoose height needs to be set.</param>
        /// <param name="index">Row index of the specified item.</param>
        /// <param name="size">Size to set as row height.</param>
        /// <returns>Whether the height has been changed or not.</returns>
        private bool SetRowHeight(TreeViewItemInfo itemInfo, int index, ref double size)
        {
            var heights = this.TreeView.TreeNodeContainer.RowHeights;
            this.QueryNodeSize(index, ref size, itemInfo);
            // The height is written only when it changed, and SetRange updates just this single
            // row.
            if (heights[index] != size)
            {
                heights.SetRange(index, index, size);
                return true;
            }

            return false;
        }
    }
}
