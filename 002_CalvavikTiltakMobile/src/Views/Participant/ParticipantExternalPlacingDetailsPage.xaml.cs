/*
 * Code-behind for a compiled-XAML page showing one external placing; the constructor loads the
 * layout, then binds a view model built from that placing and the page's navigation.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantExternalPlacingDetailsPage : ContentPage
    {
        private readonly ParticipantExternalPlacingDetailsViewModel _vm;

        public ParticipantExternalPlacingDetailsPage(ProgramExternalPlacing placing)
        {
            InitializeComponent();
            // The view model gets this page's own Navigation instance, not a shared one.
            BindingContext = _vm = new ParticipantExternalPlacingDetailsViewModel(placing, Navigation);
        }
    }
}
