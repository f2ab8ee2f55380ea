/*
 * Code-behind for a page listing a participant's hours: it builds a view model for the given
 * actor, loads it on first appearance, reloads it when the filter picker changes, and opens an
 * edit page for a tapped row or a new entry. The edit page gets a command that flags the list for
 * reloading on the next appearance.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantHoursListPage : ContentPage
    {
        private readonly ParticipantHoursListViewModel _vm;
        bool _isInitialized;
        bool _requiresLoad;
        /// <summary>
        /// Running this only sets the flag; the reload happens in OnAppearing when the user returns
        /// from the edit page.
        /// </summary>
        ICommand OnChangesSaved => new Command(() =>
        {
            _requiresLoad = true;
        });
        ActorActor _actor;

        public ParticipantHoursListPage(ActorActor actor)
        {
            this.InitializeComponent();
            _actor = actor;
            this.BindingContext = _vm = new ParticipantHoursListViewModel(_actor, this.Navigation);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Returning from an edit page that never ran the command skips reloading.
            if (_isInitialized && !_requiresLoad)
                return;

            _vm.Initialize();
            _isInitialized = true;
            _requiresLoad = false;
        }

        protected async void OnFilterSelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            // An index of -1 means nothing is selected, so no reload runs.
            if (picker.SelectedIndex != -1)
            {
                await _vm.Initialize();
            }
        }

        public async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // IsBusy stops repeated taps from pushing more than one edit page.
            if (IsBusy)
                return;

            IsBusy = true;

            await Navigation.PushAsync(new ParticipantHoursEditPage(_actor, ((HoursRow)e.SelectedItem).Hours, OnChangesSaved));

            // Reset selected item in list
            (sender as ListView).SelectedItem = null;

            IsBusy = false;
        }
        public async void OnAddItemClicked(object sender, EventArgs e)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            // Passing null instead of an existing Hours record opens the edit page for a new
            // entry.
            await Navigation.PushAsync(new ParticipantHoursEditPage(_actor, null, OnChangesSaved));

            IsBusy = false;
        }
    }
}
