/*
 * The row view for the tree: a horizontal LinearLayout holding an optional icon followed by a text
 * label. OnMeasure and OnLayout both compute the same icon box, 40 dp wide and 45 dp high, which
 * also sets the row height. They measure the children with plain pixel numbers, then place the
 * label either right of the icon or at the left edge when there is no icon. ContentLabel and
 * ImageViewExt record the values they are measured with as their own size.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Syncfusion.TreeView.Engine;
using Orientation = Android.Widget.Orientation;
using String = Java.Lang.String;

namespace Syletix.Claims.Droid.Support.TreeView
{
    public class NodeView : LinearLayout
    {
        ContentLabel _label;
        ImageViewExt _imageIcon;
        bool _withIcon;

        public NodeView(Context context, bool withIcon) : base(context)
        {
            Orientation = Orientation.Horizontal;
            _withIcon = withIcon;
            _label = new ContentLabel(context);
            _label.Gravity = Android.Views.GravityFlags.CenterVertical;

            if (withIcon)
            {
                _imageIcon = new ImageViewExt(context);
                AddView(_imageIcon);
                AddView(_label);
            }
            else 
            {
                AddView(_label);
            }
            
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            float density = Resources.DisplayMetrics.Density;
            int imageWidth = (int)(40 * density);
            int imageHeight = (int)(45 * density);


            // Only the size part of the measure spec, without its mode bits, is used as a width.
            int labelWidth = System.Math.Abs(MeasureSpec.GetSize(widthMeasureSpec) - imageWidth);

            _label.SetMinimumHeight(imageHeight);
            _label.SetMinimumWidth(labelWidth);
            // Plain pixel numbers are passed as measure specs. Their mode bits are zero, and
            // ContentLabel stores them directly as its measured size.
            _label.Measure(labelWidth, imageHeight);

            if (_withIcon)
            {
                _imageIcon.SetMinimumHeight(imageHeight);
                _imageIcon.SetMinimumWidth(imageWidth);
                _imageIcon.Measure(imageWidth, imageHeight);
            }

            // The LinearLayout base then sets the row's own measured size from the parent's specs.
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        /// <summary>
        /// Positions the children directly, without LinearLayout's layout pass. At density 2 with
        /// Width 1000, the label spans 80 to 900 and is 90 px high. The 100 is a fixed pixel
        /// margin, not dp.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            float density = Resources.DisplayMetrics.Density;
            int imageWidth = (int)(40 * density);
            int imageHeight = (int)(45 * density);

            _label.Layout(_withIcon ? imageWidth : 0, 0, Width - 100, imageHeight);

            if (_withIcon)
            {
                _imageIcon.Layout(0, 0, imageWidth, imageHeight);
            }
        }
    }

    /// <summary>
    /// A TextView that takes exactly the size NodeView gives it, whatever its text needs.
    /// </summary>
    class ContentLabel : TextView
    {
        public ContentLabel(Context context) : base(context)
        {

        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {

            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Overwrites the text view's own result with the incoming values, which NodeView
            // passes as plain pixel sizes.
            SetMeasuredDimension(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {

            base.OnLayout(changed, left, top, right, bottom);
        }
    }

    /// <summary>
    /// An ImageView that keeps its whole image inside a padded box and takes the size NodeView
    /// gives it.
    /// </summary>
    class ImageViewExt : ImageView
    {
        public ImageViewExt(Context context) : base(context)
        {
            // CenterInside shrinks the image to fit without cropping and never enlarges it. At
            // density 2 the 5 dp padding is 10 px per side, so an 80x90 box leaves 60x70 for the
            // image.
            SetScaleType(ScaleType.CenterInside);
            int padding = (int)(5 * Resources.DisplayMetrics.Density);
            this.SetPadding(padding, padding, padding, padding);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // As in ContentLabel, the measured size is the raw value passed in by NodeView.
            SetMeasuredDimension(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);
        }
    }
}
