/*
 * Shows a participant's journal list and opens detail or edit pages from it. The view model is
 * loaded on first appearance and again on any later appearance after child pages run the command
 * that clears the initialized flag. IsBusy blocks a second navigation while one is pending.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantJournalListPage : ContentPage
    {
        // fields
        private readonly ParticipantJournalListViewModel _vm;
        private ActorActor _actor;
        private bool _isInitialized;

        // commands
        public ICommand OnHasSavedChangesCommand
        {
            get
            {
                // A new Command is built on each read; it only clears the flag, so the reload
                // waits until the page appears again.
                return new Command(() =>
                {
                    _isInitialized = false;
                });
            }
        }

        // constructors
        public ParticipantJournalListPage(ActorActor actor)
        {
            InitializeComponent();
            _actor = actor;
            BindingContext = _vm = new ParticipantJournalListViewModel(_actor, Navigation);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!_isInitialized)
            {
                _vm.Initialize();
                _isInitialized = true;
            }
        }

        // event handlers
        public async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (IsBusy) return;
            IsBusy = true;

            // The selected item is cast to JournalRow, so the list must hold JournalRow items.
            await Navigation.PushAsync(new ParticipantJournalDetailsPage(_actor.ActorId, ((JournalRow)e.SelectedItem).Journal, OnHasSavedChangesCommand));
            ((ListView)sender).SelectedItem = null;

            // IsBusy is cleared only after the selection reset, so a selection event raised by
            // that reset returns early.
            IsBusy = false;
        }

        public async void OnAddItemClicked(object sender, EventArgs e)
        {
            if (IsBusy) return;
            IsBusy = true;

            // No journal is passed here, unlike the details path.
            await Navigation.PushAsync(new ParticipantJournalEditPage(_actor.ActorId, null, OnHasSavedChangesCommand));

            IsBusy = false;
        }
    }
}
