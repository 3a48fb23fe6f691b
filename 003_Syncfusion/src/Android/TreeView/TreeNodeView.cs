/*
 * A row view that places an expander view and a content view side by side. OnLayout and
 * UpdateSizeChanged turn ExpanderWidth from dp into pixels with the tree's Density, and OnLayout
 * puts the expander on the other side under right-to-left layout. UpdateTextColor switches the
 * content text between the selection color and its original color. Both layout paths read
 * TreeViewItemInfo, so it must be set before the view is sized or laid out.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using static Android.Views.ViewGroup;

using View = Android.Views.View;

namespace Syncfusion.Android.TreeView
{
    [Preserve(AllMembers = true)]
    public class TreeNodeView : ContentView
    {
        /// <summary>
        /// Text colors of the content's TextView from before the first selection change, cached so
        /// that deselection can restore them.
        /// </summary>
        private ColorStateList defaultcolor = null;
        public TreeNodeView(Context context)
            : base(context)
        {
        }

        public virtual View ExpanderView { get; set; }

        public virtual ContentView ContentView { get; set; }

        internal void UpdateTextColor(bool isSelected)
        {
            var foreColor = this.TreeViewItemInfo.TreeView.SelectionForegroundColor;
            // Only a TextView that is the content's first child is recolored; any other content is
            // left as it is.
            var ChildView = this.ContentView.GetChildAt(0) as TextView;
            if (ChildView == null)
                return;
            if (defaultcolor == null)
                defaultcolor = ChildView.TextColors;
            if (isSelected)
            {
                ChildView.SetTextColor(foreColor);
            }
            else
            {
                ChildView.SetTextColor(defaultcolor);
            }
        }

        /// <summary>
        /// Child minimum sizes and measurements are updated before the base handles the change.
        /// </summary>
        protected override void OnSizeChanged(int width, int height, int oldwidth, int oldheight)
        {
            UpdateSizeChanged(width, height);
            base.OnSizeChanged(width, height, oldwidth, oldheight);
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            var treeView = this.TreeViewItemInfo.TreeView;
            // Example: ExpanderWidth 40 at Density 2.5 is 100 px. In a 600 px row with the
            // expander at End, it spans 500 to 600, the content 0 to 500 and any other child 0 to
            // 400; at Start, the expander spans 0 to 100, the content 100 to 600 and the others
            // 200 to 600.
            int expanderWidth = (int)(treeView.ExpanderWidth * treeView.Density);
            var position = treeView.ExpanderPosition;
            if (treeView.LayoutDirection == LayoutDirection.Rtl)
                position = position == ExpanderPosition.Start ? ExpanderPosition.End : ExpanderPosition.Start;

            if (position == ExpanderPosition.End)
            {
                for (int i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    if (child == ExpanderView)
                        child.Layout(this.Width - expanderWidth, 0, this.Width, bottom);
                    else if (child == this.ContentView)
                        child.Layout(0, 0, this.Width - expanderWidth, bottom);
                    else
                        child.Layout(0, 0, this.Width - 2 * expanderWidth, bottom);
                }
            }
            else
            {
                for (int i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    if (child == ExpanderView)
                        child.Layout(0, 0, expanderWidth, bottom);
                    else if (child == this.ContentView)
                        child.Layout(expanderWidth, 0, this.Width, bottom);
                    else
                        child.Layout(2 * expanderWidth, 0, this.Width, bottom);
                }
            }
        }

        /// <summary>
        /// Disposes the cached colors and both child views and clears the row link, then lets the
        /// base release the gesture detector.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (defaultcolor != null)
                {
                    defaultcolor.Dispose();
                    defaultcolor = null;
                }

                if(ExpanderView!=null)
                {
                    ExpanderView.Dispose();
                    ExpanderView = null;
                }

                if (this.ContentView != null)
                {
                    this.ContentView.Dispose();
                    this.ContentView = null;
                }
                this.TreeViewItemInfo = null;
                base.Dispose(disposing);
            }
        }

        private void UpdateSizeChanged(int width, int height)
        {
            var treeView = this.TreeViewItemInfo.TreeView;
            int expanderWidth = (int)(treeView.ExpanderWidth * treeView.Density);
            // Abs keeps the width non-negative when the row is narrower than the expander: a width
            // of 600 with a 100 px expander gives 500, and a width of 80 gives 20.
            int contentWidth = System.Math.Abs(width - expanderWidth);

            this.ContentView.SetMinimumHeight(height);
            this.ContentView.SetMinimumWidth(contentWidth);
            ExpanderView.SetMinimumHeight(height);
            ExpanderView.SetMinimumWidth(expanderWidth);
            ExpanderView.Measure(expanderWidth, height);
            this.ContentView.Measure(contentWidth, height);
        }
    }
}
