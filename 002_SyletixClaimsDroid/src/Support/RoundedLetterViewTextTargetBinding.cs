/*
 * An MvvmCross target binding that pushes a bound string into RoundedLetterView.Text, by default
 * one way, from view model to view.
 */
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using System.Reflection;

namespace Syletix.Claims.Droid.Support
{
    public class RoundedLetterViewTextTargetBinding : MvxPropertyInfoTargetBinding<RoundedLetterView>
    {
        public RoundedLetterViewTextTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target, targetPropertyInfo)
        {
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            var view = target as RoundedLetterView;
            if (view == null)
            {
                return;
            }
            // A non-string value throws InvalidCastException. Null clears the text, and the view
            // then draws nothing.
            view.Text = (string)value;
        }
    }
}
