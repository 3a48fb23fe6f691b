/*
 * The container view for one tree row. It clips its children, adds child views through
 * TreeViewHelper, and hands its layout to the tree view's adapter instead of using ContentView's
 * child placement. Its TreeViewItemInfo starts flagged for a node-view reload.
 */
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

using Syncfusion.Android.TreeView.Control.Helpers;

using static Android.Views.ViewGroup;

using View = Android.Views.View;

namespace Syncfusion.Android.TreeView
{
    [Preserve(AllMembers = true)]
    public class TreeViewItem : ContentView
    {
        private Rectangle clip = Rectangle.Empty;
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Reviewed. Suppression is OK here.")]
        public TreeViewItem(Context context)
            : base(context)
        {
            SetClipChildren(true);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Verified. Suppression is  OK here.")]
        public Rectangle Clip
        {
            get
            {
                return clip;
            }
            internal set
            {
                // ClipTreeViewItem runs only when the rectangle actually changes.
                if (value != clip)
                {
                    this.clip = value;
                    this.ClipTreeViewItem();
                }
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Verified. Suppression is  OK here.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Verified. Suppression is  OK here.")]
        internal void ClipTreeViewItem()
        {

        }

        internal void AddChild(View child,int index=0)
        {
            TreeViewHelper.AddChildInView(this, child, true,index);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            // Requires TreeViewItemInfo to be set; the adapter decides where the row's children
            // go.
            this.TreeViewItemInfo.TreeView.Adapter.LayoutTreeViewItem(this);
        }
    }

    [Preserve(AllMembers = true)]
    public class TreeViewItemInfo : TreeViewItemInfoBase
    {
        public TreeViewItemInfo():base()
        {
            // The flag makes the first ItemGenerator.UpdateNodeItem build a view holder for this
            // row.
            this.NeedToReloadNodeView = true;
        }
    }
}
