/*
 * Runs a step-by-step rating dialog for a work request, one step per accordance configuration
 * fetched for the request's category. Prepare stores the request, and Initialize must run after it
 * to load the configurations, the rating threshold and, for a new rating, the selectable
 * accordance types. Each step's rating and details live in an entry of _accordances keyed by
 * configuration Guid, and Next and Back move _selectedConfiguration and copy that entry back into
 * Rating and Details. On the last step an accordance type is chosen against the threshold, and
 * Save sends the averaged result to the work request service before closing with the updated
 * request.
 */
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    /// <summary>
    /// Closes with the same WorkRequestDto it was opened with, carrying the new Accordance after a
    /// save.
    /// </summary>
    public class WorkRequestAccordanceViewModel : BaseViewModel<WorkRequestDto, WorkRequestDto>
    {
        IMvxNavigationService _navigationService;
        IWorkRequestService _workRequestService;
        IWorkRequestAccordanceConfigurationService _workRequestAccordanceConfigurationService;
        IParameterService _parameterService;
        IUserService _userService;
        WorkRequestDto _workRequest;
        /// <summary>
        /// Stays null when the request already has an accordance, which turns LoadAccordanceType
        /// into a no-op in that read-only mode.
        /// </summary>
        private List<ParameterDto> _accordanceTypes { get; set; }
        private IList<WorkRequestAccordanceConfigurationDto> _accordanceConfiguration { get; set; }
        /// <summary>
        /// Holds one entry per configuration, found by matching Configuration.Guid against
        /// _selectedConfiguration, so each step's rating and details survive moving between steps.
        /// </summary>
        private IList<WorkRequestAccordanceDto> _accordances { get; set; } = new List<WorkRequestAccordanceDto>();
        private WorkRequestAccordanceConfigurationDto _selectedConfiguration { get; set; }
        /// <summary>
        /// One-based position in _accordanceConfiguration, which is read at index AccordanceStep -
        /// 1.
        /// </summary>
        public int AccordanceStep { get; set; } = 1;
        /// <summary>
        /// Threshold that splits ratings: at or above it only types whose Parameter1 is "1" are
        /// offered, below it only the others.
        /// </summary>
        public double AccordanceRatingRange { get; set; }
        public bool Initialized { get; set; }
        public double Rating { get; set; }
        public EntityDto SelectedAccordance { get; set; }
        private string _details = "";
        public string Details
        {
            get
            {
                return _details;
            }
            set
            {
                _details = value;
                // Also writes the value into the current step's entry, so _selectedConfiguration
                // must be set before Details is assigned.
                _accordances.First(a => a.Configuration.Guid == _selectedConfiguration.Guid).Details = value;
            }
        }
        public bool ShowNextButton { get; set; }
        public bool ShowBackButton { get; set; }
        public bool ShowSaveButton { get; set; }
        public bool ShowAccordanceType { get; set; }
        public string Title { get; set; }
        public bool CanEdit { get; set; }
        public WorkRequestAccordanceViewModel(IMvxNavigationService navigationService, IWorkRequestService workRequestService, IWorkRequestAccordanceConfigurationService workRequestAccordanceConfigurationService, IUserService userService,
            IParameterService parameterService)
        {
            _navigationService = navigationService;
            _workRequestService = workRequestService;
            _workRequestAccordanceConfigurationService = workRequestAccordanceConfigurationService;
            _userService = userService;
            _parameterService = parameterService;
        }
        public override void Prepare(WorkRequestDto parameter)
        {
            _workRequest = parameter;
        }
        public override async Task Initialize()
        {
            await base.Initialize();

            var userInfo = await _userService.Get().ConfigureAwait(false);

            // The category id may be null when the request has no category, and is passed on as
            // is.
            _accordanceConfiguration = await _workRequestAccordanceConfigurationService.Get(_workRequest.Category?.Id);

            // Reads the threshold from the user's system options with the invariant culture, so a
            // stored "2.5" gives 2.5 whatever the device locale, and falls back to 1 when the
            // option is absent.
            AccordanceRatingRange =
                double.Parse(userInfo.SystemOptions.FirstOrDefault(s => s.Id == SystemParameter.WorkRequestAccordanceRatingRange)?.Value ?? "1", CultureInfo.InvariantCulture);

            // An existing accordance means the request was already rated: the saved per-step
            // entries are reused and the view becomes read-only.
            if (_workRequest.Accordance != null)
            {
                _accordances = _workRequest.Accordances;

                // The first saved entry decides the starting configuration, so it is expected to
                // belong to the first step.
                _selectedConfiguration = _accordanceConfiguration.First(a => a.Guid == _accordances.First().Configuration.Guid);

                Rating = _workRequest.Accordances.First().Rating;
                Details = _workRequest.Accordances.First().Details;
                SelectedAccordance = _workRequest.Accordance.Type;
            }
            else
            {
                // A new rating starts on the first configuration with a zero rating and one blank
                // entry per configuration added below.
                _selectedConfiguration = _accordanceConfiguration.First();
                _accordanceTypes = await _parameterService.GetAll("TC");
                Rating = 0;

                // The default type prefers an IsDefault parameter and otherwise takes the first
                // one whose Parameter1 is not "1", matching a rating of 0.
                var defaultCategory = _accordanceTypes.FirstOrDefault(p => p.IsDefault);

                if (defaultCategory == null)
                {
                    defaultCategory = _accordanceTypes.FirstOrDefault(a => a.Parameter1 != "1");
                }

                SelectedAccordance = defaultCategory;
                foreach (var accordanceConfigItem in _accordanceConfiguration)
                {
                    _accordances.Add((new WorkRequestAccordanceDto()
                    {
                        Configuration = accordanceConfigItem
                    }));
                }

            }

            // With three configurations, step 1 shows "Description (1/3)"; a single configuration
            // shows only its description.
            Title = _accordanceConfiguration.Count > 1 ? $"{_selectedConfiguration.Description} ({AccordanceStep}/{_accordanceConfiguration.Count})" : _selectedConfiguration.Description;
            // Editing, saving and choosing a type all depend on this flag.
            CanEdit = _workRequest.Accordance == null;
            ShowNextButton = _accordanceConfiguration.Count == AccordanceStep ? false : true;
            ShowSaveButton = _accordanceConfiguration.Count == AccordanceStep && CanEdit;
            ShowAccordanceType = _accordanceConfiguration.Count == AccordanceStep;
            Initialized = true;
            await RaiseAllPropertiesChanged();
        }

        public IMvxCommand NextCommand
        {
            get
            {
                // Each read of the property builds a new command object.
                return new MvxCommand(() =>
                {
                    AccordanceStep++;
                    // Moves to the next configuration and restores its stored details and rating;
                    // the bound Next button is hidden on the last step.
                    _selectedConfiguration = _accordanceConfiguration[AccordanceStep - 1];
                    var accordance = _accordances.First(a => a.Configuration.Guid == _selectedConfiguration.Guid);
                    ShowNextButton = _accordanceConfiguration.Count == AccordanceStep ? false : true;
                    ShowBackButton = AccordanceStep > 1;
                    ShowSaveButton = _accordanceConfiguration.Count == AccordanceStep && CanEdit;
                    // The type selector is only shown on the last step, where the final rating
                    // decides which types apply.
                    ShowAccordanceType = _accordanceConfiguration.Count == AccordanceStep;
                    Title = $"{_selectedConfiguration.Description} ({AccordanceStep}/{_accordanceConfiguration.Count})";
                    Details = accordance.Details;
                    Rating = accordance.Rating;
                    RaisePropertyChanged(() => ShowNextButton);
                    RaisePropertyChanged(() => ShowBackButton);
                    RaisePropertyChanged(() => ShowSaveButton);
                    RaisePropertyChanged(() => ShowAccordanceType);
                    RaisePropertyChanged(() => Title);
                    RaisePropertyChanged(() => Details);
                    RaisePropertyChanged(() => Rating);
                });
            }
        }

        public IMvxCommand BackCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Steps back one configuration and restores its stored values; since the new
                    // step is never the last, the type selector is hidden.
                    AccordanceStep--;
                    _selectedConfiguration = _accordanceConfiguration[AccordanceStep - 1];
                    var accordance = _accordances.First(a => a.Configuration.Guid == _selectedConfiguration.Guid);
                    ShowNextButton = AccordanceStep >= 1;
                    ShowBackButton = AccordanceStep == 1 ? false : true;
                    ShowSaveButton = _accordanceConfiguration.Count == AccordanceStep && CanEdit;
                    ShowAccordanceType = false;
                    Title = $"{_selectedConfiguration.Description} ({AccordanceStep}/{_accordanceConfiguration.Count})";
                    Details = accordance.Details;
                    Rating = accordance.Rating;
                    RaisePropertyChanged(() => ShowNextButton);
                    RaisePropertyChanged(() => ShowBackButton);
                    RaisePropertyChanged(() => ShowSaveButton);
                    RaisePropertyChanged(() => ShowAccordanceType);
                    RaisePropertyChanged(() => Title);
                    RaisePropertyChanged(() => Details);
                    RaisePropertyChanged(() => Rating);
                });
            }
        }

        public IMvxAsyncCommand FindAccordanceType
        {
            get
            {
                // Does nothing in read-only mode; otherwise it offers only the types that fit the
                // current rating against the threshold.
                return new MvxAsyncCommand(async () =>
                {
                    if (CanEdit)
                    {
                        var accordanceTypeSearch = new List<ParameterDto>();

                        if (Rating >= AccordanceRatingRange)
                        {
                            accordanceTypeSearch = _accordanceTypes.Where(a => a.Parameter1 == "1").ToList();
                        }
                        else
                        {
                            accordanceTypeSearch = _accordanceTypes.Where(a => a.Parameter1 != "1").ToList();
                        }

                        // Opens the entity finder with the filtered types and waits for the list
                        // it returns.
                        var accordanceTypeResult = await _navigationService.Navigate<EntityFinderViewModel, EntityFinderOptions, IList<EntityDto>>(new EntityFinderOptions(accordanceTypeSearch.Select(x => (EntityDto)x).ToList()));

                        // A null result leaves SelectedAccordance null, which Save later fills
                        // through LoadAccordanceType.
                        SelectedAccordance = accordanceTypeResult != null ? accordanceTypeResult.FirstOrDefault() : null;
                        await RaisePropertyChanged(() => SelectedAccordance);
                    }
                });
            }
        }

        /// <summary>
        /// Called from the view when the rating changes; it stores the rating in the current step's
        /// entry so Next, Back and Save see it.
        /// </summary>
        public void OnRatingChanged(double rating)
        {
            _accordances.First(a => a.Configuration.Guid == _selectedConfiguration.Guid).Rating = rating;
            Rating = rating;

            // Only on the last step does a rating change re-pick the accordance type, since that
            // is where the type is shown.
            if (_accordanceConfiguration.Count == AccordanceStep)
            {
                LoadAccordanceType(rating);
            }

            RaisePropertyChanged(() => Rating);
        }

        public IMvxAsyncCommand SaveCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    // Fills in a type matching the current rating if none was chosen or the finder
                    // was cancelled.
                    if (SelectedAccordance == null)
                    {
                        await LoadAccordanceType(Rating);
                    }

                    // The accordance flag uses the rating of the step being viewed, while Rating
                    // is the mean of all steps, e.g. step ratings 4, 2 and 3 give 9 / 3 = 3.
                    _workRequest.Accordance = new WorkRequestAccordanceDto()
                    {
                        Accordance = Rating >= AccordanceRatingRange,
                        Rating = _accordances.Sum(a => a.Rating) / _accordances.Count,
                        Type = SelectedAccordance as ParameterDto
                    };

                    // The view closes with the updated request only after SetAccordance has
                    // finished.
                    await ResponseBuilder.ExecuteAsync<bool>(async () =>
                    {
                        await _workRequestService.SetAccordance(_workRequest.Id, _workRequest.Accordance, _accordances);
                        await _navigationService.Close(this, _workRequest);
                        return true;
                    });
                });
            }
        }

        /// <summary>
        /// Picks the type to fit the rating, keeping the current choice when it already fits. E.g.
        /// with a threshold of 3 and a rating of 4, a selected type whose Parameter1 is "0" is
        /// replaced by the IsDefault type with Parameter1 "1", or the first with "1" when none is
        /// default.
        /// </summary>
        public async Task LoadAccordanceType(double rating)
        {
            if (_accordanceTypes != null)
            {
                if (rating >= AccordanceRatingRange)
                {
                    if (SelectedAccordance == null || string.IsNullOrEmpty((SelectedAccordance as ParameterDto).Parameter1) || (SelectedAccordance as ParameterDto).Parameter1 == "0")
                    {
                        var defaultCategory = _accordanceTypes.FirstOrDefault(p => p.IsDefault && p.Parameter1 == "1");

                        if (defaultCategory == null)
                        {
                            defaultCategory = _accordanceTypes.FirstOrDefault(a => a.Parameter1 == "1");
                        }
                        SelectedAccordance = defaultCategory;
                    }
                }
                else if (SelectedAccordance == null || (SelectedAccordance as ParameterDto).Parameter1 == "1")
                {
                    var defaultCategory = _accordanceTypes.FirstOrDefault(p => p.IsDefault && (String.IsNullOrEmpty(p.Parameter1) || p.Parameter1 == "0"));

                    if (defaultCategory == null)
                    {
                        defaultCategory = _accordanceTypes.FirstOrDefault(a => string.IsNullOrEmpty(a.Parameter1) || a.Parameter1 == "0");
                    }
                    SelectedAccordance = defaultCategory;
                }

                // Raised whether or not the selection changed.
                await RaisePropertyChanged(() => SelectedAccordance);
            }
        }

        public IMvxAsyncCommand Close
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    // Closes without returning a result, so the request's accordance is left as it
                    // was.
                    await _navigationService.Close(this);
                });
            }
        }
    }
}
