/*
 * Code-behind for a page that edits one hours record. It builds a view model from the actor, the
 * hours and a save callback, and runs that view model's one-time setup on first appearance. Back
 * navigation asks for confirmation before changes are lost. A slider handler snaps values to
 * quarter steps, and a picker handler passes a new program order to the view model only after
 * setup and once changes exist.
 */
namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    using Calvavik.Tiltak.Entities.Entities;
    using Calvavik.Tiltak.Mobile.Helpers;
    using Calvavik.Tiltak.Mobile.Services;
    using Calvavik.Tiltak.Mobile.ViewModels.Participant;
    using System;
    using System.Windows.Input;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantHoursEditPage : BaseContentPage
    {
        private readonly ParticipantHoursEditViewModel _vm;

        const double STEP_VALUE = .25;
        /// <summary>
        /// OnAppearing also fires when a page pushed above this one is popped, so this flag limits
        /// Initialize to the first appearance.
        /// </summary>
        private bool _isInitialized = false;

        public ParticipantHoursEditPage(ActorActor actor, HoursHours hours, ICommand onChangesSaved)
        {
            this.InitializeComponent();

            BindingContext = _vm = new ParticipantHoursEditViewModel(actor, hours, onChangesSaved, this.Navigation);

            if (EnableBackButtonOverride)
            {
                CustomBackButtonAction = async () => {
                    // With no pending changes the page pops without asking.
                    var navigateBack = !_vm.HasChanges;

                    if (!navigateBack)
                    {
                        navigateBack = await DisplayAlert(null, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION, Constants.YES, Constants.NO);
                    }

                    if (navigateBack)
                    {
                        await Navigation.PopAsync();
                    }
                };
            }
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

        protected override bool OnBackButtonPressed()
        {
            var navigationService = new NavigationService(Navigation);
            navigationService.ConfirmBack(this, string.Empty, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION);

            // Returning true stops the platform's default back navigation, leaving it to the
            // confirm call.
            return true;
        }

        private void OnHoursSliderValueChanged(object sender, ValueChangedEventArgs e)
        {
            // For example, 1.3 / 0.25 = 5.2 rounds to 5, giving 1.25. Setting Value raises this
            // event again, but the snapped value maps to itself, so the loop settles.
            var newStep = Math.Round(e.NewValue / STEP_VALUE);
            ((Slider)sender).Value = newStep * STEP_VALUE;
        }

        private void ProgramOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (sender as Picker);

            // This skips picker changes raised while the view model is still loading.
            if (!_vm.IsInitializing && _vm.HasChanges)
            {
                _vm.SetCommitmentNoSuggestion((picker.SelectedItem as ProgramProgramOrder));
            }
        }
    }
}
