/*
 * Lets the user pick one layout from a category's layout tree and closes with that layout as the
 * navigation result. Prepare stores the category and starts loading labels, and Initialize then
 * loads the tree, so SearchTerm works only after Initialize. A search lists the matching top-level
 * layouts, and only when none of them match does it list the matching descendants as a flat list.
 */
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.Common
{
    public class LayoutViewModel : BaseViewModel<CategoryDto, LayoutDto>
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly ILayoutService _layoutService;
        private readonly ILabelService _labelService;
        private CategoryDto _category;
        private IList<LayoutDto> _allItems;

        private string _searchTerm;
        public bool Initialized { get; set; }
        public LabelConfigurationDto Labels { get; set; }

        public string SearchTerm
        {
            get { return _searchTerm; }
            set
            {
                _searchTerm = value;
                if (String.IsNullOrEmpty(_searchTerm))
                {
                    Items = new ObservableCollection<LayoutDto>(_allItems);
                }
                else
                {
                    // Example: roots "Building" (with child "Roof") and "Vehicle". The term
                    // "build" shows only Building and never searches its children. The term "roof"
                    // matches no root, so the descendants are searched and Roof is listed on its
                    // own.
                    var items = _allItems.Where(g => g.Description.ToLower().Contains(_searchTerm.ToLower())).ToList();

                    if (items.Count == 0)  {
                        foreach (var node in _allItems) {
                            Filter(items, node, _searchTerm);
                        }
                    }
                    
                    Items = new ObservableCollection<LayoutDto>(items);
                    
                }
                RaisePropertyChanged(() => SearchTerm);
                RaisePropertyChanged(() => Items);
            }
        }
        public ObservableCollection<LayoutDto> Items { get; set; } = new ObservableCollection<LayoutDto>();


        public LayoutViewModel(
                                IMvxNavigationService navigationService,
                                ILayoutService layoutService,
                                ILabelService labelService
                              )
        {
            _navigationService = navigationService;
            _layoutService = layoutService;
            _labelService = labelService;
        }

        public override void Prepare(CategoryDto parameter)
        {
            _category= parameter;
            // Labels load in the background and may arrive after Initialize, so their change is
            // raised when they arrive.
            MvxNotifyTask.Create(async () =>
            {
                Labels = await _labelService.Get().ConfigureAwait(false);
                await RaisePropertyChanged(() => Labels);
            });
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // A category with an empty Id passes null instead of its Layout, while any other
            // category restricts the tree to its Layout.
            _allItems = await _layoutService.GetAllAsTree(_category.Id != Guid.Empty? _category.Layout:null);
            Items = new ObservableCollection<LayoutDto>(_allItems);
            Initialized = true;
            await this.RaiseAllPropertiesChanged();
        }


        public IMvxAsyncCommand<LayoutDto> ItemSelectedCommand
        {
            get
            {
                return new MvxAsyncCommand<LayoutDto>(async (LayoutDto layout) =>
                {
                  
                    // A disabled layout ignores the tap and the view stays open.
                    if (!layout.Disabled)
                    {
                        await _navigationService.Close(this, layout);
                    }
                });
            }
        }

        public IMvxAsyncCommand Close
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    // Closes without passing a layout back.
                    await _navigationService.Close(this);
                });
            }

        }


        /// <summary>
        /// Adds each matching descendant of node at any depth, in depth-first order, with a parent
        /// added before its own children. The node itself is not tested, since the caller has
        /// already tested the roots. Children must be non-null on the node passed in, as the null
        /// check is made only before recursing into each child.
        /// </summary>
        private void Filter(List<LayoutDto> items, LayoutDto node, string searchTerm)
        {
            if (node.Children.Count == 0)
            {
                return;
            }

            foreach (var c in node.Children)
            {
                if (c.Description.ToLower().Contains(searchTerm.ToLower()))
                {
                    items.Add(c);
                }
                
                if (c.Children != null)
                {
                    Filter(items, c, searchTerm);
                }

            }
        }
    }
}
