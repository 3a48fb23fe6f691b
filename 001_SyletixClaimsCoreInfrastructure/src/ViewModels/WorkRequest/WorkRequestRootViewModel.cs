/*
 * Opens a work request as a set of tabs. Prepare stores the request and sets the title. The
 * command then loads the current user and five field configurations and sets the edit flags on the
 * request. It then opens the main view model and each tab view model that those configurations
 * allow, all sharing the same WorkRequestDto instance. Finally it reports the six tab visibility
 * flags to the view, so Prepare must run before the command. Any RootTabMessage received through
 * the messenger closes this view model.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Microsoft.Extensions.Logging;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Messaging;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    public class WorkRequestRootViewModel : MvxNavigationViewModel<WorkRequestDto>
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IMvxMessenger _messenger;
        private readonly IUserService _userService;
        private readonly IFieldConfigurationService _fieldConfigurationService;
        private readonly ICategoryService _categoryService;
        /// <summary>
        /// Keeping the token in a field keeps the RootTabMessage subscription alive for the view
        /// model's lifetime, since MvvmCross ends a subscription once its token is disposed or
        /// collected.
        /// </summary>
        private readonly MvxSubscriptionToken _messageToken;
        public string Title { get; set; }
        private UserDto User { get; set; }
        public WorkRequestDto WorkRequest { get; set; }

        public WorkRequestRootViewModel(ILoggerFactory loggerFactory, IMvxNavigationService navigationService, 
            IMvxMessenger messenger, IUserService userService, IFieldConfigurationService fieldConfigurationService,
            ICategoryService categoryService) : base(loggerFactory, navigationService)
        {
            _navigationService = navigationService;
            _messenger = messenger;
            _userService = userService;
            _fieldConfigurationService = fieldConfigurationService;
            _categoryService = categoryService;

            // Any RootTabMessage closes this view model, because OnRequestClose never reads the
            // message's contents.
            _messageToken = _messenger.Subscribe<RootTabMessage>(OnRequestClose);
        }
   
        public override void Prepare(WorkRequestDto workRequest)
        {
            this.WorkRequest = workRequest;
            // A saved request with Id 12 and Number 345 gets the acronym resource followed by "
            // #345". A null request or an Id of 0 gets the generic work request text.
            Title = workRequest != null && workRequest.Id > 0 ? $"{AppResources.WRAcronym} #{workRequest.Number}" : AppResources.WorkRequest;
        }

        private void OnRequestClose(RootTabMessage message)
        {
            _navigationService.Close(this);
        }

        /// <summary>
        /// The getter builds a new command on each read. The callback's six flags are, in order,
        /// vouchers, alarm, state, attachments, details and comments-solution.
        /// </summary>
        public IMvxAsyncCommand<Action<bool, bool, bool, bool, bool, bool>> ShowInitialViewModelsCommand => new MvxAsyncCommand<Action<bool, bool, bool, bool, bool, bool>>
            (async viewCallback =>
            {
                // Because of ConfigureAwait(false), the rest of the command, including the
                // navigation calls, may continue off the calling context.
                User = await _userService.Get().ConfigureAwait(false);

                // A categorized request uses that category's field configuration, and one with a
                // null category falls back to the work-request menu default. The next four lookups
                // follow the same rule.
                var attachmentFieldConfiguration = this.WorkRequest.Category != null ? await _fieldConfigurationService.GetFieldByCategoryId(this.WorkRequest.Category.Id, Option.WRAttachments) :
                    await _fieldConfigurationService.GetFieldByOptionMenu(OptionMenu.WorkRequest, Option.WRAttachments);

                var stateFieldConfiguration = this.WorkRequest.Category != null ? await _fieldConfigurationService.GetFieldByCategoryId(this.WorkRequest.Category.Id, Option.WRState) :
                    await _fieldConfigurationService.GetFieldByOptionMenu(OptionMenu.WorkRequest, Option.WRState);

                var voucherFieldConfiguration = this.WorkRequest.Category != null ? await _fieldConfigurationService.GetFieldByCategoryId(this.WorkRequest.Category.Id, Option.WRVouchers) :
                    await _fieldConfigurationService.GetFieldByOptionMenu(OptionMenu.WorkRequest, Option.WRVouchers);

                var detailsFieldConfiguration = this.WorkRequest.Category != null ? await _fieldConfigurationService.GetFieldByCategoryId(this.WorkRequest.Category.Id, Option.WRDetails) :
                    await _fieldConfigurationService.GetFieldByOptionMenu(OptionMenu.WorkRequest, Option.WRDetails);

                var commentsSolutionFieldConfiguration = this.WorkRequest.Category != null ? await _fieldConfigurationService.GetFieldByCategoryId(this.WorkRequest.Category.Id, Option.WRCommentsSolution) :
                    await _fieldConfigurationService.GetFieldByOptionMenu(OptionMenu.WorkRequest, Option.WRCommentsSolution);

                // Editing needs no linked work order and the user's edit right on work
                // requests. Details editing also needs the details field to allow editing.
                this.WorkRequest.CanEdit = !this.WorkRequest.WorkOrderId.HasValue && User.CanEdit(OptionMenu.WorkRequest);
                // For example, a request with WorkOrderId 7 gets CanEdit false, and therefore
                // CanEditDetails false, whatever the details field allows.
                this.WorkRequest.CanEditDetails = this.WorkRequest.CanEdit && detailsFieldConfiguration.CanEdit;

                // The main view always opens first, then each allowed tab in a fixed order, with
                // each navigation awaited before the next begins.
                await _navigationService.Navigate<WorkRequestViewModel, WorkRequestDto>(this.WorkRequest);

                if (detailsFieldConfiguration.CanView)
                    await _navigationService.Navigate<WorkRequestDetailsViewModel, WorkRequestDto>(this.WorkRequest);

                if (stateFieldConfiguration.CanView)
                    await _navigationService.Navigate<WorkRequestStateListViewModel, WorkRequestDto>(this.WorkRequest);

                if (attachmentFieldConfiguration.CanView)
                    await _navigationService.Navigate<WorkRequestAttachmentsViewModel, Services.Models.Attachment.IAttachableEntityDto>(this.WorkRequest);

                // New requests skip the comments-solution and voucher tabs even when their fields
                // are viewable.
                if (!this.WorkRequest.IsNew && commentsSolutionFieldConfiguration.CanView)
                    await _navigationService.Navigate<WorkRequestCommentsSolutionViewModel, WorkRequestDto>(this.WorkRequest);

                if (!this.WorkRequest.IsNew && voucherFieldConfiguration.CanView)
                    await _navigationService.Navigate<WorkRequestVoucherListViewModel, WorkRequestDto>(this.WorkRequest);

                // The alarm tab depends only on the category's ShowAlarm flag, not on a field
                // configuration, so a request with no category never shows it.
                if (this.WorkRequest.Category != null && this.WorkRequest.Category.ShowAlarm)
                    await _navigationService.Navigate<WorkRequestAlarmListViewModel, WorkRequestDto>(this.WorkRequest);

                // Each flag repeats the condition used for its navigation above, so the view shows
                // exactly the tabs whose view models were opened. A null callback is skipped.
                viewCallback?.Invoke(!this.WorkRequest.IsNew && voucherFieldConfiguration.CanView, 
                                     this.WorkRequest.Category != null ? this.WorkRequest.Category.ShowAlarm : false,
                                     stateFieldConfiguration.CanView, 
                                     attachmentFieldConfiguration.CanView, 
                                     detailsFieldConfiguration.CanView, 
                                     !this.WorkRequest.IsNew && commentsSolutionFieldConfiguration.CanView);
            });
    }
}
