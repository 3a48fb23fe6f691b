/*
 * An ICommand carrying a read-only text label for display.
 */
using System.Windows.Input;

namespace Syletix.Claims.Core.FwkMobile.Support
{
    public interface IUICommand : ICommand
    {
        string Label { get; }
    }
}
