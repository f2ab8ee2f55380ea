using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Calvavik.Tiltak.Mobile.Dto;
using Calvavik.Tiltak.Mobile.Helpers;

namespace Calvavik.Tiltak.Mobile.Services
{
    /// <summary>
    /// Service containing methods calling API and AUTH server
    /// </summary>
    public class AuthenticationService : IAuthenticationService
    {
        /// <summary>
        /// One client serves every call, so the bearer header set by TokenIsAlive stays on it for
        /// all later requests from this instance.
        /// </summary>
        private readonly HttpClient _client;

        public AuthenticationService()
        {
            // Responses larger than 256000 bytes fail to buffer and surface as an exception rather
            // than a partial body.
            _client = new HttpClient
            {
                MaxResponseContentBufferSize = 256000
            };
        }

        /// <summary>
        /// Call the API to validate user credentials.
        /// </summary>
        /// <param name="login">The user credentials</param>
        /// <returns>The outcome of the validation</returns>
        public async Task<LoginResponse> ValidateCredentials(LoginDto login)
        {
            var content = new StringContent(JsonConvert.SerializeObject(login), Encoding.UTF8, "application/json");

            // Defaults stand for the case where no response arrives: a thrown request leaves
            // StatusCode at 500 and Success false.
            var loginResp = new LoginResponse
            {
                Success = false,
                StatusCode = 500
            };

            try
            {

                var response = await _client.PostAsync($"{Endpoints.API_BASE}{Endpoints.API_VALIDATE}", content);

                loginResp.Success = response.IsSuccessStatusCode;
                loginResp.StatusCode = (int) response.StatusCode;
                // The raw body is kept so LoginResponse.Message can map it to a user-facing text.
                loginResp.SystemMessage = await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                // Only the exception message is kept; StatusCode stays 500 so callers can tell a
                // transport failure from a server reply.
                loginResp.SystemMessage = $"Exception message: {e.Message}";
            }
            
            return loginResp;
        }

        /// <summary>
        /// Call the API to authenticate.
        /// Saves the returned JWT to the application store
        /// </summary>
        /// <param name="login">The user credentials</param>
        /// <returns>True is successful</returns>
        public async Task<bool> Login(LoginDto login)
        {
            var content = new StringContent(JsonConvert.SerializeObject(login), Encoding.UTF8, "application/json");

            try
            {
                var response = await _client.PostAsync($"{Endpoints.API_BASE}{Endpoints.API_LOGIN}", content);
            
                var jsonContent = await response.Content.ReadAsStringAsync();

                // The body is parsed before the status is checked, so a failed login whose body
                // has no token field stores a null token.
                var token = JsonConvert.DeserializeObject<TokenDto>(jsonContent);

                // The token is written even when the status is not a success; the return value is
                // what tells the caller the outcome.
                ApplicationStore.Token = token.Token;
            
                return response.IsSuccessStatusCode;
            }
            catch (Exception)  { }

            return false;
        }

        /// <summary>
        /// Hit an endpoint that requires authentication.
        /// Helpful for checking if the token is still valid
        /// </summary>
        /// <returns>True if the request succeeds</returns>
        public async Task<bool> TokenIsAlive()
        {
            var token = ApplicationStore.Token;
            // Without a stored token the endpoint is not called at all.
            if (!string.IsNullOrEmpty(token))
            {
                _client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                
                // Unlike the other calls this one has no try block, so a network failure
                // propagates to the caller.
                var isAlive = await _client.GetAsync($"{Endpoints.API_BASE}{Endpoints.TOKEN_IS_ALIVE}");
                return isAlive.IsSuccessStatusCode;
            }

            return false;
        }

        /// <summary>
        /// Check whether the API can be reached
        /// </summary>
        /// <param name="endpoint">The base address of the API</param>
        /// <returns>True when the API is available</returns>
        public async Task<bool> ApiIsAvailable(string endpoint)
        {
            var success = false;
            
            try
            {
                // The base address is passed in rather than taken from Endpoints, so an address
                // can be probed before it is used.
                var response = await _client.GetAsync($"{endpoint}{Endpoints.API_AVAILABLE}");
                success = response.IsSuccessStatusCode;
            }
            catch (Exception) { }

            return success; 
        }
    }
}
