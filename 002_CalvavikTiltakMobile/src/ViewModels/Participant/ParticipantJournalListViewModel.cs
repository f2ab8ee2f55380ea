/*
 * Pages one actor's journal entries into an infinite-scroll list. Initialize loads the first page.
 * After that, the collection's OnLoadMore calls GetItems(false), which requests the page after the
 * one stored in _latestData. A reload with clearList starts again from the first page.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Extended;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    public class ParticipantJournalListViewModel : BaseViewModel
    {
        private readonly GenericRestService<JournalJournal> _journalService;
        private Entities.Entities.ActorActor _actor;
        /// <summary>
        /// Last page received. It is used to work out the next page number and whether more pages
        /// exist. It is null before the first load.
        /// </summary>
        private PagedList<JournalJournal> _latestData;

        private InfiniteScrollCollection<JournalRow> _journals;
        public InfiniteScrollCollection<JournalRow> Journals
        {
            get => _journals;
            set
            {
                _journals = value;
                // Each new collection is hooked up again here. Without this, a collection swapped
                // in by Initialize or a clearList call would never request more pages.
                _journals.OnLoadMore = async () =>
                {
                    var items = await GetItems(false);
                    return items;
                };
                OnPropertyChanged(nameof(Journals));
            }
        }

        public ParticipantJournalListViewModel(Entities.Entities.ActorActor actor, INavigation nav) : base(nav)
        {
            _journalService = new GenericRestService<JournalJournal>(nav);
            _actor = actor;

            PageTitle = "Journal";

            Journals = new InfiniteScrollCollection<JournalRow>();
        }

        public async Task<InfiniteScrollCollection<JournalRow>> GetItems(bool clearList)
        {
            var items = new InfiniteScrollCollection<JournalRow>();
            // Returns an empty batch while a request is running, or when the last page reported no
            // next page. A clearList call skips that second check.
            if (IsBusy || _latestData != null && !_latestData.HasNext && !clearList)
            {
                return items;
            }

            if (clearList || Journals == null)
            {
                Journals = new InfiniteScrollCollection<JournalRow>();
                _latestData = null;
            }

            IsBusy = true;

            try
            {
                // After page 2 of size 20, this requests page 3 of size 20. With no page stored,
                // it requests the default size.
                var meta = _latestData != null
                    ? new ListPaginationMetadata { PageNumber = _latestData.CurrentPage + 1, PageSize = _latestData.PageSize }
                    : new ListPaginationMetadata { PageSize = Constants.DEFAULT_NUMBER_OF_RECORDS };

                var pl = await _journalService.Get(meta,
                    new Query().AddWhere("AppliesForActorId", _actor.ActorId).AddInclude("JournalType"));

                // Sorting is newest first, applied within this page only, not across pages.
                foreach (var j in pl.OrderByDescending(e => e.JournalDate))
                {
                    items.Add(new JournalRow(j));
                }

                // Stored only when the request succeeds. After a failure, the next load asks for
                // the same page again.
                _latestData = pl;
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }

            return items;
        }

        public async Task Initialize()
        {
            // GetItems(true) sets Journals to an empty collection. This line then replaces it with
            // the fetched first page.
            Journals = await GetItems(true);
        }
    }

    public class JournalRow
    {
        public JournalJournal Journal { get; set; }

        /// <summary>
        /// Shows "-" for an entry without a date.
        /// </summary>
        public string DateString => Journal.JournalDate != null ? Journal.JournalDate.ParseDateString() : "-";

        public JournalRow(JournalJournal j)
        {
            Journal = j;
        }
    }
}
