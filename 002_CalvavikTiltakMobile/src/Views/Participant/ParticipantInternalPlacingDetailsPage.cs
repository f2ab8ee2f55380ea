/*
 * Shows one internal placing on a page whose XAML bindings read from a view model built from that
 * placing and this page's Navigation.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantInternalPlacingDetailsPage : ContentPage
    {
        private readonly ProgramInternalPlacing _placing;
        private readonly ParticipantInternalPlacingDetailsViewModel _vm;

        public ParticipantInternalPlacingDetailsPage(ProgramInternalPlacing placing)
        {
            InitializeComponent();
            _placing = placing;
            // The same view model instance becomes the binding context and is kept in _vm, so code
            // on this page and the bindings share one object.
            BindingContext = this._vm = new ParticipantInternalPlacingDetailsViewModel(this._placing, Navigation);
        }
    }
}
