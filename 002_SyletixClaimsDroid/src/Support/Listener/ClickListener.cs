/*
 * Adapts a .NET Action to Android's click-listener interface, so any plain delegate can handle a
 * View's clicks.
 */
using Android.Views;
using System;

namespace Syletix.Claims.Droid.Support.Listener
{
    public class ClickListener : Java.Lang.Object, View.IOnClickListener
    {
        private Action _action;

        public ClickListener(Action action)
        {
            _action = action;
        }

        public void OnClick(View v)
        {
            _action();
        }
    }
}
