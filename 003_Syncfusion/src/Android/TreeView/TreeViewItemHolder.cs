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
        /// The cast holds because the holder is built with the tree node view as its ItemView.
        /// </summary>
        internal TreeNodeView GetChildView()
        {
            return (TreeNodeView)ItemView;
        }
    }
}
