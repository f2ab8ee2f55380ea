/*
 * Shows one actor's placings through a view model that serves as the binding context and is given
 * the page's Navigation; row taps are passed to that view model, then the list selection is
 * cleared.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantProgramOrderPage : ContentPage
    {
        private readonly ParticipantProgramOrderViewModel _vm;
        private readonly ActorActor _actor;
        public ParticipantProgramOrderPage(ActorActor actor)
        {
            InitializeComponent();
            BindingContext = _vm = new ParticipantProgramOrderViewModel(actor, Navigation);
            _actor = actor;
        }
        private async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var lw = (ListView)sender;
            var selectedPlacing = (ParticipantProgramOrderViewModel.PlacingRow)lw.SelectedItem;
            // Clearing the selection below fires this handler again with a null item, which this
            // check skips.
            if (selectedPlacing != null)
            {
                await _vm.OnItemSelected(selectedPlacing);
            }
            // Resetting lets the same row be tapped again, since ItemSelected only fires when the
            // selection changes.
            lw.SelectedItem = null;
        }
    }
}
