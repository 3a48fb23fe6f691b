using MvvmCross.Localization;
using MvvmCross.ViewModels;

namespace Syletix.Claims.Core.FwkMobile.ViewModel
{
    /// <summary>
    /// Base of the screens' view models: gives the views the localized texts by key.
    /// </summary>
    public abstract class BaseViewModel : MvxViewModel, IBaseViewModel
    {
        public IMvxLanguageBinder TextSource => new MvxLanguageBinder(string.Empty, GetType().Name);
    }

    /// <summary>
    /// A view model that is opened with a parameter.
    /// </summary>
    public abstract class BaseViewModel<TParameter> : MvxViewModel<TParameter>, IBaseViewModel
    {
        public IMvxLanguageBinder TextSource => new MvxLanguageBinder(string.Empty, GetType().Name);
    }

    /// <summary>
    /// A view model that is opened with a parameter and closes with a result.
    /// </summary>
    public abstract class BaseViewModel<TParameter, TResult> : MvxViewModel<TParameter, TResult>, IBaseViewModel
    {
        public IMvxLanguageBinder TextSource => new MvxLanguageBinder(string.Empty, GetType().Name);
    }
}
