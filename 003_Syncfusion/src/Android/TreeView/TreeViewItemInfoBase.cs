/*
 * Holds the per-row state for one tree node: its selection, index, view holder and the native
 * views that draw it. Setting IsSelectedItem pushes the flag to Node and recolors the row. Setting
 * ItemIndex rewrites the expander's accessibility text. GetAutoFitRowHeight measures the row's
 * content at the width left after indentation. Dispose releases the view holder, node view and
 * element, then drops the node and tree references.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using Java.Interop;
using Syncfusion.TreeView.Engine;

using RectangleF = System.Drawing.RectangleF;
using Size = System.Drawing.Size;
using Android.Views;
using Android.Graphics.Drawables;

namespace Syncfusion.Android.TreeView
{
    [global::Android.Runtime.Preserve(AllMembers = true)]
    public class TreeViewItemInfoBase:IDisposable
    {
        #region Fields

        private bool isSelecteditem;
        /// <summary>
        /// -1 means no index has been assigned yet, so the first real index always counts as a
        /// change.
        /// </summary>
        private int itemIndex = -1;

        #endregion

        #region Properties


        public bool IsSelectedItem
        {
            get
            {
                return isSelecteditem;
            }
            internal set
            {
                // Returning early on an unchanged value skips a redundant write to Node and a
                // repaint. A change stores the flag both here and on Node before the background is
                // recolored.
                if (value == isSelecteditem)
                    return;
                Node.IsSelected = isSelecteditem = value;
                InvalidateSelectedItemView();
            }
        }

        public TreeViewNode Node { get; internal set; }

        public SfTreeView TreeView { get; internal set; }

        public TreeViewItem Element { get; internal set; }

        internal bool NeedToReloadNodeView
        {
            get;
            set;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Verified. Suppression is  OK here.")]
        internal bool NeedToReloadExpanderView
        {
            get;
            set;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Verified. Suppression is  OK here.")]
        internal bool NeedToReloadContentView
        {
            get;
            set;
        }

        internal RecyclerView.ViewHolder ViewHolder
        {
            get;
            set;
        }

        internal int ViewType
        {
            get;
            set;
        }

        internal bool IsDirty
        {
            get;
            set;
        }

        internal bool IsEnsured
        {
            get;
            set;
        }

        internal ItemType ItemType
        {
            get;set;
        }

        internal int ItemIndex
        {
            get { return itemIndex; }
            set
            {
                // Only a real change reaches UpdateAutomation, so reassigning the same index costs
                // nothing.
                if (value == itemIndex)
                    return;
                itemIndex = value;
                UpdateAutomation();
            }
        }

        internal TreeNodeView TreeNodeView
        {
            get;
            set;
        }

        internal AnimationType AnimationType { get; set; }

        #endregion

        #region Public Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        internal double CalculateHeight()
        {
            return GetAutoFitRowHeight();
        }

        /// <summary>
        /// Returns 0 when the node view, its content view or the tree is missing.
        /// </summary>
        internal double GetAutoFitRowHeight()
        {
           double height = 0d;
            if (this.TreeNodeView == null || this.TreeNodeView.ContentView == null || this.TreeView == null)
                return height;
            var treeView = this.TreeView;
            var size = treeView.TreeNodeContainer.TreeViewSize;
            // Indentation grows with depth. For example, level 2 with Indentation 40 and
            // ExpanderWidth 30 gives 2*40+30 = 110 pixels.
            var indentWidth = Node.Level * treeView.Indentation + treeView.ExpanderWidth;
            var childView = this.TreeNodeView.ContentView.GetChildAt(0);
            // Only the content view's first child is measured. Its width is capped (AtMost) at the
            // tree width minus the indent, so a 500-wide tree with a 110 indent allows 390. The
            // height spec is Unspecified, so the child reports its natural height.
            childView.Measure(View.MeasureSpec.MakeMeasureSpec((int)(size.Width - indentWidth), MeasureSpecMode.AtMost), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            height = childView.MeasuredHeight;
            return height;
        }

        internal void UpdateAutomation()
        {
            // Builds the text from the tree's AutomationId, "Item", the index and " Expander". For
            // example, "tree" with index 3 gives "treeItem3 Expander".
            this.TreeNodeView.ExpanderView.ContentDescription = this.TreeView.AutomationId + "Item" + ItemIndex.ToString() + " Expander";
        }

        internal void InvalidateSelectedItemView()
        {
            if (this.TreeNodeView == null)
                return;
            // A selected row takes the tree's selection color. An unselected row is painted
            // transparent.
            var backgroundColor = this.IsSelectedItem ? this.TreeView.SelectionBackgroundColor : Color.Transparent;
            LayerDrawable layerDrawableContent = this.TreeNodeView.ContentView.Background as LayerDrawable;
            LayerDrawable layerDrawable = this.Element.Background as LayerDrawable;
            // Both the content view and the element must use layered backgrounds; otherwise
            // nothing is recolored.
            if (layerDrawable == null || layerDrawableContent == null)
                return;

            // Without full-row selection only the content area shows the color. With it, the whole
            // element does. In each case the other layer is reset to transparent, so switching
            // modes leaves no stale highlight.
            if (!this.TreeView.FullRowSelect)
            {
                (layerDrawableContent.FindDrawableByLayerId(Resource.Id.BorderView) as GradientDrawable).SetColor((int)backgroundColor);
                (layerDrawable.FindDrawableByLayerId(Resource.Id.BorderView) as GradientDrawable).SetColor((int)Color.Transparent);
            }
            else
            {
                (layerDrawable.FindDrawableByLayerId(Resource.Id.BorderView) as GradientDrawable).SetColor((int)backgroundColor);
                (layerDrawableContent.FindDrawableByLayerId(Resource.Id.BorderView) as GradientDrawable).SetColor((int)Color.Transparent);
            }
            // Text color follows selection only when the tree has no ItemsSource.
            if (this.TreeView.ItemsSource == null)
                this.TreeNodeView.UpdateTextColor(IsSelectedItem);
        }

        #region Virtual Methods

        /// <summary>
        /// Each owned object is disposed and its reference cleared, so a second call finds nulls
        /// and does nothing more. Node and TreeView are only dereferenced, not disposed.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (ViewHolder != null)
                {
                    ViewHolder.Dispose();
                    ViewHolder = null;
                }
                if (this.TreeNodeView != null)
                {
                    this.TreeNodeView.Dispose();
                    this.TreeNodeView = null;
                }
                Node = null;
                this.TreeView = null;
                if (Element != null)
                {
                    Element.Dispose();
                    Element = null;
                }
            }
        }

        #endregion
    }
}
