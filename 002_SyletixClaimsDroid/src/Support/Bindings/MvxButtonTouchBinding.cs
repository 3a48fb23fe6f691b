using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.Combiners;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.Target;
using System;
using static Android.Views.View;

namespace Syletix.Claims.Droid.Support.Bindings
{
    /// <summary>
    /// Runs the bound command once per gesture, when its Up event arrives; Down and Move events do
    /// not run it.
    /// </summary>
    public class MvxButtonTouchBinding : MvxAndroidTargetBinding
    {
        private readonly View _view;
        private IMvxCommand _command;

        public MvxButtonTouchBinding(View view)
            : base(view)
        {
            this._view = view;
            view.Touch += ViewOnTouch;
        }

        private void ViewOnTouch(object sender, TouchEventArgs eventArgs)
        {
            // The touch is left unhandled so the view's own click and press handling still runs.
            eventArgs.Handled = false;
            if (eventArgs.Event.Action == MotionEventActions.Up)
                _command?.Execute();
        }

        private void OnButtonTouch(object sender, TouchEventArgs args)
        {
            var flag = false;
            if (args.Event.Action == MotionEventActions.Down)
            {
                Console.WriteLine("PRESSED");
                flag = true;
            }

            if (args.Event.Action == MotionEventActions.Up || args.Event.Action == MotionEventActions.Cancel)
            {
                Console.WriteLine("RELEASED");
                flag = true;
            }

            args.Handled = flag;
        }


        /// <summary>
        /// The value is stored here instead of in SetValueImpl, so the base class's main-thread
        /// dispatch is bypassed. A value that is not an IMvxCommand throws on the cast.
        /// </summary>
        public override void SetValue(object value)
        {
            _command = (IMvxCommand)value;
        }

        protected override void Dispose(bool isDisposing)
        {
            // Unhooking on dispose stops the view from keeping this binding and its command alive.
            if (isDisposing)
                _view.Touch -= ViewOnTouch;
            base.Dispose(isDisposing);
        }

        protected override void SetValueImpl(object target, object value)
        {
        }

        public override Type TargetType => typeof(IMvxCommand);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;
    }

}
