/*
 * Runs the second login step: the view model gets the login data and an authentication service,
 * and the button asks it to log in. On success the page marks the token as checked, saves the
 * current actor and replaces itself with the main page. On failure it shows a wrong-code message.
 */
using System;
using Calvavik.Tiltak.Mobile.Dto;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TwoFactorAuthPage : ContentPage
    {
        private readonly TwoFactorAuthViewModel _vm;

        public TwoFactorAuthPage(LoginDto login)
        {
            InitializeComponent();
            // The same instance backs the XAML bindings and the Login call, so entered values
            // reach it.
            BindingContext = _vm = new TwoFactorAuthViewModel(new AuthenticationService(), login);
        }

        private async void TwoFactorValidationButton_OnClicked(object sender, EventArgs e)
        {
            var loggedIn = await _vm.Login();
            if (loggedIn)
            {
                ApplicationStore.HasCheckedTokenValidity = true;
                await _vm.GetAndSaveCurrentActor();
                // Inserting the main page below this one and then popping leaves the main page
                // where this page was, so going back does not return to code entry.
                Navigation.InsertPageBefore(new MainPage(), this);
                await Navigation.PopAsync();
            }
            else
            {
                messageLabel.Text = Constants.MessageWrongTwoFactorCode;
                messageLabel.IsVisible = true;
            }
        }
    }
}
