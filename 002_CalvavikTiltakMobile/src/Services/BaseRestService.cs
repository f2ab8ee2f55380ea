using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Views;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Services
{
    /// <summary>
    /// Holds date format and HttpClient (with Authentication header applied, if there is a token to apply)
    /// Provides a method to take on-board a "lost" user (JWT has expired)
    /// </summary>
    public class BaseRestService
    {
        /// <summary>
        /// Date time zone handling: Unspecified
        /// </summary>
        protected readonly JsonSerializerSettings _dateFormat;
        
        /// <summary>
        /// Apply JWT from ApplicationStore
        /// </summary>
        protected readonly HttpClient _client;
        
        /// <summary>
        /// Pushed in during construction
        /// </summary>
        protected readonly INavigation Navigation;
        
        public BaseRestService(INavigation nav)
        {
            Navigation = nav;
            
            // Unspecified keeps date values as sent, without converting them to local or UTC time.
            _dateFormat = new JsonSerializerSettings
            {
                DateTimeZoneHandling = DateTimeZoneHandling.Unspecified
            };
            
            _client = new HttpClient();
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            
            // The token is read once here; a token stored after construction is not picked up by
            // this instance.
            var token = ApplicationStore.Token;
            if (!string.IsNullOrEmpty(token))
            {
                _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
        }

        /// <summary>
        /// Our JWT timed out and we need to take them to the login page
        /// </summary>
        public async void GoToLogin()
        {
            // Navigation may be null when the service is built without a page context; that case
            // throws instead of navigating.
            if (Navigation != null)
            {
                // Placing the login page before the current root and then popping to root leaves
                // the login page as the only page on the stack.
                Navigation.InsertPageBefore(new LoginPage(), Navigation.NavigationStack.First());
                await Navigation.PopToRootAsync();
            }
            else
            {
                throw new System.Exception("JWT timed out; \"Navigation\" not set, cannot navigate to LoginPage");
            }
        }
    }
}
