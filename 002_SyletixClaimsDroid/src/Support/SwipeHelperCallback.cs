/*
 * Adds swipe-to-act behaviour to MvvmCross-bound RecyclerView rows. The constructor copies every
 * setting from SwipeOptions once: per-direction callbacks, colours, icons and snackbar settings.
 * While a row is being swiped, OnChildDraw paints a coloured strip and an icon behind it and fades
 * the row. GetMovementFlags allows swiping only for items that report CanBeSwiped, and only while
 * no pull-to-refresh is running; dragging is always off. When a swipe completes, OnSwiped runs
 * that direction's callback. If the callback returns true, a snackbar shows the item's number, an
 * optional undo action and a dismiss hook run through SnackbarCallback.
 */
using Android.Graphics;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Droid.Support.SwipeTouch;
using Google.Android.Material.Snackbar;
using MvvmCross;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android;
using System;
using Math = System.Math;

namespace Syletix.Claims.Droid.Support
{
    public class SwipeHelperCallback<T> : ItemTouchHelper.SimpleCallback where T : class, IListItem
    {
        /// <summary>
        /// Full opacity. The row goes back to this as soon as the finger is lifted.
        /// </summary>
        private const float ALPHA_FULL = 1.0f;

        private readonly RecyclerView _recyclerView;
        private readonly MvvmCross.DroidX.MvxSwipeRefreshLayout _swipeRefreshLayout;
        private readonly int? _onSwipeLeftBackgroundResourceId;
        private readonly int? _onSwipeRightBackgroundResourceId;
        private readonly int? _onSwipeLeftDrawableIconId;
        private readonly int? _onSwipeRightDrawableIconId;
        private readonly Func<T, bool> _onSwipeLeft;
        private readonly Func<T, bool> _onSwipeRight;
        private readonly Action<T> _onSwipeLeftSnackbarAction;
        private readonly Action<T> _onSwipeRightSnackbarAction;
        private readonly Action<T> _onSwipeLeftSnackbarDismissCallback;
        private readonly Action<T> _onSwipeRightSnackbarDismissCallback;
        private readonly bool _showLeftSnackbar;
        private readonly bool _showRightSnackbar;

        /// <summary>
        /// Zero drag directions; the swipe directions come from SwipeOptions.Direction. For every
        /// callback that is set, its background and icon ids must also be set, because OnChildDraw
        /// reads them with .Value.
        /// </summary>
        public SwipeHelperCallback(SwipeOptions<T> swipeOptions, RecyclerView recyclerView, MvvmCross.DroidX.MvxSwipeRefreshLayout swipeRefreshLayout = null) : base(0, swipeOptions.Direction)
        {
            _onSwipeLeftBackgroundResourceId = swipeOptions.OnSwipeLeftBackgroundResourceId;
            _onSwipeRightBackgroundResourceId = swipeOptions.OnSwipeRightBackgroundResourceId;
            _onSwipeLeftDrawableIconId = swipeOptions.OnSwipeLeftDrawableIconId;
            _onSwipeRightDrawableIconId = swipeOptions.OnSwipeRightDrawableIconId;
            _onSwipeLeft = swipeOptions.OnSwipeLeft;
            _onSwipeRight = swipeOptions.OnSwipeRight;
            _onSwipeLeftSnackbarAction = swipeOptions.OnSwipeLeftSnackbarAction;
            _onSwipeRightSnackbarAction = swipeOptions.OnSwipeRightSnackbarAction;
            _onSwipeLeftSnackbarDismissCallback = swipeOptions.OnSwipeLeftSnackbarDismissCallback;
            _onSwipeRightSnackbarDismissCallback = swipeOptions.OnSwipeRightSnackbarDismissCallback;
            _showLeftSnackbar = swipeOptions.ShowLeftSnackbar;
            _showRightSnackbar = swipeOptions.ShowRightSnackbar;

            _recyclerView = recyclerView;
            _swipeRefreshLayout = swipeRefreshLayout;
        }

        /// <summary>
        /// Rows never reorder; returning false rejects any move.
        /// </summary>
        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            // Only the swipe phase is custom-drawn. Every other action state falls through to the
            // base drawing.
            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                var leftSwipeColor = Android.Graphics.Color.Red;
                var leftSwipeIconBitmap = null as Bitmap;
                var rightSwipeColor = Android.Graphics.Color.Red;
                var rightSwipeIconBitmap = null as Bitmap;

                // The colour uses the current top activity and the icon is decoded from resources,
                // both again on every call while the swipe is drawn.
                if (_onSwipeLeft != null)
                {
                    leftSwipeColor = new Android.Graphics.Color(ContextCompat.GetColor(Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity, _onSwipeLeftBackgroundResourceId.Value));
                    leftSwipeIconBitmap = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, _onSwipeLeftDrawableIconId.Value);
                }

                if (_onSwipeRight != null)
                {
                    rightSwipeColor = new Android.Graphics.Color(ContextCompat.GetColor(Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity, _onSwipeRightBackgroundResourceId.Value));
                    rightSwipeIconBitmap = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, _onSwipeRightDrawableIconId.Value);
                }

                var itemView = viewHolder.ItemView;
                var p = new Paint();

                // Positive dX means a swipe to the right. The strip spans from the row's left edge
                // to dX.
                if (dX > 0 && _onSwipeRight != null)
                {
                    p.SetARGB(rightSwipeColor.A, rightSwipeColor.R, rightSwipeColor.G, rightSwipeColor.B);
                    c.DrawRect(itemView.Left, itemView.Top, dX, itemView.Bottom, p);

                    if (isCurrentlyActive)
                    {
                        // The icon shows only while the finger is down. It sits 16 dp in from the
                        // left and is vertically centred: for a row from 0 to 200 and a 48 px
                        // icon, its top is at 76.
                        c.DrawBitmap(rightSwipeIconBitmap, itemView.Left + ConvertDpToPx(16), itemView.Top + (itemView.Bottom - itemView.Top - rightSwipeIconBitmap.Height) / 2.0f, p);
                    }
                }

                if (dX < 0 && _onSwipeLeft != null)
                {
                    p.SetARGB(leftSwipeColor.A, leftSwipeColor.R, leftSwipeColor.G, leftSwipeColor.B);
                    // dX is negative here, so Right + dX is the strip's left edge. Example: Right
                    // 1080 and dX -300 give a strip from 780 to 1080.
                    c.DrawRect(itemView.Right + dX, itemView.Top, itemView.Right, itemView.Bottom, p);

                    if (isCurrentlyActive)
                    {
                        c.DrawBitmap(leftSwipeIconBitmap, itemView.Right - ConvertDpToPx(16) - leftSwipeIconBitmap.Width, itemView.Top + (itemView.Bottom - itemView.Top - leftSwipeIconBitmap.Height) / 2.0f, p);
                    }
                }

                // Opacity falls linearly with distance: for width 1080 and dX -540 it is 0.5. It
                // may go below zero if the row is dragged past its own width.
                var viewAlpha = ALPHA_FULL - System.Math.Abs(dX) / (float)viewHolder.ItemView.Width;
                viewHolder.ItemView.TranslationX = dX;
                viewHolder.ItemView.Alpha = isCurrentlyActive ? viewAlpha : ALPHA_FULL;
                // Returning here skips the base drawing, because the translation and alpha have
                // already been applied to the row directly.
                return;
            }

            base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
        }

        private int ConvertDpToPx(int dp)
        {
            // Scales by Xdpi, the physical horizontal dpi, not the density bucket, so the result
            // can differ from Utils.ConvertDpToPx.
            return (int)Math.Round(dp * (Android.Content.Res.Resources.System.DisplayMetrics.Xdpi / 160f));
        }

        /// <summary>
        /// The holder must be an MvxRecyclerViewHolder or the cast throws. Swiping is allowed only
        /// when its DataContext is a T with CanBeSwiped true and the refresh layout, if one is
        /// given, is not refreshing. GetSwipeDirs returns the directions that were passed to the
        /// base constructor.
        /// </summary>
        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            var androidViewHolder = (MvxRecyclerViewHolder)viewHolder;
            var listItem = androidViewHolder.DataContext as T;
            var dragFlags = 0;
            var swipeFlags = ((listItem != null && listItem.CanBeSwiped) && (_swipeRefreshLayout == null || (_swipeRefreshLayout != null && !_swipeRefreshLayout.Refreshing))) ? GetSwipeDirs(recyclerView, viewHolder) : 0;

            return MakeMovementFlags(dragFlags, swipeFlags);
        }

        /// <summary>
        /// End is handled as the right-swipe side and Start as the left-swipe side. A holder
        /// without a T DataContext, or any other direction value, does nothing.
        /// </summary>
        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            var androidViewHolder = (MvxRecyclerViewHolder)viewHolder;
            var vm = androidViewHolder.DataContext as T;

            if (vm == null)
            {
                return;
            }

            if (direction == ItemTouchHelper.End)
            {
                // The callback's result decides the feedback: true shows a snackbar when enabled
                // for this side, false shows none.
                var result = _onSwipeRight(vm);
                if (result && _showRightSnackbar)
                {
                    // Anchored to the RecyclerView, the snackbar shows the item's NumberString for
                    // the long duration with white text.
                    var snackbar = Snackbar
                        .Make(_recyclerView, text: vm.NumberString, Snackbar.LengthLong)
                        .SetActionTextColor(Android.Graphics.Color.White);

                    if (_onSwipeRightSnackbarAction != null)
                        snackbar.SetAction(AppResources.Undo, v => _onSwipeRightSnackbarAction(vm));

                    snackbar.View.FindViewById<Android.Widget.TextView>(Resource.Id.snackbar_text).SetTextColor(Android.Graphics.Color.White);
                    // The dismiss callback runs for every way of closing except a click on the
                    // action, such as a timeout or a swipe away.
                    snackbar.AddCallback(new SnackbarCallback<T>(vm, _onSwipeRightSnackbarDismissCallback));
                    snackbar.Show();
                }
            }
            else if (direction == ItemTouchHelper.Start)
            {
                // Mirrors the End branch with the left-side callback, snackbar flag, action and
                // dismiss hook.
                var result = _onSwipeLeft(vm);
                if (result && _showLeftSnackbar)
                {
                    var snackbar = Snackbar
                        .Make(_recyclerView, text: vm.NumberString, Snackbar.LengthLong)
                        .SetActionTextColor(Android.Graphics.Color.White);

                    if (_onSwipeLeftSnackbarAction != null)
                        snackbar.SetAction(AppResources.Undo, v => _onSwipeLeftSnackbarAction(vm));

                    snackbar.View.FindViewById<Android.Widget.TextView>(Resource.Id.snackbar_text).SetTextColor(Android.Graphics.Color.White);
                    snackbar.AddCallback(new SnackbarCallback<T>(vm, _onSwipeLeftSnackbarDismissCallback));
                    snackbar.Show();
                }
            }
        }
    }

    /// <summary>
    /// Binds one list item to a dismiss callback, so the snackbar can report which item's action
    /// has become final.
    /// </summary>
    class SnackbarCallback<T> : Snackbar.Callback where T : class, IListItem
    {
        private T _listItem;
        private Action<T> _callback;
        public SnackbarCallback(T listItem, Action<T> callback)
        {
            _listItem = listItem;
            _callback = callback;
        }

        public override void OnDismissed(Snackbar transientBottomBar, int e)
        {
            base.OnDismissed(transientBottomBar, e);

            // The operation was dismissed by anything BUT clicking the action
            if (e != DismissEventAction)
            {
                // A null callback means dismissing does nothing.
                _callback?.Invoke(_listItem);
            }
        }
    }
}
