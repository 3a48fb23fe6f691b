/*
 * Turns touches on a tree row into tap, double-tap and hold gestures for the owning tree view.
 * OnTouchEvent records where each press went down and feeds a GestureDetector whose callbacks land
 * back in this view. The tap and long-press callbacks run ProcessTreeViewTouchEvents, which tests
 * the down point, in dp, against the expander and passes the gesture to the tree view's
 * SelectionController. Nothing is reported until TreeViewItemInfo is set.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

using static Android.Views.ViewGroup;

using Syncfusion.Android.TreeView.Control.Helpers;
using Syncfusion.TreeView.Engine;

using Point = Android.Graphics.Point;
using View = Android.Views.View;

namespace Syncfusion.Android.TreeView
{
    [Preserve(AllMembers = true)]
    public class ContentView : ViewGroup, GestureDetector.IOnGestureListener
    {
        private GestureDetector gestureDetector;
        private bool longClickStarted = false;
        /// <summary>
        /// Milliseconds of the last press reported as a Tap; 0 means none yet, so the first press
        /// is always a Tap.
        /// </summary>
        private long previousClickTime = 0;
        /// <summary>
        /// Raw screen pixels of the latest Down event; gestures are judged from this point, not
        /// from the event that fired them.
        /// </summary>
        private float downX = 0;
        private float downY = 0;
        /// <summary>
        /// Pixels per dp from the display metrics; pixel values are divided by it so every
        /// comparison is made in dp.
        /// </summary>
        private float density = 0;

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Reviewed. Suppression is OK here.")]
        public ContentView(Context context)
            : base(context)
        {
            gestureDetector = new GestureDetector(context, this);
            density = this.Resources.DisplayMetrics.Density;
            this.SetBackgroundResource(Resource.Layout.treeviewborderlayout);
        }

        /// <summary>
        /// Row this view belongs to, set by ItemGenerator.CreateNodeItem; while it is null,
        /// ProcessTreeViewTouchEvents drops every gesture.
        /// </summary>
        internal TreeViewItemInfoBase TreeViewItemInfo { get; set; }

        public bool OnDown(MotionEvent e)
        {
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return true;
        }

        /// <summary>
        /// Reports a hold, then sets longClickStarted so that a further long press in the same
        /// touch reports nothing; OnTouchEvent clears the flag on the next Down.
        /// </summary>
        public void OnLongPress(MotionEvent e)
        {
            ProcessTreeViewTouchEvents(true);
            longClickStarted = true;
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            ProcessTreeViewTouchEvents(false);
            return true;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Distance moved since the down event, in dp.
            var movedX = System.Math.Abs((this.downX - e.RawX) / density);
            var movedY = System.Math.Abs((this.downY - e.RawY) / density);
            // Example: at density 2, a press down at RawX 100 and now at 125 gives movedX 12.5 dp,
            // which is more than 10, so it counts as scrolling.
            var isScrolling = movedX > 10 || movedY > 10;
            // Move events within 10 dp of the down point never reach the detector, so slight
            // finger drift still ends as a tap or long press; larger moves and all other actions
            // are passed on.
            if (!(e.Action == MotionEventActions.Move) || isScrolling)
                gestureDetector.OnTouchEvent(e);

            if (e.Action == MotionEventActions.Down)
                longClickStarted = false;

            // The down point is stored after the detector has seen this event, and is read later
            // when the detector fires a tap or long press for the same press.
            if (e.Action == MotionEventActions.Down)
            {
                this.downX = e.RawX;
                this.downY = e.RawY;
            }

            return true;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                child.SetMinimumHeight(heightMeasureSpec);
                child.SetMinimumWidth(widthMeasureSpec);
                child.Measure(widthMeasureSpec, heightMeasureSpec);
            }

            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            int childLeft = 0;
            int childTop = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                View child = GetChildAt(i);

                child.Layout(childLeft, childTop, right, bottom);
                childLeft = childLeft + right;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (gestureDetector != null)
                {
                    gestureDetector.Dispose();
                    gestureDetector = null;
                }

                this.TreeViewItemInfo = null;
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Works from the stored down point, not the current event. handled is true when that point
        /// lies on the expander; with FullRowSelect off, touches on the side of the expander away
        /// from the content are ignored.
        /// </summary>
        private void ProcessTreeViewTouchEvents(bool isLongpressed)
        {
            if (this.TreeViewItemInfo == null)
                return;

            var treeView = this.TreeViewItemInfo.TreeView;
            var expanderView = this.TreeViewItemInfo.TreeNodeView.ExpanderView;

            var isRTL = treeView.LayoutDirection == LayoutDirection.Rtl;
            var position = treeView.ExpanderPosition;
            // In right-to-left layout the expander sits on the other side, so Start and End swap,
            // the same way TreeNodeView.OnLayout swaps them.
            if (isRTL)
                position = position == ExpanderPosition.Start ? ExpanderPosition.End : ExpanderPosition.Start;
            int[] positionInScreen = new int[2];
            expanderView.GetLocationOnScreen(positionInScreen);
            // expanderX is the expander's left edge in dp for Start and its right edge for End,
            // with ExpanderWidth taken as dp. Example: screen x 80 px at density 2 with width 40
            // gives 40 for Start and 80 for End.
            var expanderX = position == ExpanderPosition.Start ? (double)positionInScreen[0] / density
                : (double)positionInScreen[0] / density + treeView.ExpanderWidth;
            Point pos = new Point();
            pos.X = (int)(this.downX / density);
            pos.Y = (int)(this.downY / density);
            bool handled = false;
            if (position == ExpanderPosition.Start)
            {
                // Start example: expanderX 40 with width 40 marks 40 to 80 dp as the expander; a
                // touch at 60 is handled, one at 100 is not, and one at 20 is ignored unless
                // FullRowSelect is on.
                if (!treeView.FullRowSelect && pos.X < expanderX)
                    return;
                var expanderX2 = expanderX + treeView.ExpanderWidth;
                handled = pos.X >= expanderX && pos.X <= expanderX2;
            }
            else
            {
                if (!treeView.FullRowSelect && pos.X > expanderX)
                    return;
                var expanderX2 = expanderX - treeView.ExpanderWidth;
                handled = pos.X <= expanderX && pos.X >= expanderX2;
            }

            // A touch on the expander is dropped while the node's expander animation is shown or
            // while the expander is not visible.
            if (handled && (this.TreeViewItemInfo.Node.ShowExpanderAnimation || expanderView.Visibility != ViewStates.Visible))
                return;

            // A hold is reported at most once per press, and always with handled passed as false.
            if (!isLongpressed)
            {
                var clickTime = Java.Lang.JavaSystem.CurrentTimeMillis();
                // Taps more than 250 ms after the last reported Tap are Taps and restart the
                // timer; closer ones are DoubleTaps and leave it unchanged. Example: taps at 1000,
                // 1100 and 1400 ms give Tap, DoubleTap, Tap.
                if (previousClickTime == 0 || (clickTime - previousClickTime > 250))
                {
                    previousClickTime = clickTime;
                    if (previousClickTime != 0)
                        treeView.SelectionController.HandleTouchInteraction(TouchGesture.Tap, this.TreeViewItemInfo, pos, handled);
                }
                else
                    treeView.SelectionController.HandleTouchInteraction(TouchGesture.DoubleTap, this.TreeViewItemInfo, pos, handled);
            }
            else if (isLongpressed && !longClickStarted)
                treeView.SelectionController.HandleTouchInteraction(TouchGesture.Hold, this.TreeViewItemInfo, pos, false);
        }
    }
}
