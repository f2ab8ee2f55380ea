/*
 * Creates or edits one hours registration for an actor. The constructor either wraps a passed
 * record (edit mode) or builds a new one for the actor dated now. Initialize must then run to
 * reload the actor with its program orders and commitment numbers, load hour types that are not
 * suspended, and preselect hour type, program order and commitment number. The bound properties
 * write straight into Model. Save validates, copies the selected ids into Model, creates or
 * updates it through the REST service, and then runs the callback and pops the page, or shows an
 * alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
	public class ParticipantHoursEditViewModel : BaseViewModel
	{
		/// <summary>
		/// Initialize fills this collection in place rather than replacing it, so bindings keep the
		/// same instance.
		/// </summary>
		private ObservableCollection<HoursHoursType> _hourTypes = new ObservableCollection<HoursHoursType>();
		private ObservableCollection<ProgramCommitmentNo> _commitmentNos = new ObservableCollection<ProgramCommitmentNo>();
		/// <summary>
		/// Set only in the constructor when a record is passed; it chooses Update over Create and
		/// the stored commitment number over a suggestion.
		/// </summary>
		private bool _isEditMode = false;
        private readonly GenericRestService<HoursHours> _hoursService;
        private readonly GenericRestService<HoursHoursType> _hoursTypeService;
        private readonly GenericRestService<ActorActor> _actorService;

        private HoursHours _model;
        private bool _isEditable;
        private ActorActor _actor;

        public ICommand OnChangesSavedHandler;

        public bool IsInitializing = true;

		public HoursHours Model
		{
			get => _model;
			set
			{
				_model = value;
				// Passes an empty name, which by the INotifyPropertyChanged convention signals
				// that every bound property may have changed.
				OnPropertyChanged(string.Empty);
			}
		}

		public bool IsEditable
		{
			get => _isEditable;
			set
			{
				_isEditable = value;
				OnPropertyChanged();
			}
		}

		public double NumHours
		{
			get => Model.Hours;
			set
			{
				Model.Hours = value;
				OnPropertyChanged();
			}
		}

		public DateTime HoursDate
		{
			get => Model.HoursDate;
			set
			{
				Model.HoursDate = value;
				OnPropertyChanged();
			}
		}

		public HoursHoursType SelectedHourType
		{
			get => Model.HoursType;
			set
			{
				// Compares ids, not instances, so assigning another object with the same id, or
				// null over null, raises no notice.
				var changed = value?.HoursTypeId != Model?.HoursType?.HoursTypeId;
				Model.HoursType = value;

				if (!changed) return;
				OnPropertyChanged();
			}
		}

		public ProgramProgramOrder SelectedProgramOrder {
			get => Model.ProgramOrder;
			set
			{
				// Changing to an order with another id rebuilds CommitmentNos for that order;
				// reselecting the same id keeps the current list.
				var changed = value?.ProgramOrderId != Model?.ProgramOrder?.ProgramOrderId;
				Model.ProgramOrder = value;
                OnPropertyChanged(nameof(SelectedProgramOrder), !changed);

				if (!changed) return;
                CommitmentNos = new ObservableCollection<ProgramCommitmentNo>(GetCurrentCommitmentNos(value));
			} 
		}

		public ProgramCommitmentNo SelectedCommitmentNo
		{
			get
			{
				var comNoId = Model.CommitmentNoId;
				// Resolves from the selected order's full list, so the placeholder id -1 matches
				// no entry and yields null.
				return comNoId == null ? null : SelectedProgramOrder?.ProgramType?.ProgramCommitmentNo?.FirstOrDefault(e => e.CommitmentNoId == comNoId) ?? null;
			}
			set
			{
				var changed = Model.CommitmentNoId != value?.CommitmentNoId;
				// Choosing the "-" placeholder stores -1 here; Save turns it back into null.
				Model.CommitmentNoId = value?.CommitmentNoId;
				OnPropertyChanged(nameof(SelectedCommitmentNo), !changed);
			}
		}


		public ActorActor Actor
		{
			get => _actor;
			set
			{
				_actor = value;
				OnPropertyChanged();
			}
		}

		public ObservableCollection<HoursHoursType> HourTypes
		{
			get => _hourTypes;
			set
			{
				_hourTypes = value;
				OnPropertyChanged();
			}
		}

		public ObservableCollection<ProgramCommitmentNo> CommitmentNos
		{
			get => _commitmentNos;
			set
			{
				_commitmentNos = value;
				OnPropertyChanged(nameof(CommitmentNos), true);
			}
		}

        public ICommand OnSaveCommand => new Command(Save);

        public ParticipantHoursEditViewModel(ActorActor actor, HoursHours hours, ICommand onChangesSaved, INavigation nav) : base(nav)
        {
            _hoursService = new GenericRestService<HoursHours>(nav);
            _hoursTypeService = new GenericRestService<HoursHoursType>(nav);
			_actorService = new GenericRestService<ActorActor>(nav);

            Actor = actor;

            if(hours != null)
            {
                Model = hours;
                _isEditMode = true;
            } else
            {
                // With no record, Actor must be non-null because its ActorId is read here.
                Model = new HoursHours()
                {
                    AppliesForActorId = Actor.ActorId,
                    HoursDate = DateTime.Now,
                };
            }
            OnChangesSavedHandler = onChangesSaved;

			PageTitle = "Timeregistrering";
        }

		public async void Initialize()
		{
			IsBusy = true;
			IsInitializing = true;
			try
			{
				// The reload pulls in program orders with their commitment numbers, which the
				// selection steps below depend on.
				Actor = await _actorService.Get(Actor.ActorId, 
					new Query().AddInclude("ProgramProgramOrderActor.ProgramType.ProgramCommitmentNo")
					);

				// Only a single page of at most 1000 hour types is requested.
				var hourTypes = await _hoursTypeService.Get(new ListPaginationMetadata() { PageSize = 1000 }, new Query().AddWhere("Suspended", false));

				HourTypes.Clear();
				foreach (var hoursHoursType in hourTypes)
				{
					HourTypes.Add(hoursHoursType);
				}

				SelectedHourType = HourTypes.FirstOrDefault(e => e.HoursTypeId == Model.HoursTypeId);
				// Among orders whose range contains now, sorting by EndDate and taking the last
				// keeps the one ending latest; for orders ending in 10 and 30 days, the 30-day one
				// is chosen.
				var currentProgramOrder = Actor.ProgramProgramOrderActor
					.OrderBy(e => e.EndDate)
					.LastOrDefault(e => e.StartDate <= DateTime.Now && e.EndDate >= DateTime.Now);

				// A new record takes the current order; edit mode, or having no current order,
				// falls back to the order matching Model.ProgramOrderId.
				if(currentProgramOrder != null && !_isEditMode)
					SelectedProgramOrder = Actor.ProgramProgramOrderActor.FirstOrDefault(e => e.ProgramOrderId == currentProgramOrder.ProgramOrderId);
				else
				{
					SelectedProgramOrder = Actor.ProgramProgramOrderActor.FirstOrDefault(e => e.ProgramOrderId == Model.ProgramOrderId);
				}

				if (_isEditMode)
					SelectedCommitmentNo = SelectedProgramOrder?.ProgramType?.ProgramCommitmentNo?.FirstOrDefault(
						e => e.CommitmentNoId == Model.CommitmentNoId);
				else SetCommitmentNoSuggestion(SelectedProgramOrder);

				// Locks the form only when the selected commitment number is invoiced; no
				// selection leaves it editable.
				IsEditable = !SelectedCommitmentNo?.Invoiced ?? true;

			}
			catch(Exception e)
			{

			}
			finally
			{
				IsBusy = false;
			}

			// Runs after the finally block, so these flags are reset even when loading failed.
			HasChanges = false;
			IsInitializing = false;
		}

		private async void Save()
		{
			// While Initialize or a save is still running, the call returns at once, so a double
			// tap cannot send two requests.
			if (IsBusy) return;
			IsBusy = true;

			var success = false;
			var errors = ValidateForm();

			if (!errors.Any())
			{
				try
				{
					// Validation has passed, so both selections are non-null here.
					Model.HoursTypeId = SelectedHourType.HoursTypeId;
					Model.ProgramOrderId = SelectedProgramOrder.ProgramOrderId;

					if (Model.CommitmentNoId == -1 || Model.CommitmentNoId == null)
						Model.CommitmentNoId = null;

					// Success stays false if the service returns false or throws, and that leads
					// to the generic alert.
					if (_isEditMode) success = await _hoursService.Update(Model.HoursId, Model);
					else success = await _hoursService.Create(Model);
				} catch(Exception e)
				{

				}
			}

			
			IsBusy = false;

			if(success)
			{
				if (OnChangesSavedHandler != null)
					OnChangesSavedHandler.Execute(null);

				await Navigation.PopAsync();
			} else
			{
				if (errors.Any())
				{
					var builder = new StringBuilder("Feil i felter: ");
					foreach (var error in errors)
					{
						builder.Append(error + ", ");
					}
					var feil = builder.ToString();
					await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Krav om utfylling",
						feil.Substring(0, feil.Length - 2), "Ok");
				}
				else
					await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Noe gikk galt ved lagring",
						"Vennligst se over utfylling og prøv igjen", "Ok");
			}

			
		}

		public List<string> ValidateForm()
		{
			var errors = new List<string>();
			// Zero hours counts as a missing field.
			if (NumHours == 0) errors.Add("antall timer"); ;
			if (SelectedProgramOrder == null) errors.Add("tiltak");
			if (SelectedHourType == null) errors.Add("timeart");

			return errors;

		}

		private List<ProgramCommitmentNo> GetCurrentCommitmentNos(ProgramProgramOrder po)
		{
			var commitmentNos = po?.ProgramType?.ProgramCommitmentNo.ToList() ?? new List<ProgramCommitmentNo>();

			// Puts the "-" placeholder (id -1) first, then only entries that are not invoiced and
			// are active now; from three numbers, one invoiced and one inactive, the list holds
			// the placeholder plus one.
			return new List<ProgramCommitmentNo>() {new ProgramCommitmentNo() {CommitmentNo = "-", CommitmentNoId = -1}}
				.Concat(commitmentNos.Where(e => !e.Invoiced && e.CcActiveNow)).ToList();
		}

		public void SetCommitmentNoSuggestion(ProgramProgramOrder po)
		{
			// CommitmentNos stays empty until a program order with a new id is selected; after
			// that it always holds the placeholder.
			if (CommitmentNos.Any())
			{
				// The placeholder never sets CcActiveNow, so the first active real entry is
				// chosen, or null if none is active.
				SelectedCommitmentNo = CommitmentNos.FirstOrDefault(e => e.CcActiveNow);
			}
		}
	}
}
