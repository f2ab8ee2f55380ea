/*
 * Shows a participant's journal through a view model built from the actor id, the journal and a
 * wrapped save callback. The view model is initialized on first appearance, and again on the next
 * appearance after each reported save. Locked journals get no toolbar items.
 */
using System.Windows.Input;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class ParticipantJournalDetailsPage
    {
        private readonly ParticipantJournalDetailsViewModel _vm;
        private bool _isInitialzed = false;

        public ICommand OnHasSavedChangesCommand
        {
            get
            {
                // Builds a new command on every get. It runs the caller's callback, then clears
                // the flag so the next appearance reinitializes.
                return new Command(() =>
                {
                    _onHasSavedChangesCommand?.Execute(null);
                    _isInitialzed = false;
                });
            }
        }

        private ICommand _onHasSavedChangesCommand;

        public ParticipantJournalDetailsPage(int actorId, JournalJournal journal, ICommand onHasSavedChangesCommand)
        {
            InitializeComponent();

            _onHasSavedChangesCommand = onHasSavedChangesCommand;

            // Hands over the wrapper, not the raw callback, so saves also reset initialization.
            BindingContext = _vm = new ParticipantJournalDetailsViewModel(actorId, journal, OnHasSavedChangesCommand, Navigation);

            if (journal.Locked)
            {
                ToolbarItems.Clear();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_isInitialzed == false)
            {
                _vm.Initialize();
                _isInitialzed = true;
            }
        }
    }
}
