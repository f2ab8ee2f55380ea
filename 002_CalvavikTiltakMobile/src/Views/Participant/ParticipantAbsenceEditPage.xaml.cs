/*
 * Hosts an absence editor: the constructor builds the view model, which is also the binding
 * context, and the first OnAppearing initializes it, while both back paths ask before leaving.
 */
using System.Windows.Input;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantAbsenceEditPage : BaseContentPage
    {
        private readonly ParticipantAbsenceEditViewModel _vm;
        private bool _isInitialized;

        public ParticipantAbsenceEditPage(ActorActor actor, AbsenceAbsence absence, ICommand onChangesSaved)
        {
            InitializeComponent();

            BindingContext = _vm = new ParticipantAbsenceEditViewModel(actor, absence, onChangesSaved, Navigation);

            if (EnableBackButtonOverride)
            {
                CustomBackButtonAction = async () =>
                {
                    // The short-circuit skips the prompt when nothing changed; otherwise the page
                    // pops only if the user picks the YES button.
                    if (!_vm.HasChanges || await DisplayAlert(null, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION, Constants.YES, Constants.NO))
                    {
                        await Navigation.PopAsync();
                    }
                };
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // OnAppearing fires again whenever the page reappears, so this flag keeps Initialize
            // to a single run.
            if (!_isInitialized)
            {
                _vm.Initialize();
                _isInitialized = true;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            new NavigationService(Navigation).ConfirmBack(this, string.Empty, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION);

            // Returning true marks the press as handled, so Xamarin.Forms does not pop the page
            // itself.
            return true;
        }
    }
}
