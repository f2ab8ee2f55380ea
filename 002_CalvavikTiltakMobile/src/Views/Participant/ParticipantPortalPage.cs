/*
 * Sets up a participant portal page: it loads the compiled XAML layout, then binds a view model
 * built from the given actor and this page's navigation.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using CalvavikTheme.CSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantPortalPage : ContentPage
    {
        readonly ParticipantPortalViewModel _vm;
        public ParticipantPortalPage(ActorActor actor)
        {
            InitializeComponent();

            // The same view model goes into _vm and BindingContext, and receiving Navigation lets
            // it navigate from this page.
            BindingContext = _vm = new ParticipantPortalViewModel(actor, Navigation);
        }
        
    }
}
