/*
 * Drives the screen for creating or editing one work request. Prepare stores the incoming
 * WorkRequestDto and picks the title. Initialize then loads the labels, the logged-in user and the
 * field configuration. It copies the request into bindable properties, or fills defaults for a new
 * request, builds the custom fields and works out which fields are shown and editable. The picker
 * and finder commands write the user's choices back into those properties, and the action sheet
 * opens sub-screens that are handed the same _workRequest. SaveCommand checks the rules in a fixed
 * order and stops at the first failure with a toast; otherwise it copies the properties onto
 * _workRequest, saves it and leaves the screen.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Messaging;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Attachment;
using Syletix.Claims.Core.Infrastructure.Services.Models.CustomField;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    /// <summary>
    /// Bound to a WorkRequestDto. Prepare must run before Initialize, and every command depends on
    /// the state that Initialize sets up.
    /// </summary>
    public class WorkRequestViewModel : BaseViewModel<WorkRequestDto>
    {
        #region Private fields
        private readonly IMvxNavigationService _navigationService;
        private readonly IMvxMessenger _messenger;

        private readonly IUserService _userService;
        private readonly IParameterService _parameterService;
        private readonly IWorkRequestService _workRequestService;
        private readonly IFieldConfigurationService _fieldConfigurationService;
        private readonly ICategoryService _categoryService;
        private readonly IAssetService _assetService;
        private readonly IStaffService _staffService;
        private readonly ILabelService _labelService;
        /// <summary>
        /// Set by Prepare. Initialize and SaveCommand write into this object directly, and the same
        /// reference is passed to each sub-screen navigation.
        /// </summary>
        private WorkRequestDto _workRequest;

        /// <summary>
        /// Cached by Initialize from FieldConfiguration with FirstOrDefault, so each one is null
        /// when the configuration has no entry for its field. AddResourcesCommand and the edit
        /// checks read their CanView and CanEdit flags.
        /// </summary>
        private FieldConfigurationDto _attachmentFieldConfiguration;
        private FieldConfigurationDto _stateFieldConfiguration;
        private FieldConfigurationDto _voucherFieldConfiguration;
        private FieldConfigurationDto _detailsFieldConfiguration;
        private FieldConfigurationDto _commentsSolutionFieldConfiguration;
        #endregion

        #region Properties
        /// <summary>
        /// Set in Prepare and not changed afterwards.
        /// </summary>
        public string Title { get; private set; }

        public LabelConfigurationDto Labels { get; set; } = new LabelConfigurationDto();

        /// <summary>
        /// Starts as the construction time and is overwritten for existing requests.
        /// OnDatePickerCommand parses it back with the same "dd/MM/yyyy HH:mm:ss" pattern, so the
        /// two formats must stay identical.
        /// </summary>
        public string GenerationDate { get; set; } = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>
        /// Time and Date hold the two halves of the required date as text. SaveCommand joins them
        /// and parses the result with "dd/MM/yyyy HH:mm", so both must keep these exact patterns.
        /// </summary>
        public string Time { get; set; } = DateTime.Now.ToString("HH:mm", CultureInfo.InvariantCulture);

        public string Date { get; set; } = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        public bool CanEdit { get; set; }

        public bool CanEditPetitioner { get; set; }

        public bool Initialized { get; set; }

        private UserDto User { get; set; }

        /// <summary>
        /// True only when the user's system options contain LoadOdometerValueWorkRequest with
        /// Enabled set. It is combined with the asset's RecordReadings flag to decide whether the
        /// odometer field is shown.
        /// </summary>
        private bool _loadOdometerValue { get; set; }

        public string Petitioner { get; set; }

        public string Attendant { get; set; }

        public int Hours { get; set; }

        public int Minutes { get; set; }

        /// <summary>
        /// Kept as text for binding. SaveCommand converts it with int.TryParse, so an empty or
        /// non-numeric entry is saved as a null reading.
        /// </summary>
        public string OdometerValue { get; set; }

        public bool ShowNumber { get; set; }

        public bool ShowPetitioner { get; set; }

        public bool ShowAttendant { get; set; }

        public bool ShowUrgencyLevel { get; set; }

        public bool CanEditUrgencyLevel { get; set; }

        public bool ShowAssetStop { get; set; }

        public bool CanEditAssetStop { get; set; }

        public bool ShowProject { get; set; }

        /// <summary>
        /// Exactly one of the two separators is visible: the first when there are custom fields and
        /// the second when there are none.
        /// </summary>
        public bool ShowProjectSeparator1 { get; set; }

        public bool ShowProjectSeparator2 { get; set; }

        public bool CanEditProject { get; set; }

        public bool ShowGenerationDate { get; set; }

        public bool ShowRequiredDate { get; set; }

        public bool CanEditRequiredDate { get; set; }

        public bool ShowOdometerValue { get; set; }

        public bool CanEditOdometerValue { get; set; }

        public AssetDto SelectedAsset { get; set; }

        /// <summary>
        /// Filled by Initialize with two items, Yes at index 0 with Value "TRUE" and No at index 1
        /// with Value "FALSE". AssetStop is always one of these two.
        /// </summary>
        public List<RadioButtonItem> AssetStopOptions { get; set; } = new List<RadioButtonItem>();

        public EntityDto SelectedUrgency { get; set; }

        public EntityDto SelectedProject { get; set; }

        public StaffDto SelectedStaffPetitioner { get; set; }

        /// <summary>
        /// SaveCommand turns this back into a bool by comparing Value with "TRUE".
        /// </summary>
        public RadioButtonItem AssetStop { get; set; }

        public string AssetStopLabel { get; set; }

        /// <summary>
        /// The per-field rules for the current category or menu. Most Show, CanEdit and required
        /// checks look up an entry by Option and test CanView, CanEdit or Required on it.
        /// </summary>
        public IList<FieldConfigurationDto> FieldConfiguration { get; set; }

        public ObservableCollection<CustomFieldDto> CustomFields { get; set; }
        #endregion

        #region Constructor
        public WorkRequestViewModel(IMvxNavigationService navigationService,
            IMvxMessenger messenger,
            IParameterService parameterService,
            IAssetService assetService,
            IWorkRequestService workRequestService,
            IFieldConfigurationService fieldConfigurationService,
            ICategoryService categoryService,
            IUserService userService,
            IStaffService staffService,
            ILabelService labelService)
        {
            _navigationService = navigationService;
            _messenger = messenger;

            _userService = userService;
            _parameterService = parameterService;
            _assetService = assetService;
            _workRequestService = workRequestService;
            _fieldConfigurationService = fieldConfigurationService;
            _categoryService = categoryService;
            _staffService = staffService;
            _labelService = labelService;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Any request with Id &gt; 0 gets the acronym and its number as the title. For example,
        /// Number 120 gives "{WRAcronym} #120". A null request, or one with Id 0, gets the generic
        /// work request title.
        /// </summary>
        public override void Prepare(WorkRequestDto workRequest)
        {
            _workRequest = workRequest;

            Title = workRequest != null && workRequest.Id > 0 ? $"{AppResources.WRAcronym} #{workRequest.Number}" : AppResources.WorkRequest;
        }

        /// <summary>
        /// Loads the labels, the user and the field configuration first. The configuration comes
        /// from the request's category when there is one, otherwise from the work request menu
        /// option. The five cached configurations and the odometer option are read from these
        /// results before any field is filled.
        /// </summary>
        public override async Task Initialize()
        {
            // Get the label configuration.
            Labels = await _labelService.Get().ConfigureAwait(false);
                        
            // Get the login user.
            User = await _userService.Get().ConfigureAwait(false);

            // Get the field configuration.
            FieldConfiguration = _workRequest.Category != null 
                ? await _fieldConfigurationService.GetByCategoryId(_workRequest.Category.Id) 
                : await _fieldConfigurationService.GetByOptionMenu(OptionMenu.WorkRequest);

            // Check configuration parameters.
            _loadOdometerValue = User.SystemOptions.FirstOrDefault(x => x.Id == SystemParameter.LoadOdometerValueWorkRequest && x.Enabled) != null;

            // Get the attachment field configuration.
            _attachmentFieldConfiguration = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRAttachments);

            // Get the status field configuration.
            _stateFieldConfiguration = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRState);

            // Get the Vouchers field configuration.
            _voucherFieldConfiguration = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRVouchers);            

            // Get the details field configuration.
            _detailsFieldConfiguration = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRDetails);

            // Get the comments solution field configuration.
            _commentsSolutionFieldConfiguration = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRCommentsSolution);

            // Existing requests copy their stored values into the bound properties, while new
            // requests are stamped with defaults. The branch is chosen by IsNew, whereas the title
            // is chosen by Id.
            if (_workRequest != null && !_workRequest.IsNew)
            {
                SelectedStaffPetitioner = _workRequest.Staff;
                Attendant = _workRequest.Attendant?.Description;
                // Reformats the stored generation date so that OnDatePickerCommand can parse it
                // back as the minimum selectable date.
                GenerationDate = _workRequest.GenerateDate.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                SelectedAsset = _workRequest.Asset;
                // A missing reading leaves OdometerValue null, which SaveCommand turns back into a
                // null reading.
                OdometerValue = _workRequest.Reading?.ToString();
                SelectedProject = _workRequest.Project;
                SelectedUrgency = _workRequest.UrgencyLevel;
                // The single RequiredDate is split into separate date and time strings. When there
                // is no required date both become empty, so SaveCommand writes null back unless
                // the user picks a date.
                Date = _workRequest.RequiredDate.HasValue ? _workRequest.RequiredDate.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : "";
                Time = _workRequest.RequiredDate.HasValue ? _workRequest.RequiredDate.Value.ToString("HH:mm", CultureInfo.InvariantCulture) : "";
                // Only a first value: further down it is ANDed with the field's view permission.
                // It reads Asset.RecordReadings, so an existing request is expected to carry an
                // asset.
                ShowOdometerValue = _workRequest.Asset.RecordReadings && _loadOdometerValue;
            }
            else
            {
                // A new request names the logged-in user's staff record as the petitioner.
                SelectedStaffPetitioner = User.Staff;

                // Stamps the identity, the owner and both timestamps on the DTO itself before
                // anything is displayed.
                _workRequest.Id = 0;
                _workRequest.CreatedDate = DateTime.Now;
                _workRequest.GenerateDate = DateTime.Now;
                _workRequest.UserId = User.Id;
                _workRequest.Staff = User.Staff;

                // When the category lists urgency levels, the one marked IsDefault is preselected,
                // or null if none is marked. Otherwise the parameter service's default for "NU" is
                // used.
                if (_workRequest.Category != null && _workRequest.Category.UrgencyLevels?.Count > 0)
                {
                    SelectedUrgency = _workRequest.Category.UrgencyLevels.FirstOrDefault(u => u.IsDefault);
                }
                else
                {
                    SelectedUrgency = await _parameterService.GetDefault("NU");
                }
            }

            // Create custom fields.
            _workRequest.CustomFields = FieldConfiguration.Where(f => f.CustomField.HasValue && f.CanView).Select(f =>
            {
                // Only configuration entries with a CustomField id and CanView are kept, and the
                // result replaces the DTO's list. Existing requests reuse the stored field with
                // that id, and First requires that one exists. New requests get an empty field
                // carrying the configured id and type. Whatever Configure returns is what gets
                // stored.
                var customField = !_workRequest.IsNew
                    ? _workRequest.CustomFields.First(c => c.Field == f.CustomField.Value)
                    : new CustomFieldDto { Field = f.CustomField.Value, FieldType = f.Type };                

                return customField.Configure();
            }).ToList();

            // The custom-field methods below use indices into this collection, so the same index
            // must address the same field in the view.
            CustomFields = new ObservableCollection<CustomFieldDto>(_workRequest.CustomFields);

            // Check permissions to modify the work request.
            CanEdit = _workRequest.WorkOrderId == null && (User.CanEdit(OptionMenu.WorkRequest) || User.Group.IsAdministrator);

            // Check permissions to modify the details.
            _workRequest.CanEditDetails = CanEdit && _detailsFieldConfiguration.CanEdit;
            
            // Configure the fields.
            ShowNumber = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRNumber && f.CanView) != null;
            // A Show flag only needs a configuration entry for that field with CanView, so a field
            // with no entry at all is hidden.
            ShowPetitioner = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRPetitioner && f.CanView) != null;
            // The petitioner's edit right comes from the field configuration alone. Unlike the
            // other edit flags below, it does not also require CanEdit, which is false when a work
            // order is linked or the user lacks edit rights and is not an administrator.
            CanEditPetitioner = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRPetitioner && f.CanEdit) != null;
            ShowAttendant = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRAttendant && f.CanView) != null;
            ShowUrgencyLevel = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRUrgencyLevel && f.CanView) != null;
            CanEditUrgencyLevel = CanEdit && FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRUrgencyLevel && f.CanEdit) != null;
            ShowAssetStop = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRAssetStop && f.CanView) != null;
            CanEditAssetStop = CanEdit && FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRAssetStop && f.CanEdit) != null;
            ShowProject = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRProject && f.CanView) != null;
            CanEditProject = CanEdit && FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRProject && f.CanEdit) != null;
            ShowGenerationDate = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRGenerationDate && f.CanView) != null;
            ShowRequiredDate = FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRRequiredDate && f.CanView) != null;
            CanEditRequiredDate = CanEdit && FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRRequiredDate && f.CanEdit) != null;
            // Keeps the asset and option test made earlier and adds the view permission. For a new
            // request this is still false here, so the field stays hidden until
            // FindEquipmentCommand picks an asset that records readings.
            ShowOdometerValue = ShowOdometerValue && FieldConfiguration.FirstOrDefault(f => f.Field == Option.WROdometerValue && f.CanView) != null;
            CanEditOdometerValue = CanEdit && FieldConfiguration.FirstOrDefault(f => f.Field == Option.WROdometerValue && f.CanEdit) != null;
            // Exactly one of the two separators is true, depending on whether any custom fields
            // were built.
            ShowProjectSeparator1 = CustomFields.Count != 0;
            ShowProjectSeparator2 = CustomFields.Count == 0;
            
            // Both radio items are enabled only when the asset-stop field is editable. Which item
            // is selected follows the stored AssetStop bool.
            AssetStopOptions.Add(new RadioButtonItem { Caption = AppResources.Yes, Value = "TRUE", Enabled = CanEditAssetStop });
            AssetStopOptions.Add(new RadioButtonItem { Caption = AppResources.No, Value = "FALSE", Enabled = CanEditAssetStop });
            AssetStop = _workRequest.AssetStop ? AssetStopOptions[0] : AssetStopOptions[1];
            // The asset-stop caption is built from the configurable asset label.
            AssetStopLabel = string.Format(AppResources.AssetStop, Labels.Asset);

            Initialized = true;

            // Stores the computed CanEdit on the DTO next to CanEditDetails.
            _workRequest.CanEdit = CanEdit;
            
            // The property setters raise no notifications, so one call refreshes every binding
            // after initialization.
            await RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Each get builds a new command. It does nothing unless the required date is editable. The
        /// dialog preselects the current Date, or nothing when Date is empty, and limits choices to
        /// the range from the generation date up to one year from now.
        /// </summary>
        public ICommand OnDatePickerCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (CanEditRequiredDate)
                    {
                        UserDialogs.Instance.DatePrompt(new DatePromptConfig()
                        {
                            SelectedDate = string.IsNullOrEmpty(Date) ? (DateTime?)null : DateTime.ParseExact(Date, "dd/MM/yyyy", CultureInfo.InvariantCulture),
                            MinimumDate = DateTime.ParseExact(GenerationDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                            MaximumDate = DateTime.Now.AddYears(1),
                            CancelText = AppResources.Cancel,
                            OnAction = result =>
                            {
                                if (result.Ok)
                                {
                                    // Only the date half changes; Time is kept as it was and
                                    // joined with it at save.
                                    Date = result.SelectedDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

                                    RaisePropertyChanged(() => Date);
                                }
                            },
                            IsCancellable = true                            
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Same guard as the date picker. TimeSpan.Parse reads the stored "HH:mm" text, so "14:30"
        /// preselects 14 hours 30 minutes.
        /// </summary>
        public ICommand OnTimePickerCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (CanEditRequiredDate)
                    {
                        UserDialogs.Instance.TimePrompt(new TimePromptConfig()
                        {
                            SelectedTime = string.IsNullOrWhiteSpace(Time) ? (TimeSpan?)null : TimeSpan.Parse(Time),
                            Use24HourClock = true,
                            CancelText = AppResources.Cancel,
                            OnAction = result =>
                            {
                                if (result.Ok)
                                {
                                    // The escaped TimeSpan pattern gives two-digit hours and
                                    // minutes, so 9 h 5 min becomes "09:05". This matches the
                                    // "HH:mm" parse in SaveCommand.
                                    Time = result.SelectedTime.ToString(@"hh\:mm");

                                    RaisePropertyChanged(() => Time);
                                }
                            },
                            IsCancellable = true
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Guarded by the general CanEdit flag rather than a field-specific one.
        /// </summary>
        public ICommand FindEquipmentCommand
        {
            get
            {
                return new MvxAsyncCommand(async () => 
                {
                    if (CanEdit)
                    {
                        // The layout filter is passed only for new requests; existing requests ask
                        // for assets with a null layout argument.
                        var assets = await ResponseBuilder.ExecuteAsync(() => _assetService.GetAll(true, _workRequest.IsNew ? _workRequest.Layout : null));
                        
                        if (_workRequest.Category != null && _workRequest.Category.AssetTypes?.Count > 0)
                        {
                            // Inclusive categories keep only assets of the listed types; otherwise
                            // assets of any listed type are left out.
                            assets = (_workRequest.Category.InclusiveEquipmentType ?
                                assets.Where(a => _workRequest.Category.AssetTypes.Any(at => at.Id == a.Type.Id)) :
                                assets.Where(a => !_workRequest.Category.AssetTypes.Any(at => at.Id == a.Type.Id))).ToList();
                        }                        

                        // The finder gets the assets as EntityDto items and returns the chosen
                        // ones, and the first is taken as an AssetDto. A null or empty result sets
                        // SelectedAsset to null.
                        var entities = await _navigationService.Navigate<EntityFinderViewModel, EntityFinderOptions, IList<EntityDto>>(new EntityFinderOptions(assets.ToList<EntityDto>()));
                        SelectedAsset = entities?.FirstOrDefault() as AssetDto;

                        // Repeats the odometer conditions from Initialize for the newly chosen
                        // asset, so picking an asset that records no readings hides the field.
                        ShowOdometerValue = SelectedAsset != null && SelectedAsset.RecordReadings && _loadOdometerValue && FieldConfiguration.FirstOrDefault(f => f.Field == Option.WROdometerValue && f.CanView) != null;
                        
                        await RaisePropertyChanged(() => SelectedAsset);
                        await RaisePropertyChanged(() => ShowOdometerValue);
                    }
                });
            }
        }

        /// <summary>
        /// Only runs when the petitioner field is editable. Of the returned entities the last one
        /// is used, and a null or empty result clears the petitioner.
        /// </summary>
        public ICommand FindStaffCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    if (CanEditPetitioner)
                    {
                        var entities = await ResponseBuilder.ExecuteAsync(async () => (await _staffService.GetAll()).Select(x => x as EntityDto).ToList());

                        var result = await _navigationService.Navigate<EntityFinderViewModel, EntityFinderOptions, IList<EntityDto>>(new EntityFinderOptions(entities));
                        SelectedStaffPetitioner = result?.LastOrDefault() as StaffDto;

                        await RaisePropertyChanged(() => SelectedStaffPetitioner);
                    }
                });
            }
        }

        /// <summary>
        /// Loads the "NU" parameter list. When the category lists urgency levels, only parameters
        /// whose Id matches one of them are offered. A null or empty finder result clears the
        /// urgency.
        /// </summary>
        public ICommand FindUrgencyCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    if (CanEditUrgencyLevel)
                    {
                        var items = await ResponseBuilder.ExecuteAsync(() => _parameterService.GetAll("NU"));
                        
                        if (_workRequest.Category != null && _workRequest.Category.UrgencyLevels?.Count > 0)
                        {
                            items = items.Where(u => _workRequest.Category.UrgencyLevels.Any(level => level.Id == u.Id)).ToList();
                        }

                        var entities = await _navigationService.Navigate<EntityFinderViewModel, EntityFinderOptions, IList<EntityDto>>(new EntityFinderOptions(items.ToList<EntityDto>()));
                        SelectedUrgency = entities?.FirstOrDefault();

                        await RaisePropertyChanged(() => SelectedUrgency);
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern as the urgency finder, using the "PY" parameter list narrowed to the
        /// category's projects by Id.
        /// </summary>
        public ICommand FindProjectCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    if (CanEditProject)
                    {
                        var items = await ResponseBuilder.ExecuteAsync(() => _parameterService.GetAll("PY"));

                        if (_workRequest.Category != null && _workRequest.Category.Projects?.Count > 0)
                        {
                            items = items.Where(p => _workRequest.Category.Projects.Any(project => project.Id == p.Id)).ToList();
                        }

                        var entities = await _navigationService.Navigate<EntityFinderViewModel, EntityFinderOptions, IList<EntityDto>>(new EntityFinderOptions(items.ToList<EntityDto>()));
                        SelectedProject = entities?.FirstOrDefault();

                        await RaisePropertyChanged(() => SelectedProject);
                    }
                });
            }
        }        

        /// <summary>
        /// The index refers to CustomFields. The matching configuration is found by custom field
        /// id, and First requires that it exists. The date is kept in IntermediateValue1 as
        /// "dd/MM/yyyy". The dialog cannot be cancelled when the field is required.
        /// </summary>
        public void CustomFieldDatePicker(int customFieldIndex)
        {
            var fieldConfiguration = FieldConfiguration.First(f => f.CustomField.HasValue && f.CustomField.Value == CustomFields[customFieldIndex].Field);

            UserDialogs.Instance.DatePrompt(new DatePromptConfig()
            {
                SelectedDate = string.IsNullOrEmpty(CustomFields[customFieldIndex].IntermediateValue1) ? (DateTime?)null : DateTime.ParseExact(CustomFields[customFieldIndex].IntermediateValue1, "dd/MM/yyyy", CultureInfo.InvariantCulture),
                CancelText = AppResources.Cancel,
                OnAction = result =>
                {
                    if (result.Ok)
                    {
                        CustomFields[customFieldIndex].IntermediateValue1 = result.SelectedDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        RaisePropertyChanged(() => CustomFields);

                        // A DateTime field opens the time picker right after a confirmed date, so
                        // both halves are entered in one pass.
                        if (fieldConfiguration.Type == FieldType.DateTime)
                        {
                            CustomFieldTimePicker(customFieldIndex);
                        }
                    }
                },
                IsCancellable = !fieldConfiguration.Required
            });
        }

        /// <summary>
        /// Fills the time half of a DateTime custom field, stored in IntermediateValue2 as
        /// two-digit "hh:mm", for example "07:45".
        /// </summary>
        public void CustomFieldTimePicker(int customFieldIndex)
        {
            var fieldConfiguration = FieldConfiguration.First(f => f.CustomField.HasValue && f.CustomField.Value == CustomFields[customFieldIndex].Field);

            UserDialogs.Instance.TimePrompt(new TimePromptConfig()
            {
                SelectedTime = String.IsNullOrWhiteSpace(CustomFields[customFieldIndex].IntermediateValue2) ? (TimeSpan?)null : TimeSpan.Parse(CustomFields[customFieldIndex].IntermediateValue2),
                Use24HourClock = true,
                CancelText = AppResources.Cancel,
                OnAction = result =>
                {
                    if (result.Ok)
                    {
                        CustomFields[customFieldIndex].IntermediateValue2 = result.SelectedTime.ToString(@"hh\:mm");
                        RaisePropertyChanged(() => CustomFields);
                    }
                },
                IsCancellable = !fieldConfiguration.Required
            });
        }

        /// <summary>
        /// Offers clones of the configured options. For SelectMultiple the current Values are
        /// passed as the preselection and multiple choice is switched on. Select stores only the
        /// first entity's Description in Value, so a null result clears it. Every other type stores
        /// the returned list in Values.
        /// </summary>
        public async Task CustomFieldFindItem(int customFieldIndex)
        {
            var fieldConfiguration = FieldConfiguration.First(f => f.CustomField.HasValue && f.CustomField.Value == CustomFields[customFieldIndex].Field);

            var entities = (await _navigationService.Navigate<EntityFinderViewModel, EntityFinderOptions, IList<EntityDto>>(new EntityFinderOptions(fieldConfiguration.Options.Select(f => f.Clone() as EntityDto).ToList(), fieldConfiguration.Type == FieldType.SelectMultiple ? CustomFields[customFieldIndex].Values : null, fieldConfiguration.Type == FieldType.SelectMultiple)));

            if (fieldConfiguration.Type == FieldType.Select)
            {
                CustomFields[customFieldIndex].Value = entities?.FirstOrDefault()?.Description;
            }
            else
            {
                CustomFields[customFieldIndex].Values = entities;
            }

            await RaisePropertyChanged(() => CustomFields);
        }

        /// <summary>
        /// The bool is stored as lowercase text, "true" or "false", in Value.
        /// </summary>
        public async Task CustomFieldSetValidation(int customFieldIndex, bool result)
        {
            CustomFields[customFieldIndex].Value = result.ToString().ToLower();

            await RaisePropertyChanged(() => CustomFields);
        }

        /// <summary>
        /// Builds the action sheet each time it runs. Details, Status and Attachments appear when
        /// their fields are viewable. Comments/solution and vouchers also require a saved request,
        /// and Alarm requires a category with ShowAlarm. Every entry navigates with the same
        /// _workRequest.
        /// </summary>
        public IMvxCommand AddResourcesCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    var actionSheetConfig = new ActionSheetConfig { Title = AppResources.Resources ?? "", Cancel = new ActionSheetOption(AppResources.Cancel) };
                    
                    if (_detailsFieldConfiguration.CanView)
                    {
                        actionSheetConfig.Add(AppResources.Details, async () =>
                        {
                            await _navigationService.Navigate<WorkRequestDetailsViewModel, WorkRequestDto>(_workRequest);
                        });
                    }

                    if (!_workRequest.IsNew && _commentsSolutionFieldConfiguration.CanView)
                    {
                        actionSheetConfig.Add(AppResources.CommentsSolution, async () =>
                        {
                            await _navigationService.Navigate<WorkRequestCommentsSolutionViewModel, WorkRequestDto>(_workRequest);
                        });
                    }

                    if (!_workRequest.IsNew && _voucherFieldConfiguration.CanView)
                    {
                        actionSheetConfig.Add(AppResources.AssociatedVouchers, async () =>
                        {
                            await _navigationService.Navigate<WorkRequestVoucherListViewModel, WorkRequestDto>(_workRequest);
                        });
                    }

                    if (_workRequest.Category != null && _workRequest.Category.ShowAlarm)
                    {
                        actionSheetConfig.Add(AppResources.Alarm, async () =>
                        {
                            await _navigationService.Navigate<WorkRequestAlarmListViewModel, WorkRequestDto>(_workRequest);
                        });
                    }

                    if (_stateFieldConfiguration.CanView)
                    {
                        actionSheetConfig.Add(AppResources.Status, async () =>
                        {
                            await _navigationService.Navigate<WorkRequestStateListViewModel, WorkRequestDto>(_workRequest);
                        });
                    }

                    if (_attachmentFieldConfiguration.CanView)
                    {
                        actionSheetConfig.Add(AppResources.Attachments, async () =>
                        {
                            await _navigationService.Navigate<AttachmentsViewModel, IAttachableEntityDto>(_workRequest);
                        });
                    }

                    UserDialogs.Instance.ActionSheet(actionSheetConfig);
                });
            }
        }

        /// <summary>
        /// Goes straight to the attachments screen, without the CanView check that the action sheet
        /// applies.
        /// </summary>
        public IMvxAsyncCommand AttachCommand
        {
            get
            {
                return new MvxAsyncCommand(async () => 
                {
                    await _navigationService.Navigate<AttachmentsViewModel, IAttachableEntityDto>(_workRequest);
                });
            }
        }

        /// <summary>
        /// Each check that fails shows a three-second orange toast and ends the command, so nothing
        /// is written to _workRequest until all of them pass. The checks run in this order:
        /// required date present, required date not before generation, urgency, asset, odometer,
        /// project, required custom fields, details.
        /// </summary>
        public IMvxAsyncCommand SaveCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    // Date and Time are joined as "dd/MM/yyyy HH:mm"; a date without a time, as on
                    // a request that had no required date, is taken at 00:00.
                    _workRequest.RequiredDate = string.IsNullOrEmpty(Date) ? (DateTime?)null : DateTime.ParseExact(string.Concat(Date, " ", string.IsNullOrEmpty(Time) ? "00:00" : Time), "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);

                    // A missing required date is rejected only when the configuration marks the
                    // field Required.
                    if (FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRRequiredDate && f.Required) != null)
                    {
                        if (!_workRequest.RequiredDate.HasValue)
                        {
                            UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError, AppResources.RequiredDate)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Orange));

                            return;
                        }
                    }

                    // Check required date greater or equals to generation date.
                    if (_workRequest.RequiredDate.HasValue && _workRequest.RequiredDate.Value.AddSeconds(_workRequest.GenerateDate.Second) < new DateTime(_workRequest.GenerateDate.Year, _workRequest.GenerateDate.Month, _workRequest.GenerateDate.Day, _workRequest.GenerateDate.Hour, _workRequest.GenerateDate.Minute, _workRequest.GenerateDate.Second))
                    {
                        // The required date has minute precision, so the generation date's seconds
                        // are added before comparing it with the generation date rebuilt without
                        // milliseconds. Generated at 10:15:42 with required 10:15, the left side
                        // is 10:15:42, which is not less, so it passes. Required 10:14 gives
                        // 10:14:42, which is less, so the toast shows.
                        UserDialogs.Instance.Toast(new ToastConfig(AppResources.RequiredDateLessThanGenerationDate).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Orange));

                        return;
                    }

                    // Urgency is required only when configured so, unlike the asset check below.
                    if (FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRUrgencyLevel && f.Required) != null)
                    {
                        if (SelectedUrgency == null)
                        {
                            UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError, AppResources.UrgencyLevel)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Orange));

                            return;
                        }
                    }

                    // An asset is always required, whatever the field configuration says.
                    if (SelectedAsset == null)
                    {
                        UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError, Labels.Asset)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Orange));

                        return;
                    }

                    // The odometer value is checked only while the field is visible, so a hidden
                    // odometer never blocks the save.
                    if (ShowOdometerValue)
                    {
                        if (FieldConfiguration.FirstOrDefault(f => f.Field == Option.WROdometerValue && f.Required) != null)
                        {
                            if (string.IsNullOrEmpty(OdometerValue))
                            {
                                UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError, AppResources.OdometerValue)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Orange));

                                return;
                            }
                        }
                    }

                    if (FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRProject && f.Required) != null)
                    {
                        if (SelectedProject == null)
                        {
                            UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError, Labels.Project)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Orange));

                            return;
                        }
                    }

                    // Every required custom field is looked up in CustomFields by id, and First
                    // requires it to be there. The show flag means the value is missing.
                    foreach (var fieldConfiguration in FieldConfiguration.Where(f => f.CustomField.HasValue && f.Required))
                    {
                        var customField = CustomFields.First(c => c.Field == fieldConfiguration.CustomField.Value);

                        var show = false;

                        switch (fieldConfiguration.Type)
                        {
                            // Single-value types count as empty when Value is empty.
                            case FieldType.String:
                            case FieldType.Integer:
                            case FieldType.Double:
                            case FieldType.Select:
                                show = string.IsNullOrEmpty(customField.Value);
                                break;
                            // A date field counts as empty when the date half is empty.
                            case FieldType.Date:
                                show = string.IsNullOrEmpty(customField.IntermediateValue1);
                                break;
                            // A DateTime field needs both the date half and the time half.
                            case FieldType.DateTime:
                                show = string.IsNullOrEmpty(customField.IntermediateValue1) || string.IsNullOrEmpty(customField.IntermediateValue2);
                                break;
                            // A multi-select field needs at least one chosen entity.
                            case FieldType.SelectMultiple:
                                show = customField.Values == null || customField.Values.Count == 0;
                                break;
                            // Any other field type never blocks the save.
                            default:
                                break;
                        }

                        if (show)
                        {
                            UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError, fieldConfiguration.Label)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Orange));

                            return;
                        }
                    }

					// Details text lives in Observations on the DTO and is edited on the details
					// screen rather than here.
					if (FieldConfiguration.FirstOrDefault(f => f.Field == Option.WRDetails && f.Required) != null)
					{
						if (string.IsNullOrEmpty(_workRequest.Observations))
						{
							UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError, AppResources.Details)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Orange));

							return;
						}
					}

					// The bound properties are copied back only after every check has passed.
					_workRequest.Asset = SelectedAsset;
                    // The request's layout is always taken from the chosen asset.
                    _workRequest.Layout = SelectedAsset.Layout;
                    _workRequest.Staff = SelectedStaffPetitioner;
                    // An empty or non-numeric odometer text becomes a null reading, for example
                    // "12a" gives null and "1500" gives 1500.
                    _workRequest.Reading = int.TryParse(OdometerValue, out var odometerValue) ? odometerValue : (int?)null;
                    // Project and urgency are stored as new ParameterDto objects carrying only Id
                    // and Description.
                    _workRequest.Project = SelectedProject == null ? null : new ParameterDto { Id = SelectedProject.Id, Description = SelectedProject.Description };
                    _workRequest.UrgencyLevel = SelectedUrgency == null ? null : new ParameterDto { Id = SelectedUrgency.Id, Description = SelectedUrgency.Description };
                    _workRequest.AssetStop = AssetStop.Value == "TRUE";

                    // Build the CustomFields collection.
                    _workRequest.CustomFields = CustomFields.Select(c => c.ConstructValue()).ToList();

                    // Runs after CustomFields has been rebuilt through ConstructValue. The save
                    // goes through ResponseBuilder with its progress indicator shown.
                    await ResponseBuilder.ExecuteAsync(async () =>
                    {
                        await _workRequestService.Save(_workRequest);
                        return true;
                    }, showProgress: true);

                    // After the save, Android publishes a RootTabMessage instead of closing the
                    // screen; other platforms close this view model.
                    if (DeviceInfo.Platform.Equals(DevicePlatform.Android))
                    {
                        _messenger.Publish(new RootTabMessage(this));
                    }
                    else
                    {
                        await _navigationService.Close(this);
                    }
                });
            }
        }
        #endregion
    }
}
