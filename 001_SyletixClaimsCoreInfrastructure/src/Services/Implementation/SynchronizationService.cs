/*
 * Runs a full data refresh across the app's feature services and reports each service's
 * synchronization status for display. Synchronize reads the stored password, starts every service
 * sync at once and waits for all of them. As each sync finishes, it publishes a SyncMessage on the
 * MvvmCross messenger, so listeners can react service by service. The category sync is chained
 * ahead of the work request accordance configuration sync, while the others run independently.
 * GetList collects each listed service's last sync date and last error into one list sorted by its
 * display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Messaging;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using MvvmCross.Plugin.Messenger;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class SynchronizationService : BaseService, ISynchronizationService
    {
        private readonly IAssetService _assetService;
        private readonly IUserService _userService;
        private readonly IParameterService _parameterService;
        private readonly IWorkRequestService _workRequestService;
        private readonly IStaffService _staffService;
        private readonly ILayoutService _layoutService;
        private readonly ILabelService _labelService;
        private readonly IFieldConfigurationService _fieldConfigurationService;
        private readonly ICategoryService _categoryService;
        private readonly IWorkRequestAccordanceConfigurationService _workRequestAccordanceConfigurationService;
        private readonly IMvxMessenger _messenger;

        public SynchronizationService(
            IAssetService assetService, 
            IUserService userService,
            IParameterService parameterService, 
            IWorkRequestService workRequestService, 
            IStaffService staffService, 
            ILayoutService layoutService, 
            ILabelService labelService,  
            IFieldConfigurationService fieldConfigurationService,
            ICategoryService categoryService,
            IWorkRequestAccordanceConfigurationService workRequestAccordanceConfigurationService,
            IMvxMessenger messenger)
        {
            _assetService = assetService;
            _userService = userService;
            _parameterService = parameterService;
            _workRequestService = workRequestService;
            _staffService = staffService;
            _layoutService = layoutService;
            _labelService = labelService;    
            _fieldConfigurationService = fieldConfigurationService;
            _categoryService = categoryService;
            _workRequestAccordanceConfigurationService = workRequestAccordanceConfigurationService;
            _messenger = messenger;
        }
        
        /// <summary>
        /// Returns true in every case. Failures inside the gathered tasks are either absorbed by
        /// their continuations or caught below and written to the console, so the result says
        /// nothing about whether any service failed.
        /// </summary>
        public override async Task<bool> Synchronize(bool forceSync = false, CurrentlySyncing currentlySyncing = null)
        {
            // One message instance is shared by most continuations. It carries the forceSync flag
            // and no service type, unlike the user continuation, which builds its own message.
            var message = new SyncMessage(this, true, forceSync);
            try
            {
                    // The password is read before any sync starts so the user sync can
                    // authenticate with the stored credentials. An exception here skips every sync
                    // and goes straight to the catch.
                    var password = await GetStoredPassword();
                    // WhenAll finishes when every task in the array finishes. Each ContinueWith
                    // runs whether its antecedent succeeded, faulted or was cancelled, so the
                    // message is still published and the antecedent's exception does not reach
                    // WhenAll. The field configuration sync has no continuation, so it is the one
                    // sync whose failure passes through to the combined task, and it publishes no
                    // message.
                    await Task.WhenAll(new Task[]
                    {
                        _layoutService.Synchronize(forceSync)
                            .ContinueWith((result) =>
                            {
                                _messenger.Publish(message);
                            }),
                        _assetService.Synchronize(forceSync)
                            .ContinueWith((result) =>
                            {
                                _messenger.Publish(message);
                            }),
                        _userService.Sync(Xamarin.Essentials.Preferences.Get("username", ""),
                                password, forceSync)
                            .ContinueWith((result) =>
                            {
                                // This message carries IUserService as its type, unlike the shared
                                // untyped message used by the other services.
                                _messenger.Publish(new SyncMessage(this, true, forceSync, typeof(IUserService)));
                            }),
                        _parameterService.Synchronize(forceSync)
                            .ContinueWith((result) =>
                            {
                                _messenger.Publish(message);
                            }),
                        _staffService.Synchronize(forceSync)
                            .ContinueWith((result) =>
                            {
                                _messenger.Publish(message);
                            }),
                        _fieldConfigurationService.Synchronize(forceSync),
                        _categoryService.Synchronize(forceSync)
                            .ContinueWith(result =>
                            {
                                // The inner Synchronize task is unwrapped, so the next
                                // continuation and WhenAll wait for it to finish.
                                return _workRequestAccordanceConfigurationService.Synchronize(forceSync);
                            }).Unwrap().ContinueWith((result) =>
                            {
                                // This runs only after both the category sync and the accordance
                                // configuration sync that follows it have finished, whatever their
                                // outcome.
                                _messenger.Publish(message);
                            }),
                        _workRequestService.Synchronize(forceSync).ContinueWith((result) =>
                        {
                            _messenger.Publish(message);
                        })
                    });
                
            }
            catch (Exception e)
            {
                // Reached when the password read fails or when a task faults the WhenAll. Only the
                // exception's message is written, and execution continues to the return.
                Console.WriteLine(e.Message);
            }
            
            return true;
        }

        /// <summary>
        /// Reads the password from SecureStorage. If it is absent but a Preferences entry named
        /// password exists, that value is copied into SecureStorage and the Preferences entry is
        /// deleted, so the move happens once. Returns an empty string when neither store has a
        /// value. TokenService and UserService hold identical copies of this method.
        /// </summary>
        private static async Task<string> GetStoredPassword()
        {
            var password = await Xamarin.Essentials.SecureStorage.GetAsync("password");
            if (password == null && Xamarin.Essentials.Preferences.ContainsKey("password"))
            {
                password = Xamarin.Essentials.Preferences.Get("password", "");
                await Xamarin.Essentials.SecureStorage.SetAsync("password", password);
                Xamarin.Essentials.Preferences.Remove("password");
            }
            return password ?? "";
        }
        
        /// <summary>
        /// Builds one status entry per listed service, seven in all. Only the label lookup is
        /// awaited; the dates and errors are read synchronously from each service.
        /// </summary>
        public async Task<IList<SynchronizationListItem>> GetList()
        {
            var result = new List<SynchronizationListItem>();

            // The layout and asset descriptions come from configurable labels. If Get returns
            // null, both of those descriptions are null.
            var labels = await _labelService.Get().ConfigureAwait(false);
            // The Id strings are fixed keys for each entry and do not depend on the translated
            // Description.
            result.Add(new SynchronizationListItem
            {
                LastSynchronizationDate = _layoutService.GetLastSynchronizationDate(),
                Description = labels?.Layout,
                Errors = _layoutService.GetLastError(),
                Id = "LAYOUT"
            });
            result.Add(new SynchronizationListItem
            {
                LastSynchronizationDate = _parameterService.GetLastSynchronizationDate(),
                Errors = _parameterService.GetLastError(),
                Description = AppResources.Parameters,
                Id = "PARAM"
            });
            result.Add(new SynchronizationListItem
            {
                LastSynchronizationDate = _assetService.GetLastSynchronizationDate(),
                Description = labels?.Assets,
                Errors = _assetService.GetLastError(),
                Id = "ASSETS"
            });

            result.Add(new SynchronizationListItem
            {
                LastSynchronizationDate = _staffService.GetLastSynchronizationDate(),
                Errors = _staffService.GetLastError(),
                Description = AppResources.Staffs,
                Id = "STAFF"
            });
            result.Add(new SynchronizationListItem
            {
                LastSynchronizationDate = _workRequestService.GetLastSynchronizationDate(),
                Errors = _workRequestService.GetLastError(),
                Description = AppResources.WorkRequests,
                Id = "WR"
            });
            result.Add(new SynchronizationListItem
            {
                LastSynchronizationDate = _categoryService.GetLastSynchronizationDate(),
                Errors = _categoryService.GetLastError(),
                Description = AppResources.Categories,
                Id = "CATEGORIES"
            });
            
            result.Add(new SynchronizationListItem
            {
                LastSynchronizationDate = _userService.GetLastSynchronizationDate(),
                Errors = _userService.GetLastError(),
                Description = AppResources.Account,
                Id = "USER"
            });
            // OrderBy uses the default string comparer, which is culture-sensitive and places null
            // descriptions first. The final order therefore follows the display text in the
            // current language, not the order in which entries were added.
            return result.OrderBy(o => o.Description).ToList();
        }
    }
    
}
