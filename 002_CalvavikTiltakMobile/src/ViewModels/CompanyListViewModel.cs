/*
 * Drives a paged company list with three loaded sources: the user's own companies, all companies,
 * and a free-text search. It also offers a derived view of companies that have an active placing.
 * Each source is an InfiniteScrollCollection whose OnLoadMore handler calls GetItems or
 * GetItemsBySearch. Those methods fetch the next page from GenericRestService, using the last
 * PagedList kept for that source as the cursor. VisibleCompanies is the list the view shows, and
 * GetCurrentObjectList picks it again whenever the filter, the search toggle or the search text
 * changes. IsBusy is shared by every load, so a load that starts while it is set returns an empty
 * collection.
 */
using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Models;
using Calvavik.Tiltak.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Extended;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Windows.Input;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class CompanyListViewModel : BaseViewModel
    {
        /// <summary>
        /// Base query for all companies and for search: actor type 3, placings included, ordered by
        /// Name.
        /// </summary>
        private Query _query;
        /// <summary>
        /// Last non-empty page loaded for the all-companies list; null means the next load starts
        /// at the first page.
        /// </summary>
        private PagedList<ActorDto> _latestData { get; set; }
        private InfiniteScrollCollection<CompanyListItemModel> _companies;

        public InfiniteScrollCollection<CompanyListItemModel> Companies
        {
            get => _companies;
            set
            {
                _companies = value;
                // Setting a new collection attaches this handler again, so a replacement keeps
                // paging with the all-companies cursor. An empty property name tells bindings that
                // every property changed.
                _companies.OnLoadMore = async () =>
                {
                    var x = await GetItems(false, CompanyFilterType.Other); 
                    return x;
                };
                OnPropertyChanged(string.Empty);
            }
        }

        private PagedList<ActorActor> _latestPlacingsData { get; set; }
        public InfiniteScrollCollection<CompanyListItemModel> PlacingsCompanies
        {
            // A new collection is built on every get by filtering Companies to entries with at
            // least one placing whose CcActiveNow is true, so it is a snapshot of what is loaded.
            get => new InfiniteScrollCollection<CompanyListItemModel>(Companies.Where(e => e.Actor.ProgramExternalPlacingPlacedAtActor.Where(pl => pl.CcActiveNow).Any()))
            {
                // Loads the next all-companies page, appends the whole page to Companies, and
                // returns only the matching items. A page of 20 with 3 active placings adds 20
                // items to Companies and 3 here.
                OnLoadMore = async () =>
                {
                    var t = await GetItems(false, CompanyFilterType.Other);
                    Companies.AddRange(t);
                    OnPropertyChanged(string.Empty);
                    return t.Where(e => e.Actor.ProgramExternalPlacingPlacedAtActor.Where(pl => pl.CcActiveNow).Any());
                }
            };
        }

        private PagedList<ActorDto> _latestMyData { get; set; }
        private InfiniteScrollCollection<CompanyListItemModel> _myCompanies;

        public InfiniteScrollCollection<CompanyListItemModel> MyCompanies
        {
            get => _myCompanies;
            set
            {
                _myCompanies = value;
                // Pages with the IsMine filter, which reads and writes _latestMyData.
                _myCompanies.OnLoadMore = async () =>
                {
                    return await GetItems(false, CompanyFilterType.IsMine);
                };
                OnPropertyChanged(string.Empty);
            }
        }

        private InfiniteScrollCollection<CompanyListItemModel> _companiesSearch;

        public InfiniteScrollCollection<CompanyListItemModel> CompaniesSearch
        {
            get => _companiesSearch;
            set
            {
                _companiesSearch = value;
                _companiesSearch.OnLoadMore = async () =>
                {
                    // Uses the text stored by SearchCommand, so later pages continue the last
                    // submitted search.
                    return await GetItemsBySearch(_searchString, false);
                };
                OnPropertyChanged(string.Empty);
            }
        }


        private InfiniteScrollCollection<CompanyListItemModel> _visibleCompanies;
        public InfiniteScrollCollection<CompanyListItemModel> VisibleCompanies { 
            get => _visibleCompanies;
            set
            {
                _visibleCompanies = value;
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Starts as IsMine, matching the constructor, which shows MyCompanies first.
        /// </summary>
        private CompanyFilterType _selectedFilter = CompanyFilterType.IsMine;
        /// <summary>
        /// Exposed as an int for binding. The setter swaps the visible list and starts the first
        /// load when the chosen list is empty and can load more.
        /// </summary>
        public int SelectedFilter
        {
            get => (int)_selectedFilter;
            set
            {
                _selectedFilter = (CompanyFilterType)value;
                VisibleCompanies = GetCurrentObjectList();
                OnPropertyChanged("");

                // LoadMoreAsync is not awaited, so the setter returns before the page arrives.
                if (VisibleCompanies.CanLoadMore && !VisibleCompanies.Any()) 
                    VisibleCompanies.LoadMoreAsync();
            }
        }

        /// <summary>
        /// Cursor for search pages; it is cleared when a new search starts.
        /// </summary>
        private PagedList<ActorDto> _latestSearchData { get; set; }
        private string _searchString = string.Empty;

        private bool _searchVisible;
        public bool SearchVisible
        {
            get => _searchVisible;
            set 
            { 
                _searchVisible = value;
                OnPropertyChanged("SearchVisible");
                OnPropertyChanged("SearchNotVisible");
            }
        }

        public bool SearchNotVisible { get => !SearchVisible; }


        private ICommand _searchOnClicked;
        public ICommand SearchOnClicked
        {
            // Toggling swaps the visible list between CompaniesSearch and the filter's list. The
            // focus command runs only when the search is opened.
            get => _searchOnClicked ?? (_searchOnClicked = new Command(() =>
            {
                SearchVisible = !SearchVisible;
                VisibleCompanies = GetCurrentObjectList();

                if (SearchVisible && FocusSearchBarOnToggle != null)
                    FocusSearchBarOnToggle.Execute(null);
            }));
        }

        /// <summary>
        /// Set by the view; when it is null, opening the search does not focus anything.
        /// </summary>
        public ICommand FocusSearchBarOnToggle { get; set; }

        private ICommand _searchCommand;
        public ICommand SearchCommand
        {
            // Loads the first page with clearList true, which resets the search cursor. The result
            // then replaces CompaniesSearch, which attaches its handler, and becomes visible.
            // Empty text yields an empty list.
            get => _searchCommand ?? (_searchCommand = new Command<string>(async (text) => {
                _searchString = text;
                CompaniesSearch = await GetItemsBySearch(_searchString, true);
                VisibleCompanies = CompaniesSearch;
            }));
        }

        /// <summary>
        /// The collections are assigned through their setters so each one gets its load handler.
        /// Only MyCompanies starts loading, without being awaited.
        /// </summary>
        public CompanyListViewModel(INavigation nav) : base(nav)
        {
            PageTitle = "Firmaregister";
            _query = new Query()
                .AddWhere("SystemActorTypeId", 3)
                .AddInclude(nameof(ActorDto.ProgramExternalPlacingPlacedAtActor))
                .SetOrder("Name", true);

            Companies = new InfiniteScrollCollection<CompanyListItemModel>();

            CompaniesSearch = new InfiniteScrollCollection<CompanyListItemModel>();

            MyCompanies = new InfiniteScrollCollection<CompanyListItemModel>();
            MyCompanies.LoadMoreAsync();
            VisibleCompanies = MyCompanies;
        }

        /// <summary>
        /// Returns one page as a new collection. The scroll collection appends it, or SearchCommand
        /// uses it as the whole list. The next page number is CurrentPage + 1 with the same size:
        /// after page 2 of 20, it asks for page 3 of 20.
        /// </summary>
        public async Task<InfiniteScrollCollection<CompanyListItemModel>> GetItemsBySearch(string searchStr, bool clearList)
        {
            var items = new InfiniteScrollCollection<CompanyListItemModel>();
            // Nothing is fetched while busy, for empty text, or once the last page is reached,
            // unless clearList starts over.
            if (IsBusy || string.IsNullOrEmpty(searchStr) || (_latestSearchData != null && !_latestSearchData.HasNext && !clearList))
                return items;

            // The reset goes through the CompaniesSearch setter, so the fresh collection also gets
            // a load handler.
            if (clearList || Companies == null)
            {
                CompaniesSearch = new InfiniteScrollCollection<CompanyListItemModel>();
                _latestSearchData = null;
            }

            try
            {
                IsBusy = true;

                var paging = _latestSearchData != null ? new ListPaginationMetadata() { PageNumber = _latestSearchData.CurrentPage + 1, PageSize = _latestSearchData.PageSize }
                    : new ListPaginationMetadata() { PageSize = Constants.DEFAULT_NUMBER_OF_RECORDS };

                var paramDict = new Dictionary<string, string>()
                {
                    { "search", searchStr }
                };
                // The text goes as the "search" parameter together with the base query's filter,
                // include and order.
                PagedList<ActorDto> data = await new GenericRestService<ActorDto>(Navigation).Get(paging, _query, paramDict);

                // An empty page leaves the cursor unchanged, so the next call asks for the same
                // page number again.
                if (data.Any())
                {
                    // Ordered by Name within the page only.
                    foreach (var companyListItemDto in data.OrderBy(e => e.Name))
                    {
                        items.Add(new CompanyListItemModel(companyListItemDto, true));
                    }

                    _latestSearchData = data;
                }
            }
            catch (Exception ex)
            {
                // The exception is written to debug output and swallowed. The caller gets the
                // items collected so far, usually none.
                Debug.WriteLine("Exception: " + ex.Message);
            }
            finally
            {
                IsBusy = false;
            }
            return items;
        }


        /// <summary>
        /// Same paging as GetItemsBySearch, but the cursor is chosen by the filter passed in, not
        /// by the one selected in the view.
        /// </summary>
        public async Task<InfiniteScrollCollection<CompanyListItemModel>> GetItems(bool clearList, CompanyFilterType filter)
        {
            var items = new InfiniteScrollCollection<CompanyListItemModel>();
            var listObj = GetCurrentObjectList();
            // With SearchVisible true, this returns _latestSearchData, which GetItems does not
            // write: SetCurrentPagedList ignores search mode and writes the cursor of the filter
            // passed in.
            var listPaged = GetCurrentPagedList(filter);

            // An exhausted cursor returns an empty collection unless clearList restarts from page
            // one.
            if (IsBusy || (listPaged != null && !listPaged.HasNext && !clearList))
                return items;

            if (clearList || listObj == null)
            {
                listObj = new InfiniteScrollCollection<CompanyListItemModel>();
                listPaged = null;
                // Clearing the stored cursor makes the next successful page the first one for this
                // filter.
                SetCurrentPagedList(null, filter);
            }

            try
            {
                IsBusy = true;

                var paging = listPaged != null ? new ListPaginationMetadata() { PageNumber = listPaged.CurrentPage + 1, PageSize = listPaged.PageSize }
                    : new ListPaginationMetadata() { PageSize = Constants.DEFAULT_NUMBER_OF_RECORDS };

                Query q = null;
                switch (filter)
                {
                    case CompanyFilterType.Other:
                    case CompanyFilterType.HasExternallyPlacedActor:
                        q = _query;
                        break;
                    // Limits results to companies whose ResponsibleActor is the current actor. If
                    // CurrentActorId has no value, .Value throws inside the try and the call
                    // returns an empty collection.
                    case CompanyFilterType.IsMine:
                        q = new Query()
                                .AddWhere("SystemActorTypeId", 3)
                                .AddWhere(nameof(ActorDto.ResponsibleActor), ApplicationStore.CurrentActorId.Value)
                                .SetOrder("Name", true);
                        break;
                }

                PagedList<ActorDto> data = await new GenericRestService<ActorDto>(Navigation).Get(paging, q, null);

                if (data.Any())
                {
                    foreach (var companyListItemDto in data.OrderBy(e => e.Name))
                    {
                        items.Add(new CompanyListItemModel(companyListItemDto, true));
                    }

                    // Only a non-empty page moves the cursor forward.
                    SetCurrentPagedList(data, filter);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Exception: " + ex.Message);
            }
            finally
            {
                IsBusy = false;
            }
            return items;
        }

        /// <summary>
        /// async void: callers cannot await completion, and the call does nothing while another
        /// load is running.
        /// </summary>
        public async void Refresh()
        {
            if (IsBusy)
                return;

            // Replaces Companies, which through the setter attaches a fresh OnLoadMore handler,
            // and shows it again when it is the visible list.
            Companies = await GetItems(true, CompanyFilterType.Other);
            VisibleCompanies = GetCurrentObjectList();
        }

        /// <summary>
        /// In search mode, the search cursor is returned whatever the filter. Unknown filters fall
        /// back to the all-companies cursor.
        /// </summary>
        private PagedList<ActorDto> GetCurrentPagedList(CompanyFilterType filter)
        {
            if (SearchVisible)
            {
                return _latestSearchData;
            }

            switch (filter)
            {
                case CompanyFilterType.Other:
                case CompanyFilterType.HasExternallyPlacedActor:
                    return _latestData;
                case CompanyFilterType.IsMine:
                    return _latestMyData;
                default:
                    return _latestData;
            }
        }

        /// <summary>
        /// Search results never pass through here, and unknown filters store nothing.
        /// </summary>
        private void SetCurrentPagedList(PagedList<ActorDto> data, CompanyFilterType filter)
        {
            switch (filter)
            {
                case CompanyFilterType.Other:
                case CompanyFilterType.HasExternallyPlacedActor:
                    _latestData = data;
                    break;
                case CompanyFilterType.IsMine:
                    _latestMyData = data;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Search mode takes precedence over the filter. HasExternallyPlacedActor yields a newly
        /// built PlacingsCompanies on each call, and unknown values show Companies.
        /// </summary>
        private InfiniteScrollCollection<CompanyListItemModel> GetCurrentObjectList()
        {
            if (SearchVisible)
            {
                return CompaniesSearch;
            }

            switch ((CompanyFilterType)SelectedFilter)
            {
                case CompanyFilterType.HasExternallyPlacedActor:
                    return PlacingsCompanies;
                case CompanyFilterType.IsMine:
                    return MyCompanies;
                default:
                    return Companies;
            }
        }
    }
}
