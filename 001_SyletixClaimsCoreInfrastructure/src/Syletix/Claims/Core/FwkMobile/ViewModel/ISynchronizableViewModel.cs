/*
 * View model with a busy flag and a command forcing synchronization.
 */
using MvvmCross.Commands;

namespace Syletix.Claims.Core.FwkMobile.ViewModel
{
    public interface ISynchronizableViewModel
    {
        bool IsBusy { get; set; }
        IMvxAsyncCommand ForceSynchronizationCommand { get; }
    }
}
