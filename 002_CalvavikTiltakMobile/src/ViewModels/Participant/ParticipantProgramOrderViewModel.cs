/*
 * Shows one actor's program order and its internal and external placings. The constructor starts
 * Initialize without awaiting it. Initialize fetches the actor with its orders, picks one order,
 * and loads both placing lists for it. SelectedFilter switches the view between the two lists, and
 * selecting a row pushes the matching detail page.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.Views.Participant;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    public class ParticipantProgramOrderViewModel : BaseViewModel
    {
        private readonly ActorService _actorService;
        private readonly GenericRestService<ProgramInternalPlacing> _internalService;
        private readonly GenericRestService<ProgramExternalPlacing> _externalService;

        public const string TITLE = "Tiltak";
        /// <summary>
        /// Shown as PlacedAt when a placing has no department or placed-at actor.
        /// </summary>
        private const string UNKNOWN = "Ikke navngitt";

        #region Fields

        private readonly ActorActor _actor;
        private ProgramProgramOrder _programOrder;
        private List<PlacingRow> _internalPlacings;
        private List<PlacingRow> _externalPlacings;

        private int _selectedFilter;

        #endregion

        #region Properties

        public ProgramProgramOrder ProgramOrder
        {
            get => _programOrder;
            set
            {
                _programOrder = value;
                // An empty name refreshes every binding, including the Has* flags and the date
                // strings, which all derive from the order.
                OnPropertyChanged(string.Empty);
            }
        }
        public List<PlacingRow> InternalPlacings
        {
            get => _internalPlacings;
            set
            {
                _internalPlacings = value;
                OnPropertyChanged(nameof(InternalPlacings));
            }
        }

        public List<PlacingRow> ExternalPlacings
        {
            get => _externalPlacings;
            set
            {
                _externalPlacings = value;
                OnPropertyChanged(nameof(ExternalPlacings));
            }
        }

        /// <summary>
        /// Null while no order is loaded.
        /// </summary>
        public string StartDateString => ProgramOrder?.StartDate.ParseDateString();
        public string EndDateString => ProgramOrder?.EndDate.ParseDateString();

        public bool HasNoProgramOrder => !HasProgramOrder;
        public bool HasProgramOrder => ProgramOrder != null;
        public bool HasApplicationProcessor => ProgramOrder?.ApplicationProcessor != null;
        public bool HasContact => ProgramOrder?.ApplicationContact != null;
        public bool HasResponsible => ProgramOrder?.InvolvedEmployee1 != null;
        public bool HasStartDate => ProgramOrder?.StartDate != null;
        public bool HasEndDate => ProgramOrder?.EndDate != null;

        #region Filter

        public int SelectedFilter
        {
            get => _selectedFilter;
            set
            {
                // ShowInternal and ShowExternal are derived from this value, so their
                // notifications are raised too.
                _selectedFilter = value;
                OnPropertyChanged(nameof(SelectedFilter));
                OnPropertyChanged(nameof(ShowInternal));
                OnPropertyChanged(nameof(ShowExternal));
            }
        }

        /// <summary>
        /// Only the value of FilterType.Internal, which is 0, shows internal placings. Any other
        /// value shows external ones.
        /// </summary>
        public bool ShowInternal => SelectedFilter == (int)FilterType.Internal;
        public bool ShowExternal => !ShowInternal;

        #endregion

        #endregion

        #region Constructor
        
        public ParticipantProgramOrderViewModel(ActorActor actor, INavigation nav) : base(nav)
        {
            _actor = actor;
            // The name comes from the actor passed in, for example "Name - Tiltak".
            PageTitle = GeneratePageTitle();
            _actorService = new ActorService(nav);
            _internalService = new GenericRestService<ProgramInternalPlacing>(nav);
            _externalService = new GenericRestService<ProgramExternalPlacing>(nav);

            Initialize();
        }
        
        #endregion

        #region Methods
        private async void Initialize()
        {
            // Returns early without loading if another operation has set IsBusy.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                // A single page of up to 1000 placings is requested for each list, with no further
                // paging.
                var meta = new ListPaginationMetadata {PageSize = 1000};
                var actorTask =
                    _actorService.Get(
                        _actor.ActorId,
                        new Query().AddInclude("ProgramProgramOrderActor")
                            .AddInclude("ProgramProgramOrderActor.ProgramType")
                            .AddInclude("ProgramProgramOrderActor.ApplicationContact")
                            .AddInclude("ProgramProgramOrderActor.ApplicationProcessor")
                            .AddInclude("ProgramProgramOrderActor.InvolvedEmployee1"));

                var actor = await actorTask;

                if (actor.ProgramProgramOrderActor != null && actor.ProgramProgramOrderActor.Any())
                {
                    // Orders are sorted by EndDate ascending, and both picks take the last match,
                    // so the latest-ending one wins. Say orders end in January, June and December,
                    // and today falls in the June order's range: June is chosen. If no order
                    // covers today, December is chosen. An order with a null start or end date
                    // never counts as current.
                    var orders = actor.ProgramProgramOrderActor.OrderBy(e => e.EndDate);
                    var currentOrder = orders.LastOrDefault(e => e.StartDate <= DateTime.Now && e.EndDate >= DateTime.Now);
                    ProgramOrder = currentOrder ?? orders.LastOrDefault();

                    // The internal and external requests run at the same time.
                    var internalTask =
                        _internalService.Get(meta,
                            new Query().AddInclude("Department").AddWhere("ProgramOrderId", ProgramOrder.ProgramOrderId));
                    var externalTask =
                        _externalService.Get(meta,
                            new Query().AddInclude("PlacedAtActor").AddWhere("ProgramOrderId", ProgramOrder.ProgramOrderId));

                    await Task.WhenAll(new Task[] {internalTask, externalTask});

                    // Task.WhenAll has already completed both tasks, so Result does not block
                    // here.
                    var internalResult = internalTask.Result;
                    // Rows are sorted latest end first. A null result leaves the list null rather
                    // than empty.
                    InternalPlacings = internalResult?.OrderByDescending(e => e.EndDate).Select(e => new PlacingRow(e)).ToList();

                    var externalResult = externalTask.Result;
                    ExternalPlacings = externalResult?.OrderByDescending(e => e.EndDate).Select(e => new PlacingRow(e)).ToList();

                    // Skips the empty lists below, which are meant for an actor without orders.
                    return;
                }

                // Reached only when the actor has no program orders. ProgramOrder stays null, so
                // HasNoProgramOrder is true.
                InternalPlacings = new List<PlacingRow>();
                ExternalPlacings = new List<PlacingRow>();
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Pushes the details page for whichever placing the row wraps. IsBusy is set for the
        /// duration of the push.
        /// </summary>
        public async Task OnItemSelected(PlacingRow row)
        {
            IsBusy = true;

            if (row.IsInternal)
            {
                await Navigation.PushAsync(new ParticipantInternalPlacingDetailsPage(row.InternalPlacing));
            }
            else
            {
                await Navigation.PushAsync(new ParticipantExternalPlacingDetailsPage(row.ExternalPlacing));
            }

            IsBusy = false;
        }

        private string GeneratePageTitle()
        {
            return _actor.Name + " - " + TITLE;
        }
        #endregion

        #region Various classes

        /// <summary>
        /// Common row shape for both placing kinds. Only one of InternalPlacing and ExternalPlacing
        /// is set, and IsInternal tells which one.
        /// </summary>
        public class PlacingRow
        {
            public ProgramInternalPlacing InternalPlacing { get; set; }
            public ProgramExternalPlacing ExternalPlacing { get; set; }

            public bool IsInternal { get; set; }

            public int Id { get; set; }
            public string PlacedAt { get; set; }
            public DateTime? FromDate { get; set; }
            public DateTime? ToDate { get; set; }
            public bool IsActive { get; set; }

            public string FromDateString => FromDate.ParseDateString();
            public string ToDateString => ToDate.ParseDateString();

            public PlacingRow(ProgramInternalPlacing placing)
            {
                InternalPlacing = placing;
                IsInternal = true;

                Id = placing.InternalPlacingId;
                // Internal placings show their department code.
                PlacedAt = placing.Department?.DepartmentCode ?? UNKNOWN;
                FromDate = placing.StartDate;
                ToDate = placing.EndDate;
                IsActive = placing.CcActiveNow;
            }

            public PlacingRow(ProgramExternalPlacing placing)
            {
                ExternalPlacing = placing;
                IsInternal = false;

                Id = placing.ExternalPlacingId;
                // External placings show the name of the actor they are placed at.
                PlacedAt = placing.PlacedAtActor?.Name ?? UNKNOWN;
                FromDate = placing.StartDate;
                ToDate = placing.EndDate;
                IsActive = placing.CcActiveNow;
            }

            public PlacingRow()
            {
            }
        }

        /// <summary>
        /// The member order sets the integer values that SelectedFilter is compared against:
        /// Internal is 0 and External is 1.
        /// </summary>
        public enum FilterType
        {
            Internal,
            External
        }

        #endregion
    }
}
