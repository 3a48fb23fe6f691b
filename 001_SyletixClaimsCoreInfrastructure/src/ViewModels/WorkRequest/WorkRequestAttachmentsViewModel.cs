/*
 * Attachment screen for work requests. All of its behavior comes from AttachmentsViewModel, and
 * the constructor only hands the navigation and attachment services to it.
 */
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Plugin.Media;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Plugin.AudioRecorder;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    public class WorkRequestAttachmentsViewModel : AttachmentsViewModel
    {

        #region Constructor

        public WorkRequestAttachmentsViewModel(IMvxNavigationService navigationService, IAttachmentService attachmentService) : base(navigationService, attachmentService)
        {
        }

        #endregion
    }
}
