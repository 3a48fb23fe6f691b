/*
 * Base for the layout managers that place tree rows. Derived classes implement collection updates,
 * sizing, arranging and resetting of rows. This class supplies shared helpers that read visible
 * lines from the container's ScrollRows, hand row creation to ItemGenerator, raise QueryNodeSize
 * and keep a pending scroll request. NodeInAnimation is read by ItemGenerator to choose each row's
 * animation.
 */
using Android.Runtime;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.TreeView.Engine;
using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace Syncfusion.Android.TreeView
{
    [Preserve(AllMembers = true)]
    internal abstract class LayoutBase
    {
        #region Fields

        /// <summary>
        /// Row index still waiting to be brought into view; -1 means no request is pending.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Verified")]
        internal int ScrollIndex = -1;
        /// <summary>
        /// Where the pending row should end up; it is passed back to BringIntoView together with
        /// ScrollIndex.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Verified")]
        internal ScrollToPosition ScrollToPosition;
        #endregion
        #region Properties
        internal SfTreeView TreeView { get; set; }
        #endregion



        internal abstract void ProcessCollectionChanged(NotifyCollectionChangedAction action, int index, int count);

        internal abstract void UpdateTreeViewItemSize(TreeViewItemInfoBase itemInfo);

        internal abstract void EnsureItems(VisibleLinesCollection visibleLines);

        internal abstract void ArrangeItems(Size size);

        internal VisibleLineInfo GetVisibleLineInfo(int index)
        {
            return this.TreeView.TreeNodeContainer.ScrollRows.GetVisibleLineAtLineIndex(index);
        }

        internal VisibleLinesCollection GetVisibleLines()
        {
            return this.TreeView.TreeNodeContainer.ScrollRows.GetVisibleLines(false);
        }

        /// <summary>
        /// ItemGenerator.CreateNodeItem builds every row as ItemType.Node.
        /// </summary>
        internal TreeViewItemInfo CreateTreeViewItem(int itemIndex, ItemType itemType, TreeViewNode itemData)
        {
            return this.TreeView.ItemGenerator.CreateNodeItem(itemIndex, itemData);
        }

        internal void UpdateTreeViewItem(TreeViewItemInfoBase iteminfo, int itemIndex, ItemType itemType, TreeViewNode itemData)
        {
            this.TreeView.ItemGenerator.UpdateNodeItem(iteminfo, itemIndex, itemData);
        }

        internal abstract void AddChildren();

        internal abstract void UpdateRowCount();

        internal abstract void RefreshTreeViewItems(int itemIndex = -1);

        internal abstract TreeViewItemInfoBase GetItemInfo(Object itemData);

        internal abstract int GetItemIndex(int rowIndex, out int childcount);

        internal abstract void RefreshTreeViewItem(Object itemData, TreeViewItemInfoBase itemInfo = null);

        internal abstract void ResetTreeViewItems();

        internal abstract void ResetTreeViewItems(ItemType type, bool needToReload = false);

        internal abstract void ResetExpanderViewItems();

        internal abstract void ResetContentViewItems();

        internal abstract void UnLoadTreeViewItems();

        internal abstract void UpdateSelectedItems();

        /// <summary>
        /// Returns false without raising the event when the tree view cannot query sizes; otherwise
        /// it returns true even if no handler set Handled. itemHeight changes only when Handled is
        /// set: a handler that sets Height to 60 but not Handled leaves 40 as 40.
        /// </summary>
        internal bool QueryNodeSize(int itemIndex, ref double itemHeight, TreeViewItemInfo itemInfo)
        {
            if (!this.TreeView.CanQueryNodeSize())
                return false;

            QueryNodeSizeEventArgs args = new QueryNodeSizeEventArgs() { Node = itemInfo.Node, Height = itemHeight, TreeNodeInfo = itemInfo };
            this.TreeView.RaiseQueryNodeSize(args);

            if (args.Handled)
                itemHeight = args.Height;

            return true;
        }

        internal TreeViewNode NodeInAnimation { get; set; }

        /// <summary>
        /// Issues the pending scroll again until the target row is fully shown, then clears
        /// ScrollIndex; when there are no visible lines, the request stays pending.
        /// </summary>
        internal void ValidateAndScroll()
        {
            if (this.TreeView == null || this.ScrollIndex == -1)
                return;

            VisibleLineInfo lastTreeLine = null;

            lastTreeLine = this.TreeView.TreeNodeContainer.ScrollRows.LastBodyVisibleLine;

            var container = this.TreeView.TreeNodeContainer;

            var visibleLines = container.ScrollRows.GetVisibleLines(false);

            if (visibleLines.Count > 0)
            {
                var firstItemIndex = visibleLines[visibleLines.FirstBodyVisibleIndex].LineIndex;
                var lastItemIndex = visibleLines[visibleLines.LastBodyVisibleIndex].LineIndex;
                // Scrolls again when the target is above the first visible row, below the last
                // visible row while that row is not the final one, or is the last visible row and
                // is clipped by at least one pixel. Example: with rows 10 to 20 of 100 visible,
                // target 25 scrolls and target 15 clears the request.
                if ((ScrollIndex < firstItemIndex || (ScrollIndex > lastItemIndex && lastItemIndex != container.RowCount - 1 || lastTreeLine != null && lastTreeLine.LineIndex == this.ScrollIndex && (int)lastTreeLine.ClippedCornerExtent > 0)))
                {
                    this.TreeView.BringIntoView(this.ScrollIndex, this.ScrollToPosition, true);
                    return;
                }

                this.ScrollIndex = -1;
            }
        }

        internal virtual void Dispose()
        {
            this.TreeView = null;
        }
    }
}
