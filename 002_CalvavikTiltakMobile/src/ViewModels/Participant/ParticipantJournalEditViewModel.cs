/*
 * Backs a page that creates or edits one participant journal entry. The constructor picks the
 * mode, Initialize fills the type and chapter pickers, and Save validates and writes. Every bound
 * property reads and writes the same JournalJournal, so the form edits the given object directly.
 * The selection setters mark the form changed only when the chosen id differs, and Initialize
 * clears HasChanges at its end. Save posts a new entry or puts the edited one, then runs the
 * caller's callback and pops the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;

using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    /// <summary>
    /// Creates or edits one journal entry for a participant and loads the selectable journal types
    /// and chapters.
    /// </summary>
    public class ParticipantJournalEditViewModel : BaseViewModel
    {
        #region Fields
        private readonly GenericRestService<JournalJournal> _journalService;
        private readonly GenericRestService<JournalJournalType> _typeService;
        private readonly GenericRestService<JournalChapter> _chapterService;
        /// <summary>
        /// Fixed at construction, and decides in Save whether the entry is sent with Update or with
        /// Create.
        /// </summary>
        private readonly bool _isEditMode;

        public JournalJournal Model { get; }

        public ObservableCollection<JournalJournalType> Types { get; } = new ObservableCollection<JournalJournalType>();
        public ObservableCollection<JournalChapter> Chapters { get; } = new ObservableCollection<JournalChapter>();

        public JournalJournalType SelectedType
        {
            get => Model.JournalType;
            set
            {
                // Ids are compared, not references, so picking a freshly loaded copy of the
                // current type is not a change. Null to null also counts as unchanged.
                var changed = value?.JournalTypeId != Model.JournalType?.JournalTypeId;
                Model.JournalType = value;
                // The second argument is doNotFlagChanges, hence the negation: only a real change
                // of id sets HasChanges.
                OnPropertyChanged(nameof(SelectedType), !changed);
            }
        }

        public JournalChapter SelectedChapter
        {
            get => Model.Chapter;
            set
            {
                // Same id rule as SelectedType.
                var changed = value?.ChapterId != Model.Chapter?.ChapterId;
                Model.Chapter = value;
                OnPropertyChanged(nameof(SelectedChapter), !changed);
            }
        }

        public DateTime SelectedDate
        {
            // An entry without a date shows today, but the model keeps null until the setter runs.
            get => Model.JournalDate ?? DateTime.Today;
            set
            {
                Model.JournalDate = value;
                OnPropertyChanged(nameof(SelectedDate));
            }
        }

        public string Headline
        {
            get => Model.Headline;
            set
            {
                Model.Headline = value;
                OnPropertyChanged(nameof(Headline));
            }
        }

        public string Comment
        {
            get => Model.Comment;
            set
            {
                Model.Comment = value;
                OnPropertyChanged(nameof(Comment));
            }
        }

        public ICommand OnChangesSavedHandler { get; set; }

        public ICommand OnSaveCommand => new Command(Save);
        #endregion Fields

        #region Constructor
        /// <summary>
        /// A null journal means create: a new entry dated today. A given journal is edited in
        /// place, as the absence and hours pages do.
        /// </summary>
        public ParticipantJournalEditViewModel(int actorId, JournalJournal journal, ICommand onSavedChangesCommand, INavigation nav) : base(nav)
        {
            _journalService = new GenericRestService<JournalJournal>(nav);
            _typeService = new GenericRestService<JournalJournalType>(nav);
            _chapterService = new GenericRestService<JournalChapter>(nav);
            OnChangesSavedHandler = onSavedChangesCommand;

            _isEditMode = journal != null;
            Model = journal ?? new JournalJournal { AppliesForActorId = actorId, JournalDate = DateTime.Today };

            PageTitle = "Journal";
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Loads non-suspended types and chapters and selects the entry's own. HasChanges is reset
        /// after loading so the selections made here do not count as user edits.
        /// </summary>
        public async void Initialize()
        {
            IsBusy = true;
            try
            {
                var notSuspended = new Query().AddWhere("Suspended", false);
                // Each list is asked for one page of up to 1000 rows, filtered to Suspended equal
                // to false.
                var types = await _typeService.Get(new ListPaginationMetadata { PageSize = 1000 }, notSuspended);
                var chapters = await _chapterService.Get(new ListPaginationMetadata { PageSize = 1000 }, notSuspended);

                Types.Clear();
                types.ForEach(Types.Add);
                Chapters.Clear();
                chapters.ForEach(Chapters.Add);

                // The selection is matched by the entry's foreign-key ids, because Model's
                // navigation objects are not the instances in the lists. When no loaded row has
                // that id, the selection becomes null.
                SelectedType = Types.FirstOrDefault(e => e.JournalTypeId == Model.JournalTypeId);
                SelectedChapter = Chapters.FirstOrDefault(e => e.ChapterId == Model.ChapterId);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when a load throws, which leaves the lists as they were.
                IsBusy = false;
            }
            // Cleared after the finally, so neither the selections made above nor a failed load
            // make the form count as edited.
            HasChanges = false;
        }

        /// <summary>
        /// Returns field labels shown to the user; an empty list means the form can be saved. The
        /// chapter may be left out.
        /// </summary>
        public List<string> ValidateForm()
        {
            // The labels go straight into the alert text that Save shows.
            var modelErrors = new List<string>();

            if (SelectedType == null)
            {
                modelErrors.Add("journaltype");
            }

            if (string.IsNullOrWhiteSpace(Headline))
            {
                modelErrors.Add("overskrift");
            }

            return modelErrors;
        }

        /// <summary>
        /// Saves only when validation passes; on success the callback runs before the page closes.
        /// </summary>
        public async void Save()
        {
            // IsBusy also guards against re-entry, so a second tap while loading or saving is
            // ignored.
            if (IsBusy) return;

            IsBusy = true;
            var success = false;

            var errors = ValidateForm();
            if (!errors.Any())
            {
                try
                {
                    // Ids are copied from the pickers just before sending. Validation has already
                    // ensured SelectedType is not null, and a missing chapter is written as a null
                    // ChapterId.
                    Model.JournalTypeId = SelectedType.JournalTypeId;
                    Model.ChapterId = SelectedChapter?.ChapterId;
                    // A false result or an exception leaves success false, which leads to the
                    // generic error alert below.
                    success = _isEditMode ? await _journalService.Update(Model.JournalId, Model) : await _journalService.Create(Model);
                }
                catch (Exception)
                {
                }
            }

            if (success)
            {
                OnChangesSavedHandler?.Execute(null);
                await Navigation.PopAsync();
            }
            else if (errors.Any())
            {
                // Reached only when validation failed, so nothing was sent to the server.
                await Application.Current.MainPage.DisplayAlert("Krav om utfylling", "Feil i felter: " + string.Join(", ", errors), "Ok");
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Noe gikk galt ved lagring", "Vennligst se over utfylling og prøv igjen", "Ok");
            }

            IsBusy = false;
        }
        #endregion Methods
    }
}
