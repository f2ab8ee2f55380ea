/*
 * Loads one actor's absences from a REST service, page by page, into an infinite-scroll
 * collection. The results are limited to the current or the previous calendar year, as
 * SelectedFilter chooses. Initialize fetches the first page and assigns it to Absence. The Absence
 * setter hooks the collection's load-more to GetItems(false), which asks for the page after the
 * one held in _latestData. IsBusy keeps two loads from overlapping, and _latestData carries the
 * paging state from one call to the next.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Extended;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvavik.Tiltak.Mobile.Views.Participant;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
	public class ParticipantAbsenceListViewModel : BaseViewModel
	{
        public enum AbsenceFilter
        {
            ThisYear,
            LastYear
        }

        private readonly GenericRestService<AbsenceAbsence> _absenceService;
        private int _actorId;

        private InfiniteScrollCollection<AbsenceRow> _absence;
        public InfiniteScrollCollection<AbsenceRow> Absence
        {
            get { return _absence; }
            set
            {
                _absence = value;
                // Every collection assigned here gets its own hook, so replacing Absence keeps
                // load-more working; the rows GetItems returns are handed back through this
                // callback.
                _absence.OnLoadMore = async () =>
                     await GetItems(false);
                OnPropertyChanged();
            }
        }

        private int _selectedFilter;

        /// <summary>
        /// Holds an AbsenceFilter value as an int. Any value other than ThisYear is treated as last
        /// year, and changing it does not reload anything by itself.
        /// </summary>
        public int SelectedFilter
        {
            get { return _selectedFilter; }
            set
            {
                _selectedFilter = value;
                OnPropertyChanged();
            }
        }

		public ParticipantAbsenceListViewModel(int actorId, INavigation nav) : base(nav)
		{
            _absenceService = new GenericRestService<AbsenceAbsence>(nav);
            
            _actorId = actorId;
            PageTitle = "Fravær";

            Absence = new InfiniteScrollCollection<AbsenceRow>();
        }
        
        /// <summary>
        /// Paging state of the last page received; null means the next request asks for the first
        /// page.
        /// </summary>
        private PagedList<AbsenceAbsence> _latestData = null;

        public async Task Initialize()
        {
            Absence = await GetItems(true);
        }

        public async Task<InfiniteScrollCollection<AbsenceRow>> GetItems(bool clearList)
        {
            var items = new InfiniteScrollCollection<AbsenceRow>();

            // Returns an empty collection when a load is already running, or when a non-clearing
            // load follows a page that has no next page.
            if (IsBusy || _latestData != null && !_latestData.HasNext && !clearList)
                return items;

            // Clearing resets paging so the request starts again from the first page.
            if (clearList || Absence == null)
            {
                Absence = new InfiniteScrollCollection<AbsenceRow>();
                _latestData = null;
            }

            try
            {
                IsBusy = true;

                DateTime today = DateTime.Now;
                DateTime fromStartDate;
                DateTime fromEndDate;

                // If the current year is Y, ThisYear asks for Y-1-1 to Y-12-31, and LastYear asks
                // for the same range in Y-1.
                if (SelectedFilter == (int)AbsenceFilter.ThisYear)
                {
                    fromStartDate = new DateTime(today.Year, 1, 1);
                    fromEndDate = new DateTime(today.Year, 12, 31);
                } 
                else
                {
                    fromStartDate = new DateTime(today.Year - 1, 1, 1);
                    fromEndDate = new DateTime(today.Year - 1, 12, 31);
                }

                ListPaginationMetadata paginationMetadata;

                // After the first page, asks for the next page number with the previous page size,
                // e.g. page 2 after page 1; otherwise only the default size is sent.
                if (_latestData != null)
                    paginationMetadata = new ListPaginationMetadata { PageNumber = _latestData.CurrentPage + 1, PageSize = _latestData.PageSize };
                else
                    paginationMetadata = new ListPaginationMetadata { PageSize = Constants.DEFAULT_NUMBER_OF_RECORDS };

                Dictionary<string, string> appendQs = new Dictionary<string, string>()
                {
                    { "from", ParseDate(fromStartDate) },
                    { "to", ParseDate(fromEndDate) }
                };

                var response = await _absenceService.Get(paginationMetadata, new Helpers.Query()
                .AddWhere("ActorId", _actorId)
                .AddInclude("AbsenceType"), appendQs);

                // Rows are sorted newest start first within each page only; the order across pages
                // follows the server.
                foreach (var r in response.OrderByDescending(e => e.StartDateTime))
                        items.Add(new AbsenceRow(r));

                // Stored only after a successful request. A failed request leaves the earlier
                // paging state unchanged, the exception is swallowed, and the caller gets the rows
                // added so far.
                _latestData = response;
            }
            catch (Exception) { }
            finally { IsBusy = false; }

            return items;
        }

        /// <summary>
        /// Formats without zero padding: 5 March of year Y gives "Y-3-5".
        /// </summary>
        private string ParseDate(DateTime date)
        {
            var ctx = date.Date;
            return $"{ctx.Year}-{ctx.Month}-{ctx.Day}";
        }
    }
}
