/*
 * Hosts the edit screen for a participant journal entry. The page builds its view model from the
 * actor id, the journal and the save callback. It initializes that view model once, on first
 * appearance, and routes both back paths through a confirmation about unsaved changes.
 */
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantJournalEditPage : BaseContentPage
    {
        private readonly ParticipantJournalEditViewModel _vm;
        /// <summary>
        /// Stops initialization from running again each time the page reappears, such as after
        /// returning from a pushed page.
        /// </summary>
        private bool _isInitialized;

        public ParticipantJournalEditPage(int actorId, JournalJournal journal, ICommand onSavedChangesCommand)
        {
            InitializeComponent();
            BindingContext = _vm = new ParticipantJournalEditViewModel(actorId, journal, onSavedChangesCommand, Navigation);

            if (EnableBackButtonOverride)
            {
                CustomBackButtonAction = new Action(async () =>
                {
                    // Pops straight away when nothing changed; otherwise it pops only after the
                    // user answers yes to the discard prompt.
                    if (!_vm.HasChanges || await DisplayAlert(null, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION, Constants.YES, Constants.NO))
                    {
                        await Navigation.PopAsync();
                    }
                });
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
            new NavigationService(Navigation).ConfirmBack(this, string.Empty, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION);
            // Returning true stops the platform's default back navigation, so leaving is decided
            // by ConfirmBack.
            return true;
        }
    }
}
