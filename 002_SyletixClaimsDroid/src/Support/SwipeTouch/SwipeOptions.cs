/*
 * Holds the settings that SwipeHelperCallback copies for each side. Each side has a swipe
 * callback, a background colour id, an icon drawable id, an undo action, a dismiss callback and a
 * flag to show the snackbar. Direction derives the allowed swipe directions from which callbacks
 * are set.
 */
using AndroidX.RecyclerView.Widget;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using System;

namespace Syletix.Claims.Droid.Support.SwipeTouch
{
    public class SwipeOptions<T> where T : class, IListItem
    {
        public int Direction
        {
            get
            {
                var direction = ItemTouchHelper.Start;

                // Only a left callback gives Start, and only a right callback gives End. Both set,
                // or neither set, gives Start and End.
                if ((OnSwipeLeft != null && OnSwipeRight == null))
                {
                    direction = ItemTouchHelper.Start;
                }
                else if ((OnSwipeLeft == null && OnSwipeRight != null))
                {
                    direction = ItemTouchHelper.End;
                }
                else
                {
                    direction = ItemTouchHelper.Start | ItemTouchHelper.End;
                }

                return direction;
            }
        }

        /// <summary>
        /// Read with .Value whenever the matching callback is set, so every callback that is set
        /// needs both its colour and its icon id.
        /// </summary>
        public int? OnSwipeLeftBackgroundResourceId { get; set; }
        public int? OnSwipeRightBackgroundResourceId { get; set; }
        public int? OnSwipeLeftDrawableIconId { get; set; }
        public int? OnSwipeRightDrawableIconId { get; set; }
        public Func<T, bool> OnSwipeLeft { get; set; }
        public Func<T, bool> OnSwipeRight { get; set; }
        public Action<T> OnSwipeLeftSnackbarAction { get; set; }
        public Action<T> OnSwipeRightSnackbarAction { get; set; }
        public Action<T> OnSwipeLeftSnackbarDismissCallback { get; set; }
        public Action<T> OnSwipeRightSnackbarDismissCallback { get; set; }
        /// <summary>
        /// Snackbars are shown on both sides unless turned off.
        /// </summary>
        public bool ShowLeftSnackbar { get; set; } = true;
        public bool ShowRightSnackbar { get; set; } = true;
    }
}
