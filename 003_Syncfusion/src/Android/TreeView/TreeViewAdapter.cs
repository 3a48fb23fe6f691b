/*
 * Supplies the RecyclerView rows for SfTreeView, one per entry of the tree view's RootNode
 * collection. Each row is a TreeNodeView with the expander view at child index 0 and a ContentView
 * wrapper at index 1, whose first child is the content view. OnCreateViewHolder builds that
 * structure from the TreeViewItem's item info, and OnBindViewHolder fills it in for the node at
 * the bound position. The expander is a progress bar while the node shows expander animation, and
 * otherwise a text or image indicator; RefreshExpanderAndContentView later swaps it in place.
 * Derived adapters can override the virtual members to change how these views are built and
 * updated.
 */
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.App;
using Android.Runtime;
using Syncfusion.TreeView.Engine;
using TreeViewNode = Syncfusion.TreeView.Engine.TreeViewNode;
using Android.Graphics.Drawables;

namespace Syncfusion.Android.TreeView
{
    [Preserve(AllMembers = true)]
    public class TreeViewAdapter : RecyclerView.Adapter
    {
        public TreeViewAdapter()
        {
            
        }

        /// <summary>
        /// Most members read the tree view's settings from here, so it must be set before rows are
        /// created or bound; Dispose clears it.
        /// </summary>
        public SfTreeView TreeView { get; internal set; }

        public override int ItemCount
        {
            get
            {
                // Reports 0 while the tree view, its View or its RootNode is missing; otherwise
                // the count matches the positions OnBindViewHolder indexes into RootNode.
                if (this.TreeView != null && this.TreeView.View != null && this.TreeView.View.RootNode != null)
                    return this.TreeView.View.RootNode.Count;

                return 0;
            }
        }

        /// <summary>
        /// The parent passed in must be a TreeViewItem; its item info supplies the node, and the
        /// holder's ItemView is the newly built tree node view.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup treeViewItem, int viewType)
        {
            var node = treeViewItem as TreeViewItem;
            var itemInfo = node.TreeViewItemInfo;
            // CreateTreeNodeView stores the new view on itemInfo.TreeNodeView, which is why the
            // holder can read it on the next line.
            CreateTreeNodeView(itemInfo);
            return new TreeViewItemHolder(itemInfo.TreeNodeView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder itemView, int position)
        {
            var treeNodeView = ((TreeViewItemHolder)itemView).GetChildView();
            // Points the content wrapper at the same item info as its row before the views are
            // updated.
            treeNodeView.ContentView.TreeViewItemInfo = treeNodeView.TreeViewItemInfo;
            UpdateTreeNodeView(this.TreeView.View.RootNode[position],treeNodeView);
        }

        internal static View CreateProgressIndicatorView(TreeViewItemInfoBase itemInfoBase)
        {
            var treeView = itemInfoBase.TreeView;
            View progressIndicator = new ProgressBar(itemInfoBase.Element.Context);
            // Padding scales with screen density: with a density of 2, each side gets 14 pixels.
            var padding = (int)(7 * treeView.Density);
            progressIndicator.SetPadding(padding, padding, padding, padding);
            return progressIndicator;
        }

        internal static void UpdateExpanderVisibility(View view, bool hasChildNodes)
        {
            // Gone rather than Invisible, so a leaf node's expander takes no space in the row.
            view.Visibility = hasChildNodes ? ViewStates.Visible : ViewStates.Gone;
        }
        
        internal virtual void CreateTreeNodeView(TreeViewItemInfoBase itemInfo)
        {
            var nodeView = new TreeNodeView(itemInfo.Element.Context);
            itemInfo.TreeNodeView = nodeView;
            nodeView.TreeViewItemInfo = itemInfo;
            // The same choice is made again in RefreshExpanderAndContentView whenever the expander
            // is rebuilt.
            nodeView.ExpanderView = itemInfo.Node.ShowExpanderAnimation ? CreateProgressIndicatorView(itemInfo) : CreateExpanderView(itemInfo);
            nodeView.ContentView = new ContentView(nodeView.Context);
            nodeView.ContentView.AddView(CreateContentView(itemInfo));
            // The order matters: the expander is child 0 and the content wrapper is child 1.
            nodeView.AddView(nodeView.ExpanderView, 0);
            nodeView.AddView(nodeView.ContentView, 1);
        }

        internal virtual void RefreshExpanderAndContentView(TreeViewItemInfoBase itemInfoBase, SfTreeView treeView, View expanderTemplate, View itemTemplate)
        {
            // Leaves the row as it is when the item info is flagged to reload its content view.
            if (itemInfoBase.NeedToReloadContentView)
                return;
            
            var expanderWidth = (int) (treeView.ExpanderWidth * treeView.Density);
            var itemHeight = (int) (treeView.ItemHeight * treeView.Density);
            var nodeView = itemInfoBase.TreeNodeView;
            
            // The old expander's index is kept so the new one goes back into the same child slot.
            var expanderIndex = nodeView.IndexOfChild(nodeView.ExpanderView);
            nodeView.RemoveViewAt(expanderIndex);

            nodeView.ExpanderView = itemInfoBase.Node.ShowExpanderAnimation ? CreateProgressIndicatorView(itemInfoBase) : CreateExpanderView(itemInfoBase);
            nodeView.ExpanderView.SetMinimumHeight(itemHeight);
            nodeView.ExpanderView.SetMinimumWidth(expanderWidth);
            // The expander is measured and laid out straight away, because it is inserted into a
            // row that is already laid out. For example, an ExpanderWidth of 40 at a density of
            // 2.5 gives a 100-pixel wide box.
            nodeView.ExpanderView.Measure(expanderWidth, itemHeight);
            // The expander sits against the right edge of the node view when it is at the end in
            // left-to-right layout or at the start in right-to-left layout, as in OnLayout.
            if ((treeView.LayoutDirection == LayoutDirection.Rtl) != (treeView.ExpanderPosition == ExpanderPosition.End))
                nodeView.ExpanderView.Layout(nodeView.Width - expanderWidth, 0, nodeView.Width, itemHeight);
            else
                nodeView.ExpanderView.Layout(0, 0, expanderWidth, itemHeight);

            nodeView.AddView(nodeView.ExpanderView, expanderIndex);
        }

        internal virtual int CreateExpanderImageId(Syncfusion.TreeView.Engine.TreeViewNode treeViewNode)
        {
            if (treeViewNode.HasChildNodes)
                return !treeViewNode.IsExpanded ? Resource.Drawable.NodeCollapse : Resource.Drawable.NodeExpand;
                        
            // A result of 0 means there is no image, and UpdateExpanderView then leaves the
            // ImageView unchanged.
            return 0;
        }

        internal virtual Drawable CreateExpanderImageDrawable(Syncfusion.TreeView.Engine.TreeViewNode treeViewNode)
        {
            // Because this base version returns null, UpdateExpanderView falls back to the
            // resource id from CreateExpanderImageId.
            return null;
        }

        internal virtual void LayoutTreeViewItem(TreeViewItem treeViewItem)
        {
            // Indentation grows with node level. For example, level 2 with an Indentation of 40 at
            // density 2 gives 160 pixels: in left-to-right layout the row child spans 160 to
            // Width, and in right-to-left layout it spans 0 to Width minus 160.
            var indentation = (int)(treeViewItem.TreeViewItemInfo.Node.Level * (this.TreeView.Indentation * this.TreeView.Density));
            if (TreeView.LayoutDirection == LayoutDirection.Rtl)
                treeViewItem.GetChildAt(0).Layout(0, 0, treeViewItem.Width - indentation, treeViewItem.Height);
            else
                treeViewItem.GetChildAt(0).Layout(indentation, 0, treeViewItem.Width, treeViewItem.Height);
        }

        protected virtual View CreateExpanderView(TreeViewItemInfoBase itemInfo)
        {
            var expanderFont = Typeface.Default;
            // The font asset is only loaded outside edit mode; in edit mode UpdateExpanderView
            // shows plain "+" and "-" text with the default font.
            if (!TreeView.IsInEditMode)
                expanderFont = Typeface.CreateFromAsset(Application.Context.Assets, "Treeview_ExpanderIcon.ttf");
            var expanderView = new TextView(itemInfo.Element.Context)
            {
                TextAlignment = TextAlignment.Center,
                Gravity = GravityFlags.Center,
                Typeface = expanderFont
            };
            expanderView.SetTextColor(Color.ParseColor("#767676"));
            return expanderView;
        }

        protected virtual View CreateContentView(TreeViewItemInfoBase itemInfo)
        {
            var font = Typeface.Default;
            var isRtl = itemInfo.TreeView.LayoutDirection == LayoutDirection.Rtl;
            var contentView = new TextView(itemInfo.Element.Context)
            {
                LayoutDirection = isRtl ? LayoutDirection.Rtl : LayoutDirection.Ltr,
                TextDirection = isRtl ? TextDirection.Rtl : TextDirection.Ltr,
                Gravity = GravityFlags.CenterVertical,
                TextSize = 16,
                Typeface = font
            };
            // The 5-pixel gap, scaled by density, goes on the leading edge of the text, so it sits
            // on the left or on the right depending on the layout direction.
            if (!isRtl)
                contentView.SetPadding((int)(5 * this.TreeView.Density), 0, 0, 0);
            else
                contentView.SetPadding(0, 0, (int)(5 * this.TreeView.Density), 0);
            return contentView;
        }

        protected virtual void UpdateExpanderView(View view, TreeViewItemInfoBase itemInfo)
        {
            var textView = view as TextView;
            var imageView = view as ImageView;
            ExpanderPosition expanderPosition = this.TreeView.ExpanderPosition;
            if (textView != null)
            {
                if (itemInfo.Node.HasChildNodes)
                {
                    // In right-to-left layout, Start and End swap before the glyph is chosen, so
                    // the arrow follows the side where the expander actually appears.
                    if (this.TreeView.LayoutDirection == LayoutDirection.Rtl)
                        expanderPosition = expanderPosition == ExpanderPosition.Start ? ExpanderPosition.End : ExpanderPosition.Start;
                    if (this.TreeView.IsInEditMode)
                        textView.Text = itemInfo.Node.IsExpanded ? "-" : "+";
                    else
                        textView.Text = expanderPosition == ExpanderPosition.End ? itemInfo.Node.IsExpanded ? "\xE705" : "\xE706" : itemInfo.Node.IsExpanded ? "\xE705" : "\xE703";
                }
            }
            else
            {
                if (imageView == null)
                    return;
                // A drawable from an override takes precedence; otherwise a nonzero resource id is
                // used; otherwise the image is left as it was.
                var drawable = this.CreateExpanderImageDrawable(itemInfo.Node);
                if (drawable != null)
                    imageView.SetImageDrawable(drawable);
                else if (CreateExpanderImageId(itemInfo.Node) != 0)
                    imageView.SetImageResource(this.CreateExpanderImageId(itemInfo.Node));
            }
        }

        protected virtual void UpdateContentView(View view, TreeViewItemInfoBase itemInfo)
        {
            var textView = view as TextView;
            if (textView == null)
                return;
            // UpdateTreeNodeView already returns when Content is null, so ToString is called on a
            // non-null value here.
            textView.Text = itemInfo.Node.Content.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            // Only the managed reference to the tree view is dropped, and only on an explicit
            // dispose.
            this.TreeView = null;
        }

     
        private void UpdateTreeNodeView(TreeViewNode treeViewNode, TreeNodeView treeNodeView)
        {
            // Returns early for a null node or null content, leaving the recycled row showing
            // whatever it displayed before.
            if (treeViewNode == null || treeViewNode.Content == null)
                return;
            // Visibility, the expander glyph and the content text are all taken from the row's own
            // item info node.
            UpdateExpanderVisibility(treeNodeView.ExpanderView, treeNodeView.TreeViewItemInfo.Node.HasChildNodes);
            UpdateExpanderView(treeNodeView.ExpanderView, treeNodeView.TreeViewItemInfo);
            UpdateContentView(treeNodeView.ContentView.GetChildAt(0), treeNodeView.TreeViewItemInfo);
        }
    }
}
