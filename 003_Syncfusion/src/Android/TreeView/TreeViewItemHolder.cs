using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Runtime;

namespace Syncfusion.Android.TreeView
{
    [Preserve(AllMembers = true)]
    internal class TreeViewItemHolder : RecyclerView.ViewHolder
    {
        public TreeViewItemHolder(View itemView) : base(itemView)
        {
        }

        /// <summary>
        /// Replaces the holder's ItemView with the tree node view.
        /// </summary>
        internal void AddChildView(TreeNodeView treeNodeView)
        {
            this.ItemView = treeNodeView;
        }

        /// <summary>
        /// The cast holds only once AddChildView has been called.
        /// </summary>
        internal TreeNodeView GetChildView()
        {
            return (TreeNodeView)ItemView;
        }
    }
}
