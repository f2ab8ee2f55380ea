/*
 * Holds the login form state and checks the credentials through the injected authentication
 * service. The constructor prefills UserName from the value kept in ApplicationStore under the
 * user-name key. ValidateCredentials packs UserName and Password into a LoginDto and returns the
 * service's response unchanged for the page to act on.
 */
using System;
using System.Threading.Tasks;

using Calvavik.Tiltak.Mobile.Dto;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.Views;

using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class LoginViewModel: BaseViewModel
    {
        private readonly IAuthenticationService _service;

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set
            {
                // Notification is raised only when the value actually differs.
                if(_userName != value)
                {
                    _userName = value;
                    OnPropertyChanged(nameof(UserName));
                }
            }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged(nameof(Password));
                }
            }
        }

        public LoginViewModel(IAuthenticationService service, INavigation nav): base(nav)
        {
            _service = service;
            TryGetUserNameFromApplicationStore();
        }

        public async Task<LoginResponse> ValidateCredentials()
        {
            IsBusy = true;
            LoginDto login = new LoginDto
            {
                UserName = UserName,
                Password = Password
            };

            LoginResponse response = await _service.ValidateCredentials(login);
            IsBusy = false;
            return response;
        }

        /// <summary>
        /// If nothing is stored, or the stored value is empty, UserName keeps its current value.
        /// </summary>
        public void TryGetUserNameFromApplicationStore()
        {
            var userName = ApplicationStore.Get(Constants.USERNAME_IDENTIFIER);
            if (!string.IsNullOrEmpty(userName))
            {
                UserName = userName;
            }
        }
    }
}
