/*
 * MvvmCross typed command that also carries a label; canExecute is optional and the label defaults
 * to empty.
 */
using MvvmCross.Commands;

namespace Syletix.Claims.Core.FwkMobile.Support
{
    public class MvxUICommand<T> : MvxCommand<T>, IUICommand
    {
        public MvxUICommand(System.Action<T> execute, System.Func<T,bool> canExecute = null, string label="") :base(execute, canExecute)
        {
            Label = label;
        }

        public string Label { get; }
}
}
