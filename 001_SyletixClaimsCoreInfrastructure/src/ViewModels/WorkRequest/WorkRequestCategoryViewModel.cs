/*
 * Lets the user pick a category from a list handed in by Prepare, with a search term that filters
 * it. Selecting an item either opens its link in the browser or, for a category that is not a
 * container, closes the picker. In that second case it loads the full category by Id through the
 * category service and returns it wrapped in a DialogResultDto. Prepare must run before SearchTerm
 * is set, since filtering reads the stored list.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    public class WorkRequestCategoryViewModel : BaseViewModel<IList<CategoryDto>, DialogResultDto<CategoryDto>>
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly ICategoryService _categoryService;

        private IList<CategoryDto> _allItems;

        public ObservableCollection<CategoryDto> Items { get; set; } = new ObservableCollection<CategoryDto>();

        string _searchTerm;
        public string SearchTerm
        {
            get => _searchTerm;
            set
            {
                _searchTerm = value;
                // An empty term restores the full top-level list.
                if (string.IsNullOrEmpty(_searchTerm))
                {
                    Items = new ObservableCollection<CategoryDto>(_allItems);
                }
                else
                {
                    // Matching ignores case and first checks only the top-level items.
                    var items = _allItems.Where(g => g.Description.ToLower().Contains(_searchTerm.ToLower())).ToList();
                    // Only when no top-level item matches are the children searched, and matches
                    // at any depth go into one flat list. For example, searching "leak" with no
                    // top-level match but a child "Pipe leak" under "Plumbing" shows just "Pipe
                    // leak".
                    if (items.Count == 0)
                    {
                        {
                            foreach (var item in _allItems)
                            {
                                Filter(items, item, _searchTerm);
                            }
                        }
                    }

                    Items = new ObservableCollection<CategoryDto>(items);
                }

                RaisePropertyChanged(() => SearchTerm);
                RaisePropertyChanged(() => Items);
            }
        }

        public WorkRequestCategoryViewModel(IMvxNavigationService navigationService, ICategoryService categoryService)
        {
            _navigationService = navigationService;
            _categoryService = categoryService;
        }

        public override void Prepare(IList<CategoryDto> parameter)
        {
            _allItems = parameter;
            Items = new ObservableCollection<CategoryDto>(_allItems);
        }

        public IMvxAsyncCommand<CategoryDto> ItemSelectedCommand => new MvxAsyncCommand<CategoryDto>(async category =>
        {
            // A link item with a non-empty Link opens in the browser and the picker stays open. A
            // container that is not a link does nothing when selected.
            if (category.IsLink && !string.IsNullOrEmpty(category.Link))
            {
                await Browser.OpenAsync(category.Link);
            }
            else if (!category.IsContainer)
            {
                await _navigationService.Close(this, new DialogResultDto<CategoryDto>() { Result = await _categoryService.GetById(category.Id) });
            }
        });

        public IMvxAsyncCommand<CategoryDto> ShowDescriptionCommand => new MvxAsyncCommand<CategoryDto>(async category =>
        {
            await UserDialogs.Instance.AlertAsync(category.Description);
        });

        public IMvxAsyncCommand Close => new MvxAsyncCommand(async () => await _navigationService.Close(this));

        private void Filter(List<CategoryDto> items, CategoryDto node, string searchTerm)
        {
            // A node with no children ends this branch of the recursion.
            if (node.Children == null || node.Children.Count == 0)
            {
                return;
            }

            foreach (var item in node.Children)
            {
                if (item.Description.ToLower().Contains(searchTerm.ToLower()))
                {
                    items.Add(item);
                }

                if (item.Children != null)
                {
                    Filter(items, item, searchTerm);
                }
            }
        }
    }
}
