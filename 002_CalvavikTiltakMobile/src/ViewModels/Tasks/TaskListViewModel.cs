/*
 * Lists the user's unperformed task assignments page by page for an infinite-scroll view,
 * optionally limited to the current or next week. Init loads the first page and assigns it to
 * Tasks. After that, the collection's OnLoadMore calls GetItems(false) to request the page after
 * the last one received. _latestData remembers that page's number, its size and whether more pages
 * exist. Each request includes the related task, actor and collection, filters on Performed being
 * false, orders by deadline, and sends from and to dates taken from the selected filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;

using Xamarin.Forms;
using Xamarin.Forms.Extended;

namespace Calvavik.Tiltak.Mobile.ViewModels.Tasks
{
    public class TaskListViewModel: BaseViewModel
    {
        #region Fields

        private readonly GenericRestService<TaskActorDto> _service;

        /// <summary>
        /// Holds the last non-empty page returned by the server. It is null before the first
        /// successful load and after a reset, and it sets both the next page number and the stop
        /// condition.
        /// </summary>
        private PagedList<TaskActorDto> _latestData = null;
        private InfiniteScrollCollection<TaskRow> _tasks = null;
        public InfiniteScrollCollection<TaskRow> Tasks
        {
            get
            {
                // With nothing assigned, each read returns a new collection with the load hook
                // attached, and that collection is not stored; only the setter keeps one.
                if(_tasks == null)
                {
                    return new InfiniteScrollCollection<TaskRow>
                    {
                        OnLoadMore = async () => await GetItems(false)
                    };
                }
                else
                {
                    return _tasks;
                }
            }
            set
            {
                _tasks = value;
                // The load-more hook is attached to every collection assigned here, including the
                // one Init takes from GetItems.
                _tasks.OnLoadMore = async () => await GetItems(false);
                OnPropertyChanged(nameof(Tasks));
            }
        }

        private TaskFilter _selectedFilter;
        /// <summary>
        /// Stored as a TaskFilter and exposed as its int value. Changing it only raises a
        /// notification; the new filter applies to the next request.
        /// </summary>
        public int SelectedFilter
        {
            get { return (int)_selectedFilter; }
            set
            {
                _selectedFilter = (TaskFilter)value;
                OnPropertyChanged(nameof(SelectedFilter));
            }
        }        

        #endregion Fields

        #region Constructor
        public TaskListViewModel(INavigation nav): base(nav)
        {
            PageTitle = "Oppgaver";
            _service = new GenericRestService<TaskActorDto>(Navigation);
        }

        #endregion Constructor

        #region Methods

        public async void Init()
        {
            Tasks = await GetItems(true);
        }

        /// <summary>
        /// Rows are returned to the caller and are not added to Tasks here.
        /// </summary>
        public async Task<InfiniteScrollCollection<TaskRow>> GetItems(bool clearList)
        {
            InfiniteScrollCollection<TaskRow> items = new InfiniteScrollCollection<TaskRow>();
            // Returns an empty collection without making a request when a load is running, or when
            // the last page reported no next page and this call is not a reset.
            if(IsBusy || (_latestData != null && !_latestData.HasNext && !clearList))
            {
                return items;
            }

            // A reset replaces Tasks and forgets _latestData, so paging starts again from the
            // first request.
            if(clearList || this.Tasks == null)
            {
                this.Tasks = new InfiniteScrollCollection<TaskRow>();
                _latestData = null;
            }

            try
            {
                IsBusy = true;
                ListPaginationMetadata pagination;
                // For example, if the last page was CurrentPage 2 with PageSize 20, the request is
                // for page 3 with size 20. The first request sets only PageSize and leaves
                // PageNumber at its default.
                if(_latestData != null)
                {
                    pagination = new ListPaginationMetadata
                    {
                        PageNumber = _latestData.CurrentPage + 1,
                        PageSize = _latestData.PageSize
                    };
                }
                else
                {
                    pagination = new ListPaginationMetadata
                    {
                        PageSize = Constants.DEFAULT_NUMBER_OF_RECORDS
                    };
                }
                var query = new Query();
                query.AddInclude(nameof(TaskActorDto.Task));
                query.AddInclude(nameof(TaskActorDto.Actor));
                query.AddInclude(nameof(TaskActorDto.TaskCollection));
                query.AddWhere(nameof(TaskActorDto.Performed), false);
                query.SetOrder(nameof(TaskActorDto.Deadline), true);

                var currentDateFilter = GetDateCurrentDateFilter();  

                PagedList<TaskActorDto> list = await _service.Get(pagination, query, currentDateFilter);
                if(list != null && list.Any())
                {
                    // Reorders the page locally. OrderBy on HasValue puts tasks without a deadline
                    // first, because false sorts before true, and the rest follow by earliest
                    // deadline. For example, deadlines {none, day 10, day 3} come out as none, day
                    // 3, day 10.
                    foreach (TaskActorDto t in list.OrderBy(e => e.Deadline.HasValue).ThenBy(e => e.Deadline ?? DateTime.MinValue))
                    {
                        items.Add(new TaskRow(t));
                    }
                    // Only a non-empty page replaces _latestData. An empty result keeps the
                    // earlier metadata, including its HasNext.
                    _latestData = list;
                }
            }
            catch(Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }

            return items;
        }

        /// <summary>
        /// Filter values other than CurrentWeek and NextWeek add no entries, so the request has no
        /// date bounds. For CurrentWeek, the range runs from the week's first day as given by
        /// FirstDayOfWeek to six days later. NextWeek shifts both ends by seven days.
        /// </summary>
        private Dictionary<string, string> GetDateCurrentDateFilter()
        {
            var dateFilter = new Dictionary<string, string>();

            DateTime? weekStart = null;
            DateTime? weekEnd = null;
            switch (_selectedFilter)
            {
                case TaskFilter.CurrentWeek:
                    {
                        weekStart = DateTime.Now.FirstDayOfWeek();
                        weekEnd = weekStart.Value.AddDays(6);
                        break;
                    }
                case TaskFilter.NextWeek:
                    {
                        weekStart = DateTime.Now.FirstDayOfWeek().AddDays(7);
                        weekEnd = weekStart.Value.AddDays(6);
                        break;
                    }
            }

            if(weekStart != null)
            {
                dateFilter.Add("from", ParseDate(weekStart.Value));
            }

            if(weekEnd != null)
            {
                dateFilter.Add("to", ParseDate(weekEnd.Value));
            }

            return dateFilter;
        }

        /// <summary>
        /// No zero padding is applied: month 3, day 5 becomes "yyyy-3-5" with the year in front,
        /// not "-03-05".
        /// </summary>
        private string ParseDate(DateTime date)
        {
            DateTime d = date.Date;
            return $"{d.Year}-{d.Month}-{d.Day}";
        }
        #endregion Methods
    }

    /// <summary>
    /// Wraps one TaskActorDto as a list row, with its deadline formatted with the flag set to
    /// false.
    /// </summary>
    public class TaskRow
    {
        public TaskActorDto Task
        {
            get; set;
        }

        public string Deadline => DateTimeExtensions.ParseDateString(Task.Deadline, false);

        public TaskRow(TaskActorDto t)
        {
            Task = t;
        }
    }
}
