/*
 * Shows a task's details, bound to a view model built from the task, asks before leaving with
 * unsaved changes, and initializes the view model on first appearance.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.ViewModels.Tasks;
using Calvavik.Tiltak.Entities.Dto;

namespace Calvavik.Tiltak.Mobile.Views.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaskDetailsPage : BaseContentPage
    {

        private readonly TaskDetailsViewModel _vm;

        public TaskDetailsPage(TaskActorDto task)
        {
            InitializeComponent();
            BindingContext = _vm = new TaskDetailsViewModel(task, Navigation);

            // Custom back button handling
            if (EnableBackButtonOverride)
            {
                CustomBackButtonAction = async () =>
                {
                    // Pops straight away when nothing changed; otherwise leaves only if the user
                    // picks the accept button, for which DisplayAlert returns true.
                    if (_vm.HasChanges && !await DisplayAlert(null, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION, Constants.YES, Constants.NO))
                        return;

                    await Navigation.PopAsync();
                };
            }

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Stops Initialize from running again when the page reappears, such as after returning
            // from a pushed page.
            if (!IsInitialized)
            {
                _vm.Initialize();
                IsInitialized = true;
            }
        }

    }
}
