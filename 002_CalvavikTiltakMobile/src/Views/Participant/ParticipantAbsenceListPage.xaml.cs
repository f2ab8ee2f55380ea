/*
 * Lists a participant's absences, opens the edit page for a tapped row or a new entry, and reloads
 * the view model only when needed. The view model loads on the page's first appearance, and the
 * edit page gets ForceUpdate, which clears the flag so the next appearance reloads.
 */
using System;
using System.Windows.Input;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantAbsenceListPage : ContentPage {
        private readonly ParticipantAbsenceListViewModel _vm;
        private ActorActor _actor;
        private bool _isInitialized;

        /// <summary>
        /// Each access builds a new Command; it only clears the flag, so the reload waits until
        /// OnAppearing.
        /// </summary>
        public ICommand ForceUpdate => new Command(() => { _isInitialized = false; });
        
        public ParticipantAbsenceListPage(ActorActor actor) {
            InitializeComponent();
            _actor = actor;
            BindingContext = _vm = new ParticipantAbsenceListViewModel(_actor.ActorId, Navigation);
        }

        protected override void OnAppearing() {
            base.OnAppearing();

            // Returning from an edit page that never invoked ForceUpdate keeps the current list.
            if (_isInitialized) { return; }
            _vm.Initialize();
            _isInitialized = true;
        }

        protected void OnFilterSelectedIndexChanged(object sender, EventArgs e) {
            // Index -1 means no filter is chosen, so nothing reloads.
            if (((Picker)sender).SelectedIndex != -1) {
                _vm.Initialize();
            }
        }
        
        public async void OnItemSelected(object sender, SelectedItemChangedEventArgs e) {
            if (IsBusy) { return; }
            IsBusy = true;
            // IsBusy stays true while the selection is cleared afterwards, so a handler call
            // caused by that clearing returns early.
            await Navigation.PushAsync(new ParticipantAbsenceEditPage(_actor, ((AbsenceRow) e.SelectedItem).Absence, ForceUpdate));
            ((ListView)sender).SelectedItem = null;
            IsBusy = false;
        }

        public async void OnAddItemClicked(object sender, EventArgs e) {
            if (IsBusy) { return; }
            IsBusy = true;
            // A null absence makes the edit page create a new entry.
            await Navigation.PushAsync(new ParticipantAbsenceEditPage(_actor, null, ForceUpdate));
            IsBusy = false;
        }
    }
}
