/*
 * Creates a to-do item through the API and returns the item as the server sends it back. It uses
 * the client, date settings and login redirect from BaseRestService.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Calvavik.Tiltak.Entities.Entities;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Services
{
    public class ToDoService : BaseRestService
    {
        public ToDoService(INavigation nav) : base(nav) { }

        public async Task<ToDoToDo> Create(ToDoToDo data)
        {
            // Stays null for null input, a non-success status or any exception. Only a successful
            // response fills it from the body.
            ToDoToDo success = null;
            if (data == null)
            {
                return success;  
            }

            var uri = Helpers.Endpoints.GetUrl(typeof(ToDoToDo));

            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(data, _dateFormat), Encoding.UTF8, "application/json");

                var response = await _client.PostAsync(uri, content);
                
                if (response.IsSuccessStatusCode)
                {
                    success = JsonConvert.DeserializeObject<ToDoToDo>(await response.Content.ReadAsStringAsync(), _dateFormat);
                } 
                else if (response.StatusCode == HttpStatusCode.Unauthorized)
                { 
                    // GoToLogin is async void and is not awaited, so the navigation to the login
                    // page is still running when this method returns null.
                    GoToLogin();
                }
            }
            catch (Exception)
            {
            }
            
            return success;
        }
    }
    
}
