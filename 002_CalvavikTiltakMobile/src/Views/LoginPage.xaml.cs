/*
 * Handles the login screen: credentials are checked through the view model, then success stores
 * the user name and replaces this page with a two-factor page holding them, while failure shows
 * the returned message.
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
	public partial class LoginPage
	{
	    private readonly LoginViewModel _vm;

	    public LoginPage()
		{
			InitializeComponent();
            BindingContext = _vm = new LoginViewModel(new AuthenticationService(), Navigation);
		}

	    private async void LoginButton_OnClicked(object sender, EventArgs e)
	    {
		    var response = await _vm.ValidateCredentials();

		    if (response.Success)
		    {
			    ApplicationStore.Set(Constants.USERNAME_IDENTIFIER, _vm.UserName);
			    var loginDto = new LoginDto()
			    {
				    UserName = _vm.UserName,
				    Password = _vm.Password
			    };

				// Inserting before this page and then popping leaves the two-factor page in its
				// place, so going back does not return to login.
				Navigation.InsertPageBefore(new TwoFactorAuthPage(loginDto), this);
			    await Navigation.PopAsync();
		    }
            else
		    {
			    messageLabel.Text = response.Message;
			    messageLabel.IsVisible = true;
		    }
		}

        private async void OnSettingsClicked(object sender, EventArgs e)
        {
            // Stops repeated taps from pushing several setup pages while one push is awaited.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            await Navigation.PushAsync(new SetupPage(false));
            IsBusy = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A known user name moves focus straight to the password.
            if(!string.IsNullOrEmpty(_vm.UserName)) passwordEntry.Focus();
        }

    }
}
