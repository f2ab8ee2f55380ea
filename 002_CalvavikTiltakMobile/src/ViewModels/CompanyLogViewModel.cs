/*
 * Shows a company's interaction log as an infinitely scrolling list, loaded one server page at a
 * time. The Logs setter wires the collection's load-more callback to GetItems. GetItems uses the
 * last received page, _latestData, to request the next one and stops once that page reports no
 * next page. Refresh passes clearList to start again from the first page, and IsBusy keeps loads
 * from overlapping.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Extended;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class CompanyLogViewModel : BaseViewModel
    {
        private readonly GenericRestService<ActorInteractionLog> _service;

        private readonly int _companyId;

        private InfiniteScrollCollection<ActorInteractionLog> _logs;


        /// <summary>
        /// The last non-empty page received; its CurrentPage, PageSize and HasNext drive the next
        /// request. Null means the next request starts from the first page.
        /// </summary>
        private PagedList<ActorInteractionLog> _latestData { get; set; }

        public InfiniteScrollCollection<ActorInteractionLog> Logs
        {
            get => _logs;
            set
            {
                _logs = value;
                // Set on every assignment, so the collection built by Refresh also loads more
                // pages on scroll.
                _logs.OnLoadMore = async () =>
                {
                    var items = await GetItems();

                    return items;
                };
                OnPropertyChanged("Logs");
            }
        }

        public CompanyLogViewModel(int companyId, INavigation nav) : base(nav)
        {
            _service = new GenericRestService<ActorInteractionLog>(nav);
            _companyId = companyId;

            PageTitle = "Hendelseslogg";

            Logs = new InfiniteScrollCollection<ActorInteractionLog>();

            // Starts the first page load; the constructor does not wait for it.
            Logs.LoadMoreAsync();
        }

        public async Task<InfiniteScrollCollection<ActorInteractionLog>> GetItems(bool clearList = false)
        {
            var output = new InfiniteScrollCollection<ActorInteractionLog>();

            // If this is busy, or if the latest data received has no next page and this isn't clearing the list - abort.
            if (IsBusy || (_latestData != null && !_latestData.HasNext && !clearList))
            {
                return output;
            }

            if (clearList || Logs == null)
            {
                Logs = new InfiniteScrollCollection<ActorInteractionLog>();
                _latestData = null;
            }

            IsBusy = true;

            try
            {
                ListPaginationMetadata paginationMetadata;

                // For example, after page 1 with a page size of 20, the next request asks for page
                // 2 with size 20. The first request sends only the default size.
                if (_latestData != null)
                {
                    paginationMetadata = new ListPaginationMetadata
                    {
                        PageNumber = _latestData.CurrentPage + 1,
                        PageSize = _latestData.PageSize
                    };
                }
                else
                {
                    paginationMetadata = new ListPaginationMetadata
                    {
                        PageSize = Constants.DEFAULT_NUMBER_OF_RECORDS
                    };
                }

                var items = await _service.Get(
                    paginationMetadata,
                    GetQuery(_companyId)
                );

                if (items.Any())
                {
                    // Sorted newest first within this page only, while pages are appended in
                    // server order.
                    foreach (var item in items.OrderByDescending(e => e.PerformedDate))
                    {
                        output.Add(item);
                    }

                    // An empty page leaves _latestData unchanged, so the next scroll asks for the
                    // same page number again.
                    _latestData = items;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Rows already shown count too, so a later empty page keeps the list marked as
                // having data.
                HasData = output.Any() || Logs.Any();
                HasNoData = !HasData;
                IsBusy = false;
            }

            return output;
        }

        public async void Refresh()
        {
            if (IsBusy)
            {
                return;
            }

            // GetItems clears Logs and returns the first page, which then replaces Logs. The
            // setter attaches the load-more callback again.
            Logs = await GetItems(true);
        }

        private Query GetQuery(int companyId)
        {
            var query = new Query();

            // Fetches only this company's entries, with the log type and participant included for
            // the list rows.
            query.AddWhere("CompanyId", companyId);
            query.AddInclude("InteractionLogType");
            query.AddInclude("Participant");

            return query;
        }
    }
}
