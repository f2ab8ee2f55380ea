/*
 * Displays one journal entry and lets the user open it for editing. Initialize refetches the entry
 * by JournalId with its performer, chapter and journal type included. Each Model assignment sets
 * the page title from the headline and refreshes all bound properties. The saved-changes command
 * received from the caller is handed unchanged to the edit page.
 */
using Calvavik.Tiltak.Entities.Entities;
using System.Windows.Input;
using Xamarin.Forms;
using Calvavik.Tiltak.Mobile.Views.Participant;
using Calvavik.Tiltak.Mobile.Services;
using System;
using System.Net.Http;
using Calvavik.Tiltak.Mobile.Helpers;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    public class ParticipantJournalDetailsViewModel : BaseViewModel
    {
        #region Fields

        private readonly GenericRestService<JournalJournal> _journalService;
        private readonly int _actorId;
        #endregion
        #region Observable Properties

        private JournalJournal _model;
        public JournalJournal Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
                PageTitle = _model.Headline;
                OnPropertyChanged(string.Empty);
            }
        }
        
        /// <summary>
        /// Related entities may be absent until Initialize has loaded them, so each of these
        /// properties falls back to "-".
        /// </summary>
        public string Type => Model.JournalType?.JournalType ?? "-";
        public string DateString => Model.JournalDate != null ? Model.JournalDate.ParseDateString() : "-";

        public bool HasChapter => Model.Chapter != null;
        public string Chapter => Model.Chapter?.Chapter ?? "-";

        public string PerformedBy => Model.PerformedByActor?.Name ?? "-";

        #endregion

        public ICommand OnHasSavedChangesCommand { get; set; }
        /// <summary>
        /// A new Command is built on each read. It passes the actor id, the current model and the
        /// caller's saved-changes command to the edit page, and does not await the navigation.
        /// </summary>
        public ICommand OnEditCommand => new Command(() =>
        {
            Navigation.PushAsync(new ParticipantJournalEditPage(_actorId, Model, OnHasSavedChangesCommand));
        });

        public ParticipantJournalDetailsViewModel(int actorId, JournalJournal journal, ICommand onHasSavedChangesCommand, INavigation nav) : base(nav)
        {
            _journalService = new GenericRestService<JournalJournal>(nav);

            _actorId = actorId;
            Model = journal;

            OnHasSavedChangesCommand = onHasSavedChangesCommand;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or see when it finishes. The IsBusy
        /// check skips a call made while a fetch is still running.
        /// </summary>
        public async void Initialize()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                var q = new Query()
                        .AddInclude(nameof(JournalJournal.PerformedByActor))
                        .AddInclude(nameof(JournalJournal.Chapter))
                        .AddInclude(nameof(JournalJournal.JournalType));

                var journal = await _journalService.Get(Model.JournalId, q);
                // A null result keeps the entry that is already shown.
                if (journal != null)
                {
                    Model = journal;
                }
            }
            catch
            {
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
