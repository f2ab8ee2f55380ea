/*
 * Backs a form that creates or edits one absence record for a participant. Passing an existing
 * absence puts it in edit mode. Otherwise the constructor builds a new absence covering today from
 * 00:00:00 to 23:59:59 at 100 percent. Initialize loads the absence types that are not suspended
 * and selects the one matching the model. The date and time properties split Model's start and end
 * DateTime into separate date and time fields, and each change recomputes CalendarDays. Save
 * validates the form, calls Update or Create depending on the mode, then runs the caller's command
 * and pops the page on success, or shows an alert otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;

using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;

using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    public class ParticipantAbsenceEditViewModel : BaseViewModel
    {
        #region Fields
        private GenericRestService<AbsenceAbsence> _absenceService;
        private GenericRestService<AbsenceAbsenceType> _absenceTypeService;
        /// <summary>
        /// Set only in the constructor; it decides whether Save calls Update or Create.
        /// </summary>
        private bool _isEditMode;

        private readonly ActorActor _actor;

        private AbsenceAbsence _model;
        public AbsenceAbsence Model
        {
            get { return _model; }
            set
            {
                _model = value;
                // An empty property name tells bindings that every property changed, so all fields
                // that read through Model refresh when it is replaced.
                OnPropertyChanged(string.Empty);
            }
        }

        private ObservableCollection<AbsenceAbsenceType> _absenceTypes = new ObservableCollection<AbsenceAbsenceType>();
        public ObservableCollection<AbsenceAbsenceType> AbsenceTypes
        {
            get { return _absenceTypes; }
            set
            {
                _absenceTypes = value;
                OnPropertyChanged(nameof(AbsenceTypes));
            }
        }

        /// <summary>
        /// Reads and writes Model.AbsenceType; Model.AbsenceTypeId is copied from the selection
        /// only in Save.
        /// </summary>
        public AbsenceAbsenceType SelectedAbsenceType
        {
            get { return Model.AbsenceType; }
            set
            {
                var incomingValue = value?.AbsenceTypeId;
                var existingValue = _model?.AbsenceType?.AbsenceTypeId;
                // The comparison uses AbsenceTypeId, not the reference, so assigning another
                // instance with the same id stores it but raises no notification; null to null
                // also counts as unchanged.
                var raisePropertyChanged = incomingValue != existingValue;
                _model.AbsenceType = value;
                if (raisePropertyChanged)
                {
                    OnPropertyChanged(nameof(SelectedAbsenceType));
                }
            }
        }

        public DateTime StartDate
        {
            get => Model.StartDateTime;
            set
            {
                // Keep time part of existing value
                Model.StartDateTime = new DateTime(value.Year, value.Month, value.Day, Model.StartDateTime.Hour, Model.StartDateTime.Minute, Model.StartDateTime.Second);

                // CalculateCalendarDays reads StartDate and EndDate, so it must run after the new
                // value has been stored.
                CalculateCalendarDays();

                OnPropertyChanged(nameof(StartDate));
            }
        }

        public TimeSpan StartTime
        {
            get { return Model.StartDateTime.TimeOfDay; }
            set
            {
                // Keep date part of existing value
                Model.StartDateTime = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, value.Hours, value.Minutes, value.Seconds);

                CalculateCalendarDays();

                // StartDate returns the whole StartDateTime, time included, so it changes too and
                // is notified as well.
                OnPropertyChanged(nameof(StartDate));
                OnPropertyChanged(nameof(StartTime));
            }
        }

        public DateTime EndDate
        {
            get => Model.EndDateTime;
            set
            {
                // Keep time part of existing value
                Model.EndDateTime = new DateTime(value.Year, value.Month, value.Day, Model.EndDateTime.Hour, Model.EndDateTime.Minute, Model.EndDateTime.Second);

                // Recomputed after the store for the same reason as in StartDate.
                CalculateCalendarDays();

                OnPropertyChanged(nameof(EndDate));
            }
        }

        public TimeSpan EndTime
        {
            get { return Model.EndDateTime.TimeOfDay; }
            set
            {
                // Keep date part of existing value
                Model.EndDateTime = new DateTime(EndDate.Year, EndDate.Month, EndDate.Day, value.Hours, value.Minutes, value.Seconds);

                CalculateCalendarDays();

                // EndDate returns the full EndDateTime, so a time change affects it as well.
                OnPropertyChanged(nameof(EndDate));
                OnPropertyChanged(nameof(EndTime));
            }
        }

        /// <summary>
        /// A percentage; ValidateForm accepts only values above 0 and at most 100.
        /// </summary>
        public double AbsenceFraction
        {
            get => Model.AbsenceFraction;
            set
            {
                Model.AbsenceFraction = value;
                OnPropertyChanged(nameof(AbsenceFraction));
            }
        }

        public bool IsDoctorCertifiedAbsence
        {
            get => Model.DoctorCertified;
            set
            {
                Model.DoctorCertified = value;
                OnPropertyChanged(nameof(IsDoctorCertifiedAbsence));
            }
        }

        public bool IsSelfCertifiedAbsence
        {
            get => Model.SelfCertified;
            set
            {
                Model.SelfCertified = value;
                OnPropertyChanged(nameof(IsSelfCertifiedAbsence));
            }
        }

        /// <summary>
        /// Supplied by the caller and executed with a null parameter after a successful save,
        /// before the page is popped.
        /// </summary>
        public ICommand OnChangesSavedHandler { get; set; }

        /// <summary>
        /// A new Command is built on every read of this property.
        /// </summary>
        public ICommand OnSaveCommand => new Command(Save);

        #endregion Fields

        #region Constructor
        public ParticipantAbsenceEditViewModel(ActorActor actor, AbsenceAbsence absence, ICommand onChangesSaved, INavigation nav): base(nav)
        {
            _absenceService = new GenericRestService<AbsenceAbsence>(nav);
            _absenceTypeService = new GenericRestService<AbsenceAbsenceType>(nav);
            _actor = actor;
            OnChangesSavedHandler = onChangesSaved;

            // A non-null absence becomes Model directly, and edit mode is switched on.
            if (absence != null)
            {
                Model = absence;
                _isEditMode = true;
            }
            else
            {
                var now = DateTime.Now;
                // The new record's defaults are the whole current day at 100 percent for this
                // actor. CalendarDays is not set here; it is computed only when a date or time
                // property changes.
                Model = new AbsenceAbsence()
                {
                    ActorId = actor.ActorId,
                    AbsenceFraction = 100d,
                    StartDateTime = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0),
                    EndDateTime = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59)
                };
                _isEditMode = false;
            }

            PageTitle = "Fravær";
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Loads up to 1000 types whose Suspended is false in one page, replaces the contents of
        /// AbsenceTypes and then applies the selection. If anything throws, the list keeps its
        /// earlier contents and the selection is skipped. HasChanges is cleared at the end whatever
        /// the outcome.
        /// </summary>
        public async void Initialize()
        {
            IsBusy = true;
            try
            {
                var types = await _absenceTypeService.Get(
                    new ListPaginationMetadata { PageNumber = 1, PageSize = 1000 },
                    new Query().AddWhere(nameof(AbsenceAbsenceType.Suspended), false)
                );

                if (AbsenceTypes.Any())
                {
                    AbsenceTypes.Clear();
                }

                foreach (AbsenceAbsenceType type in types)
                {
                    AbsenceTypes.Add(type);
                }

                // Selects the type whose id matches Model.AbsenceTypeId through the setter; the
                // result is null when nothing matches, for example on a new absence with no type
                // yet.
                SelectedAbsenceType = AbsenceTypes.FirstOrDefault(e => e.AbsenceTypeId == Model.AbsenceTypeId);
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
            HasChanges = false;
        }

        /// <summary>
        /// Returns field labels for the alert, and an empty list means the form is valid. EndDate
        /// and StartDate include the time, so on the same day an end of 14:00 before a start of
        /// 15:00 fails.
        /// </summary>
        public List<string> ValidateForm()
        {
            var modelErrors = new List<string>();

            if(SelectedAbsenceType == null)
            {
                modelErrors.Add("fraværstype");
            }

            if(Model.AbsenceFraction <= 0 || Model.AbsenceFraction > 100)
            {
                modelErrors.Add("fraværsprosent");
            }

            if (EndDate < StartDate)
            {
                modelErrors.Add("slutt kan ikke være før start");
            }

            return modelErrors;
        }

        public async void Save()
        {
            // Stops repeated taps from starting a second save while one is running.
            if (IsBusy) return;

            IsBusy = true;
            var success = false;

            var errors = ValidateForm();
            if (!errors.Any())
            {
                try
                {
                    // SelectedAbsenceType cannot be null here, because validation has already
                    // passed.
                    Model.AbsenceTypeId = SelectedAbsenceType.AbsenceTypeId;
                    if (_isEditMode)
                    {
                        success = await _absenceService.Update(Model.AbsenceId, Model);
                    }
                    else
                    {
                        success = await _absenceService.Create(Model);
                    }
                }
                catch (Exception)
                {
                }
            }

            // success stays false when validation failed, when the service returned false, or when
            // the call threw.
            if (success)
            {
                if(OnChangesSavedHandler != null)
                {
                    OnChangesSavedHandler.Execute(null);
                }
                await Navigation.PopAsync();
            }
            else
            {
                if (errors.Any())
                {
                    // For errors "a" and "b" the buffer becomes the prefix plus "a, b, ", and the
                    // Substring below cuts the last two characters to leave "a, b".
                    var buffer = new StringBuilder("Feil i felter: ");
                    foreach (var error in errors)
                    {
                        buffer.Append(error + ", ");
                    }
                    var logString = buffer.ToString();

                    await Application.Current.MainPage.DisplayAlert("Krav om utfylling",
                        logString.Substring(0, logString.Length - 2),
                        "Ok");
                }
                else
                {
                    // Reached when validation passed but the save returned false or threw.
                    await Application.Current.MainPage.DisplayAlert("Noe gikk galt ved lagring",
                                "Vennligst se over utfylling og prøv igjen",
                                "Ok");
                }
            }

            IsBusy = false;
        }

        /// <summary>
        /// When start and end fall on the same date, the result is 1 only for a full day starting
        /// at 00:00 and ending at 23:59 or later. For example, 00:00 to 23:59:59 gives 1, while
        /// 08:00 to 16:00 gives 0. DateTime.Parse here yields today at that time, and only
        /// TimeOfDay is compared.
        /// </summary>
        private void CalculateCalendarDays()
        {
            if (StartDate.Date == EndDate.Date)
            {
                if (StartDate.TimeOfDay == DateTime.Parse("00:00").TimeOfDay &&
                    EndDate.TimeOfDay >= DateTime.Parse("23:59").TimeOfDay)
                {
                    Model.CalendarDays = 1.0;
                }
                else
                {
                    Model.CalendarDays = 0;
                }

            }
            else
            {
                // Counts dates, not hours: the 1st at 12:00 to the 3rd at 08:00 gives 2 + 1 = 3.
                Model.CalendarDays = EndDate.Date.Subtract(StartDate.Date).Days + 1;
            }
        }

        #endregion Methods
    }
}
