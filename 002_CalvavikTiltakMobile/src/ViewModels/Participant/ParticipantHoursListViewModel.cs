/*
 * Lists a participant's registered hours in pages for infinite scrolling, limited to a date range
 * chosen by SelectedFilter. Initialize loads the first page with a cleared list. After that, the
 * collection's load-more hook calls GetItems again, which requests the page after the one stored
 * in _latestData. The shared _latestData and IsBusy state gate each request: nothing is fetched
 * while a request is running or once the server reports no further page. Each fetched HoursHours
 * entity is wrapped in an HoursRow for display.
 */
using Xamarin.Forms;
using Calvavik.Tiltak.Entities.Entities;
using System.Collections.Generic;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using System.Threading.Tasks;
using Calvavik.Tiltak.Mobile.Services;
using System.Net.Http;
using Xamarin.Forms.Extended;
using System.Linq;
using System;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    public class ParticipantHoursListViewModel : BaseViewModel
    {
        #region Fields

        private readonly GenericRestService<HoursHours> _service;
        private readonly ActorActor _actor;
        #endregion

        #region LatestData
        /// <summary>
        /// Last page returned by the service. Its CurrentPage and PageSize set up the next request,
        /// and its HasNext stops further loading. Null means the next request is for the first
        /// page.
        /// </summary>
        private PagedList<HoursHours> _latestData;
        #endregion

        #region Observable Properties

        private InfiniteScrollCollection<HoursRow> _hours;
        public InfiniteScrollCollection<HoursRow> Hours
        {
            get
            {
                return _hours;
            }
            set
            {
                _hours = value;
                // The hook is reattached on every assignment, so any collection put here keeps
                // loading more pages as the user scrolls, including the fresh one GetItems creates
                // when clearing. The collection appends the rows the hook returns.
                _hours.OnLoadMore = async () =>
                {
                    return await GetItems(false);
                };
                OnPropertyChanged(nameof(Hours));
            }
        }

        /// <summary>
        /// The setter only raises PropertyChanged. GetItems reads the value on each request, so a
        /// new range takes effect on the next load.
        /// </summary>
        private int _selectedFilter;
        public int SelectedFilter
        {
            get
            {
                return _selectedFilter;
            }
            set
            {
                _selectedFilter = value;
                OnPropertyChanged(nameof(SelectedFilter));
            }
        }
        #endregion

        public ParticipantHoursListViewModel(ActorActor actor, INavigation nav)
            : base(nav)
        {
            _service = new GenericRestService<HoursHours>(nav);
            _actor = actor;

            PageTitle = $"{_actor.Name} - Timer";

            // Initial
            Hours = new InfiniteScrollCollection<HoursRow>();
        }
        public async Task Initialize()
        {
            // With clearList set, GetItems first resets Hours and _latestData. This assignment
            // then replaces the list with the first page's rows.
            Hours = await GetItems(true);
        }

        private async Task<InfiniteScrollCollection<HoursRow>> GetItems(bool clearList)
        {
            var items = new InfiniteScrollCollection<HoursRow>();

            // Returns an empty batch when a request is already running, or when appending after
            // the last page reported no next page. A cleared load ignores HasNext.
            if (IsBusy || ((_latestData != null) && (!_latestData.HasNext) && (!clearList)))
            {
                return items;
            }

            if (clearList || Hours == null)
            {
                Hours = new InfiniteScrollCollection<HoursRow>();
                _latestData = null;
            }

            IsBusy = true;

            try
            {
                var filters = new Dictionary<string, string>();
                var filter = (HoursDateFilterType)SelectedFilter;
                var now = DateTime.Now;
                DateTime? from = null;
                DateTime? to = null;

                if (filter == HoursDateFilterType.LastMonth)
                {
                    // Previous month: on the 15th of March, for example, the first of March minus
                    // one day falls in February, and February's first and last days become the
                    // range.
                    from = now.FirstDayOfMonth().AddDays(-1).FirstDayOfMonth();
                    to = from.Value.LastDayOfMonth();
                }
                else if (filter == HoursDateFilterType.CurrentYear)
                {
                    // The current year has only a lower bound, so no "to" filter is sent.
                    from = new DateTime(now.Year, 1, 1);
                }
                else
                {
                    // Any other filter value falls back to the current month.
                    from = now.FirstDayOfMonth();
                    to = now.LastDayOfMonth();
                }

                if (from.HasValue)
                {
                    filters.Add("from", ParseDate(from.Value));
                }
                if (to.HasValue)
                {
                    filters.Add("to", ParseDate(to.Value));
                }

                // The first request sends only the default page size. Later requests ask for
                // CurrentPage + 1 at the page size the previous page used.
                var paginaion = _latestData != null ?
                    new ListPaginationMetadata { PageNumber = _latestData.CurrentPage + 1, PageSize = _latestData.PageSize } :
                    new ListPaginationMetadata { PageSize = Constants.DEFAULT_NUMBER_OF_RECORDS };

                var results = await _service.Get(paginaion,
                    new Query()
                        .AddWhere("AppliesForActorId", _actor.ActorId)
                        .AddInclude(nameof(HoursHours.HoursType)),
                    filters);

                // Sorting is newest first within this page only. Rows across pages keep the order
                // in which the pages arrived.
                foreach (var dt in results.OrderByDescending(e => e.HoursDate))
                {
                    items.Add(new HoursRow(dt));
                }

                // This is stored only after a successful call, so a failed request leaves the next
                // load asking for the same page again.
                _latestData = results;
            }
            catch
            {
            }
            finally
            {
                // Cleared in finally so that an exception cannot leave IsBusy set and block every
                // later load.
                IsBusy = false;
            }

            return items;
        }

        private string ParseDate(DateTime date)
        {
            var d = date.Date;
            // Month and day are not zero-padded, so 5 March gives year-3-5.
            return $"{d.Year}-{d.Month}-{d.Day}";
        }
    }

    /// <summary>
    /// Wraps one hours record together with a display date string that is computed on each read.
    /// </summary>
    public class HoursRow
    {
        public HoursHours Hours { get; set; }
        public string DateString => Hours.HoursDate.ParseDateString();

        public HoursRow(HoursHours h)
        {
            Hours = h;
        }
    }
}
