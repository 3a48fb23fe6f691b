/*
 * View model contract exposing an MvvmCross language binder for localized text.
 */
using MvvmCross.Localization;

namespace Syletix.Claims.Core.FwkMobile.ViewModel
{
    public interface IBaseViewModel
    {
        IMvxLanguageBinder TextSource { get; }
    }
}
