/*
 * Completes login with a second-factor code and then records the logged-in actor. TwoFactorCode
 * reads and writes the code on the LoginDto passed in, Login sends that DTO to the authentication
 * service, and GetAndSaveCurrentActor fetches the current actor through ActorService and stores it
 * in ApplicationStore.CurrentActor.
 */
using System;
using System.Threading.Tasks;

using Calvavik.Tiltak.Mobile.Dto;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;

using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class TwoFactorAuthViewModel: BaseViewModel
    {
        private readonly IAuthenticationService _service;
        private readonly LoginDto _login;

        public string TwoFactorCode
        {
            get { return _login.TwoFactorCode; }
            set
            {
                // Notification is raised only when the code actually changes.
                if (_login.TwoFactorCode != value)
                {
                    _login.TwoFactorCode = value;
                    OnPropertyChanged(nameof(TwoFactorCode));
                }
            }
        }

        public TwoFactorAuthViewModel(IAuthenticationService service, LoginDto login, INavigation nav = null): base(nav)
        {
            _service = service;
            _login = login;
        }

        public async Task<bool> Login()
        {
            IsBusy = true;

            bool loginSuccess = await _service.Login(_login);
            IsBusy = false;
            return loginSuccess;
        }

        public async Task<bool> GetAndSaveCurrentActor()
        {
            var actorService = new ActorService(Navigation);

            var currentActor = await actorService.GetCurrentActor();

            // When no actor comes back, the method returns false and leaves ApplicationStore
            // unchanged.
            if (currentActor != null)
            {
                ApplicationStore.CurrentActor = currentActor;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
