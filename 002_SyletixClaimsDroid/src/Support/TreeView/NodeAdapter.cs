/*
 * A Syncfusion tree-view adapter that creates a NodeView for each row and fills it from the node's
 * content, read as ITreeNode<T>. The withIcon flag must match the flag used by NodeView. It
 * decides whether child 0 is the icon and child 1 the label, or child 0 alone is the label. The
 * icon comes either from a drawable named by IconName, tinted with an app colour, or otherwise
 * from raw image bytes with no tint. The label shows Description in a fixed font. Both the icon
 * and the label are shown disabled when the item is Disabled.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using AndroidX.Core.Content;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syncfusion.Android.TreeView;
using static Android.Content.Res.Resources;
using Color = Android.Graphics.Color;
using ImageView = Android.Widget.ImageView;
using ResourcesCompat = AndroidX.Core.Content.Resources.ResourcesCompat;

namespace Syletix.Claims.Droid.Support.TreeView
{
    public class NodeAdapter<T> : TreeViewAdapter where T : ITreeNode<T>
    {
        bool _withIcon;
        public NodeAdapter(bool withIcon)
        {
            _withIcon = withIcon;
        }

        protected override View CreateContentView(TreeViewItemInfoBase itemInfo)
        {
            return new NodeView(this.TreeView.Context, _withIcon);
        }

        protected override void UpdateContentView(View view, TreeViewItemInfoBase itemInfo)
        {
            var nodeView = view as NodeView;
            var node = itemInfo.Node;

            // Every node's content must implement ITreeNode<T>, because item is dereferenced below
            // without a check.
            var item = node.Content as ITreeNode<T>;

            if (nodeView != null)
            {
                ImageView image = null;
                ContentLabel label;
                if (_withIcon)
                {
                    image = nodeView.GetChildAt(0) as ImageView;
                    label = nodeView.GetChildAt(1) as ContentLabel; 
                }
                else 
                {
                    label = nodeView.GetChildAt(0) as ContentLabel;
                }
                // image stays null when the adapter was built without icons, so the icon is
                // skipped.
                if (image != null)
                {
                    // A drawable name takes priority over raw bytes when both are present.
                    if (!string.IsNullOrEmpty(item.IconName))
                    {
                        // GetIdentifier returns 0 for an unknown name; then no drawable is fetched
                        // and the icon is cleared.
                        var idOfItemIcon = TreeView.Context.Resources.GetIdentifier(item.IconName, "drawable", TreeView.Context.PackageName);
                        
                        var drawable = idOfItemIcon != 0 ? ResourcesCompat.GetDrawable(TreeView.Context.Resources, idOfItemIcon, null) : null;

                        image.ImageTintList = Android.Content.Res.ColorStateList.ValueOf(new Color(ContextCompat.GetColor(TreeView.Context, Resource.Color.csg3_color7_light_primary)));
                        image.SetImageDrawable(drawable);
                    }
                    else if (item.IconData != null && item.IconData.Length > 0)
                    {
                        // DecodeByteArray returns null for bytes it cannot decode, which leaves
                        // the image empty.
                        var bitmap = BitmapFactory.DecodeByteArray(item.IconData, 0, item.IconData.Length);
                        // The tint is cleared so the bitmap keeps its own colours. A reused view
                        // may still carry the tint set for a named drawable.
                        image.ImageTintList = null;
                        image.SetImageBitmap(bitmap);
                    }
                    else
                    {
                        // Clears the image so a reused row does not keep the previous item's icon.
                        image.SetImageDrawable(null);
                    }

                    image.Enabled = !item.Disabled;
                }
                if (label != null)
                {
                    label.Text = item.Description;
                    // The font is looked up again on every update of the row.
                    label.Typeface = ResourcesCompat.GetFont(this.TreeView.Context, Resource.Font.Montserrat_Medium_500);
                    label.Enabled = !item.Disabled;
                }

            }
        }
    }
}
