/*
 * Lists the user's participants by name in an infinite-scroll collection. Initialize loads the
 * first page and sets IsInitialized. Further pages come through the collection's OnLoadMore, which
 * calls GetItems(false) and continues from _latestData. SelectedFilter sets the _showAll flag, and
 * every later request sends its inverse to GetParticipants.
 */
using Calvavik.Tiltak.Entities.Dto;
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
    public class ParticipantListViewModel : BaseViewModel
    {
        private readonly ActorService _actorService;

        public bool IsInitialized = false;
        private bool _showAll;

        private int _selectedFilter;
        /// <summary>
        /// Filter 0 clears _showAll, and any positive value sets it. The setter only raises a
        /// change notification. The new flag takes effect with the next GetItems call.
        /// </summary>
        public int SelectedFilter
        {
            get => _selectedFilter;
            set
            {
                if (_selectedFilter != value)
                {
                    _showAll = (value > 0);
                    OnPropertyChanged(nameof(Participants));
                }
                _selectedFilter = value;
            }
        }

        /// <summary>
        /// Last non-empty page received. It is null until one arrives, and it decides the next page
        /// number and whether more pages exist.
        /// </summary>
        private PagedList<ParticipantDto> _latestData;

        private InfiniteScrollCollection<ActorListRow> _participants;
        public InfiniteScrollCollection<ActorListRow> Participants
        {
            get => _participants;
            set
            {
                _participants = value;
                // Wired on every assignment, so a replacement collection keeps loading further
                // pages.
                _participants.OnLoadMore = async () =>
                {
                    var items = await GetItems(false);
                    return items;
                };
                OnPropertyChanged(nameof(Participants));
            }
        }

        public ParticipantListViewModel(INavigation nav) : base(nav)
        {
            _actorService = new ActorService(nav);

            PageTitle = "Mine jobbsøkere";

            Participants = new InfiniteScrollCollection<ActorListRow>();
        }

        public async Task<InfiniteScrollCollection<ActorListRow>> GetItems(bool clearList)
        {
            var items = new InfiniteScrollCollection<ActorListRow>();
            // Skips the request while another is running. It also skips when the last page
            // reported no next page, unless the list is being cleared.
            if (IsBusy || _latestData != null && !_latestData.HasNext && !clearList)
            {
                return items;
            }

            if (clearList || Participants == null)
            {
                Participants = new InfiniteScrollCollection<ActorListRow>();
                _latestData = null;
            }

            try
            {
                IsBusy = true;
                var meta = _latestData != null
                    ? new ListPaginationMetadata { PageNumber = _latestData.CurrentPage + 1, PageSize = _latestData.PageSize }
                    : new ListPaginationMetadata { PageSize = Constants.DEFAULT_NUMBER_OF_RECORDS };

                // Filter 0 sends true here, and any positive filter sends false.
                var pl = await _actorService.GetParticipants(meta, new Query().SetOrder(nameof(ActorDto.Name), true), !_showAll);

                // An empty page leaves _latestData as it was. On the first load, this means the
                // next request again asks for the first page.
                if (pl.Any())
                {
                    // Each page is sorted by name again here, within the page only.
                    foreach (var j in pl.OrderBy(e => e.Name))
                    {
                        items.Add(new ActorListRow(j));
                    }

                    _latestData = pl;
                }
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

        /// <summary>
        /// Not awaited by callers. IsInitialized becomes true only after the first page has been
        /// assigned, even if the request failed.
        /// </summary>
        public async void Initialize()
        {
            Participants = await GetItems(true);
            IsInitialized = true;
        }

        /// <summary>
        /// Row for one participant, carrying one phone number to show.
        /// </summary>
        public class ActorListRow
        {
            public ParticipantDto Actor { get; set; }
            public string Phone { get; set; }

            public ActorListRow(ParticipantDto actor)
            {
                Actor = actor;

                // A mobile number is preferred, then the other phone number, then an empty string.
                // For example, an empty Mobile and a Phone of "12345678" give "12345678".
                if (!string.IsNullOrEmpty(Actor.Mobile))
                {
                    Phone = Actor.Mobile;
                }
                else if (!string.IsNullOrEmpty(Actor.Phone))
                {
                    Phone = Actor.Phone;
                }
                else
                {
                    Phone = string.Empty;
                }
            }
        }
    }
}
