/*
 * Lets the user pick entities from a searchable list, or by scanning a QR code that carries an
 * entity Key, and closes with the picked list as the navigation result. Prepare takes the options,
 * keeps cloned copies of the entities already chosen and flags their matches in the full list;
 * SearchTerm then rebuilds the sorted visible Items. Picks made in the multi-select session are
 * kept apart from the earlier choice, and every closing path except Close returns the session
 * picks followed by the earlier choice, plus the tapped or scanned entity where there is one.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Microsoft.Extensions.DependencyInjection;
using ZXing.Mobile;
using ZXing;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.Common
{
    public class EntityFinderViewModel : MvxViewModel<EntityFinderOptions, IList<EntityDto>>
    {
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// Receives the new Selecting state after each toggle made by EnterSelectMultipleCommand;
        /// may be null.
        /// </summary>
        public Action<Boolean> OnLongClickViewCallback;

        private string _searchTerm;
        private bool _selecting;

        public IList<EntityDto> Items { get; set; }
        /// <summary>
        /// The caller's own list, so the Selected and CurrentlySelected flags set here land on the
        /// caller's entity objects.
        /// </summary>
        private IList<EntityDto> _allItems { get; set; }
        /// <summary>
        /// Clones of the entities chosen before opening; unselect taps can remove entries, and
        /// whatever remains goes into every result.
        /// </summary>
        private IList<EntityDto> _selectedItems { get; set; } 
        /// <summary>
        /// Entities picked in the current multi-select session; it is empty outside that mode,
        /// because leaving the mode replaces it with a new collection.
        /// </summary>
        public ObservableCollection<EntityDto> SelectedItems { get; set; } = new ObservableCollection<EntityDto>();

        private bool _allowDuplicated { get; set; }
        private bool _multiSelect { get; set; }
      
        private bool _allowUnselect { get; set; }

        public string SearchTerm
        {
            get { return _searchTerm; }
            // Reads _allItems, so Prepare must have run first. With a term of "ab", both
            // Description "Cable" and Key "AB12" match. Assigning the current term again only
            // rebuilds Items, and other members do this to show changed flags.
            set { 
                _searchTerm = value;
                if (String.IsNullOrEmpty(_searchTerm))
                {
                    Items = _allItems.OrderBy(x => x.Description).ToList();
                } else
                {
                    // Description, Type.Description and Key are all lowered, as the term is. Key
                    // and Type may be null (parameters and field options carry no entity Type),
                    // Description may not.
                    Items = _allItems.Where(g => 
                                                g.Description.ToLower().Contains(_searchTerm.ToLower())
                                                ||
                                                (g.Type != null && g.Type.Description.ToLower().Contains(_searchTerm.ToLower()))
                                                ||
                                                (g.Key != null && g.Key.ToLower().Contains(_searchTerm.ToLower()))
                                             ).OrderBy(x => x.Description).ToList();

                }
                RaisePropertyChanged(() => SearchTerm);
                RaisePropertyChanged(() => Items);
            }
        }

        public bool Selecting
        {
            get { return _selecting; }
            // Each assignment vibrates for 50 ms, even if the value is unchanged. Turning the mode
            // off clears the session picks' flags and redraws the list before it drops them, so
            // picks that were not confirmed are lost.
            set { 
                _selecting = value;
                Vibration.Vibrate(50);
              
                if (!value)
                {
                    if (SelectedItems.Count > 0)
                    {
                        foreach (var item in SelectedItems)
                        {
                            item.CurrentlySelected = false;
                        }

                        SearchTerm = _searchTerm;
                    }

                    SelectedItems = new ObservableCollection<EntityDto>();
                }
            }
        }

        public bool ShowQRScanner { get; set; } 
        public bool Initialized{ get; set; }
        private bool _scanning { get; set; }
        private EntityDto _scanResult { get; set; }
        private  Action<List<EntityDto>> _callback { get; set; }

        public EntityFinderViewModel(
                                     IMvxNavigationService navigationService
                                    )
        {
            _navigationService = navigationService;
           
        }


        /// <summary>
        /// Matching is by Id. A chosen entity with no match in Items stays in the clones and still
        /// reaches the result, but nothing in the list gets flagged for it.
        /// </summary>
        public override void Prepare(EntityFinderOptions entityFinderOptions)
        {
            _allItems = entityFinderOptions.Items;

            _selectedItems = entityFinderOptions.SelectedItems != null ? entityFinderOptions.SelectedItems.Select(e => e.Clone() as EntityDto).ToList() : new List<EntityDto>();
            _multiSelect= entityFinderOptions.MultiSelect;
            _allowDuplicated = entityFinderOptions.AllowDuplicated;
            _allowUnselect = entityFinderOptions.AllowUnselect;
            _callback = entityFinderOptions.Callback;

            foreach (var selectedEntity in _selectedItems)
            {
                var item = _allItems.FirstOrDefault(x => (x.Id == selectedEntity.Id));

                if (item != null) {
                    item.Selected = true;
                }
              
            }

            Items = _allItems.OrderBy(x => x.Description).ToList();
            // Only the first item's Key is checked, so a list whose first item has no Key hides
            // the scanner even when later items have keys.
            ShowQRScanner = _allItems.Count > 0 && !String.IsNullOrEmpty(_allItems[0].Key);

            Initialized = true;
            RaisePropertyChanged(() => Items);
            RaisePropertyChanged(() => ShowQRScanner);
            RaisePropertyChanged(() => Initialized);
        }

        public IMvxAsyncCommand<EntityDto> ItemSelectedCommand
        {
            get
            {
                // In select mode a tap toggles and the view stays open. A session pick is
                // unpicked. An earlier-chosen entity is removed when unselecting is allowed;
                // otherwise it is picked only if duplicates are allowed. Any other entity is
                // picked. With AllowUnselect true, a first tap on an earlier-chosen entity removes
                // it and a second tap picks it anew.
                return new MvxAsyncCommand<EntityDto>(async (item) =>
                {
                    if (Selecting)
                    {
                        if (!SelectedItems.Any(w => w.Id == item.Id)) {
                            if (_allowUnselect && _selectedItems.Any(x => x.Id == item.Id))
                            {
                                _selectedItems.Remove(_selectedItems.First(x => x.Id == item.Id));
                                item.Selected = false;
                                item.CurrentlySelected = false;

                            } else if (!_selectedItems.Any(x => x.Id == item.Id) || _allowDuplicated) {
                                SelectedItems.Add(item);
                                item.CurrentlySelected = true;
                            }
                      
                        }
                        else if (SelectedItems.Any(w => w.Id == item.Id))
                        {
                            item.CurrentlySelected = false;
                            SelectedItems.Remove(item);
                        }

                        SearchTerm = _searchTerm;
                        return;
                    } else if (!_selectedItems.Any(x => x.Id == item.Id) || _allowDuplicated)
                    { 
                        // Here SelectedItems is empty, so the result is the earlier choice plus
                        // the tapped entity. An entity that is already chosen does nothing when
                        // duplicates are off.
                        await _navigationService.Close(this, SelectedItems.Concat(_selectedItems).Concat(new List<EntityDto>() { item }).ToList());
                    }
                });
            }
        }

        public IMvxCommand EnterSelectMultipleCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (_multiSelect)
                    {
                        // Only works in multi-select finders. Toggling off goes through the
                        // Selecting setter and so discards the session picks.
                        Selecting = (!Selecting);
                        OnLongClickViewCallback?.Invoke(Selecting);
                    }
                });
            }
        }

        public IMvxCommand ScanQR
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _scanning = true;
                    var scanner = new MobileBarcodeScanner
                    {
                        UseCustomOverlay = false,
                    };

                   var options= new MobileBarcodeScanningOptions()
                    {
                        PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE }
                    };

                    // Frames that match no Key, or that match an already-chosen entity while
                    // duplicates are off, are ignored and scanning goes on. A usable match is not
                    // closed here: it is stored in _scanResult, and ViewAppeared returns it.
                    scanner.ScanContinuously(options, (result) =>
                    {
                        if (result != null && !String.IsNullOrEmpty(result.Text))
                        {
                            var code = result.Text;
                            // Text such as "x?key=ABC" becomes "ABC", the segment after the first
                            // marker. Other text is used whole, and the Key comparison is exact
                            // and case-sensitive.
                            if (code.Contains("?key="))
                            {
                                code = code.Split("?key=")[1];
                            } 
                           
                            var entity =_allItems.FirstOrDefault(x => x.Key == code);
                          
                            if (entity != null && (!_selectedItems.ToList().Exists(x=> x.Id == entity.Id)  || _allowDuplicated))
                            {                      
                                _scanning = false;
                                scanner.Cancel();
                                _scanResult = entity;
                            }
                        }
                    });
                });
            
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Does nothing after a scan that ended with no match, since _scanning then stays true.
            // _scanResult is cleared before closing so that a later appearance cannot return it
            // again.
            if (!_scanning && _scanResult != null) {
                var selectedItems = SelectedItems.Concat(_selectedItems).Concat(new List<EntityDto>() { _scanResult }).ToList();
                _scanResult = null;
                _navigationService.Close(this, selectedItems);
            }
        }

        public IMvxAsyncCommand ConfirmCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    // Returns the session picks followed by the earlier choice, with no tapped
                    // extra.
                    await _navigationService.Close(this, SelectedItems.Concat(_selectedItems).ToList());
                });
            }
        }

        public IMvxAsyncCommand Close
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    await _navigationService.Close(this);
                });
            }

        }

        /// <summary>
        /// A null or empty result is ignored and the target property stays unchanged. Otherwise the
        /// setter stores the list and a change is raised for propertyName on the given view model.
        /// </summary>
        public static Action<IList<EntityDto>> BuildCallback(MvxViewModel viewModel, string propertyName, Action<IList<EntityDto>> setter)
        {
            return async (IList<EntityDto> entity) =>
            {
                if (entity != null && entity.Count > 0)
                {
                    setter(entity);
                    await viewModel.RaisePropertyChanged(propertyName);
                }
            };
        }
    }
}
