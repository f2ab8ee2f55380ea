/*
 * Main menu page: its buttons push the company, participant, task and setup pages onto the
 * navigation stack, and logout clears the stored token and returns to a login page. Each handler
 * sets IsBusy for as long as its navigation or dialog is pending and returns at once if it is
 * already set, so extra taps in that time are ignored. On the first appearance that finds the
 * shared ApplicationStore flag unset, the page checks whether the token is still alive.
 */
using System;
using System.Linq;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.Views.Companies;
using Calvavik.Tiltak.Mobile.Views.Participant;
using Calvavik.Tiltak.Mobile.Views.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private async void CompaniesButton_OnClicked(object sender, EventArgs e)
        {
            if (IsBusy) return;
            // Reset only after the push completes, so taps during the transition do nothing.
            IsBusy = true;
            await Navigation.PushAsync(new CompanyListPage());
            IsBusy = false;
        }

        private async void ParticipantButton_OnClicked(object sender, EventArgs e)
        {
            if (IsBusy) return;
            IsBusy = true;
            await Navigation.PushAsync(new ParticipantListPage());
            IsBusy = false;
        }

        private async void SetupButton_OnClicked(object sender, EventArgs e)
        {
            if (IsBusy) return;
            IsBusy = true;
            await Navigation.PushAsync(new SetupPage(false));
            IsBusy = false;
        }

        private async void LogoutButton_OnClicked(object sender, EventArgs e)
        {
            if (IsBusy) return;
            IsBusy = true;
            var confirm = await DisplayAlert("Logg ut", "Er du sikker på at du vil logge ut?", "Ja", "Nei");
            if (confirm)
            {
                ApplicationStore.Token = null;
                // Inserting the login page beneath the current root and then popping to root
                // leaves the login page as the new root.
                Navigation.InsertPageBefore(new LoginPage(), Navigation.NavigationStack.First());
                await Navigation.PopToRootAsync();
            }

            IsBusy = false;
        }

        private async void TasksButton_OnClicked(object sender, EventArgs e)
        {
            if (IsBusy) return;
            IsBusy = true;
            await Navigation.PushAsync(new TaskListPage());
            IsBusy = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The flag is set before the check starts, so later appearances skip it even if the
            // check throws.
            if (!ApplicationStore.HasCheckedTokenValidity)
            {
                ApplicationStore.HasCheckedTokenValidity = true;
                // Not awaited; OnAppearing returns while the check runs.
                RunTokenCheckAsync();
            }
        }

        private async void RunTokenCheckAsync()
        {
            try
            {
                var service = new AuthenticationService();
                var tokenIsValid = await service.TokenIsAlive();
                if (!tokenIsValid)
                {
                    Navigation.InsertPageBefore(new LoginPage(), Navigation.NavigationStack.First());
                    await Navigation.PopToRootAsync();
                }
            }
            catch (Exception)
            {
                // A failed check is ignored and the user stays on this page.
                return;
            }
        }
    }
}
