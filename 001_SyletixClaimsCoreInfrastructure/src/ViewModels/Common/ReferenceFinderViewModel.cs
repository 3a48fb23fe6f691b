/*
 * View model for a legend screen that lists status symbols with their localized descriptions and
 * colors. Prepare fills Items with five fixed entries and raises a change notification so bound
 * views refresh. The Close command asks the navigation service to dismiss this view model.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.Common
{
    public class ReferenceFinderViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _navigationService;

        public IList<ReferenceDto> Items { get; set; } = new List<ReferenceDto>();

        public ReferenceFinderViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public override void Prepare()
        {
            // Items is replaced rather than appended to, so repeated Prepare calls still leave
            // five entries; a plain List raises no change events, hence the explicit notification
            // below.
            Items = new List<ReferenceDto>()
            {
                new ReferenceDto
                {
                    // Color.FromArgb with three arguments sets alpha to 255, so every legend color
                    // is opaque.
                    Description = AppResources.Synchronized,
                    Symbol = "S",
                    Color = Color.FromArgb(103, 191, 116)
                },
                new ReferenceDto
                {
                    Description = AppResources.NotSynchronized,
                    Symbol = "N",
                    Color = Color.FromArgb(241, 99, 100)
                },
                new ReferenceDto
                {
                    Description = AppResources.PendingAccordance,
                    Symbol = "P",
                    Color = Color.FromArgb(255, 167, 81)
                },
                new ReferenceDto
                {
                    Description = AppResources.WOAssigned,
                    Symbol = "O",
                    Color = Color.FromArgb(32, 147, 205),
                },
                new ReferenceDto
                {
                    Description = AppResources.Finalized,
                    Symbol = "F",
                    Color = Color.FromArgb(33, 116, 156),
                },
            };
            RaisePropertyChanged(() => Items);
        }

        /// <summary>
        /// The expression body builds a new command on each read, so separate reads return
        /// different instances.
        /// </summary>
        public IMvxAsyncCommand Close => new MvxAsyncCommand(CloseAction);

        private async Task CloseAction()
        {
            await _navigationService.Close(this);
        }
    }
}
