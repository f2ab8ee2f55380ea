using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Services
{
    /// <summary>
    /// This generic service "wraps up" all the various REST methods so we can use a single controller in the backend, requiring less code.
    /// </summary>
    public class GenericRestService<T> : BaseRestService, IRestService<T>
    {   
        // Gets passed into the BaseRestService constructor:
        public GenericRestService(INavigation nav) : base(nav) { }

        /// <summary>
        /// Create a new entity
        /// </summary>
        /// <param name="data">The entity to be created</param>
        /// <returns>True if successful</returns>
        public async Task<bool> Create(T data)
        {
            if (data == null)
            {
                return false;
            }

            var success = false;
            // The URL is derived from the entity type, so every T needs a route known to
            // Endpoints.
            var uri = Endpoints.GetUrl(typeof(T));

            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(data, _dateFormat), Encoding.UTF8, "application/json");

                var response = await _client.PostAsync(uri, content);
                success = response.IsSuccessStatusCode;

                // Only 401 sends the user to login; other failures just return false.
                if (!success && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // GoToLogin is not awaited, so this method returns while navigation is still
                    // in progress.
                    GoToLogin();
                }
            }
            catch (Exception)
            {
            }

            return success;
        }

        /// <summary>
        /// Delete an existing entity
        /// </summary>
        /// <param name="id">The id of the entity to be deleted</param>
        /// <returns>True if successful</returns>
        public async Task<bool> Delete(int id)
        {
            var success = false;
            // The id goes into the URL path; no check is made that it exists or is positive.
            var uri = Endpoints.GetUrl(typeof(T), id.ToString());

            try
            {
                var response = await _client.DeleteAsync(uri);
                success = response.IsSuccessStatusCode;
                
                if (!success && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    GoToLogin();
                }
            }
            catch (Exception)
            {
            }

            return success;
        }

        /// <summary>
        /// Get an existing entity
        /// </summary>
        /// <param name="id">The id of the entity to be retrieved</param>
        /// <returns>The entity with the specified id</returns>
        public async Task<T> Get(int id)
        {
            // Passing null filters makes this the plain single-entity lookup.
            return await Get(id, null);
        }

        /// <summary>
        /// Overload for Get(int id) - allow a call with "filters" (this is how we Get a single entity for a "dropdown" search) 
        /// </summary>
        /// <param name="id">The id of the entity to be retrieved</param>
        /// <param name="filters">Filters applied onto the Query</param>
        /// <returns>The requested entity - if found</returns>
        public async Task<T> Get(int id, Query filters)
        {
            return await GetItem<T>(Endpoints.GetUrl(typeof(T), id.ToString(), null, filters));
        }

        /// <summary>
        /// Reads one object of any type from a built URL, as Get(id, filters) does.
        /// </summary>
        protected async Task<TItem> GetItem<TItem>(string uri)
        {
            try
            {
                var response = await _client.GetAsync(uri);
                
                if (response.IsSuccessStatusCode)
                {
                    return JsonConvert.DeserializeObject<TItem>(await response.Content.ReadAsStringAsync(), _dateFormat);
                }

                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    GoToLogin();
                }
            }
            catch (Exception)
            {
            }
            
            // Not found, 401, other errors and exceptions all return default(T): null for
            // reference types, the zero value for value types.
            return default(TItem);
        }

        /// <summary>
        /// Get a list of entities. We can apply filters, pagination and pass in URL parameters, too
        /// </summary>
        /// <param name="paginatedParameters">Pagination parameters</param>
        /// <param name="filters">Query applied onto the URL</param>
        /// <param name="urlParams">Other URL parameters</param>
        /// <returns></returns>
        public async Task<PagedList<T>> Get(ListPaginationMetadata paginatedParameters,
            Query filters = null, Dictionary<string, string> urlParams = null)
        {
            return await GetPage<T>(Endpoints.GetUrl(typeof(T), null, paginatedParameters, filters, urlParams));
        }

        /// <summary>
        /// Reads one page of any type from a built URL, as the list Get does.
        /// </summary>
        protected async Task<PagedList<TItem>> GetPage<TItem>(string uri)
        {
            try
            {
                var response = await _client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var items = JsonConvert.DeserializeObject<List<TItem>>(await response.Content.ReadAsStringAsync(), _dateFormat);
                    
                    ListPaginationMetadata pagination = null;
                    try
                    {
                        // A missing header makes GetValues throw; the catch leaves pagination null
                        // so the fallback below applies.
                        pagination = JsonConvert.DeserializeObject<ListPaginationMetadata>(response.Headers.GetValues(Constants.PAGINATION_HEADER).FirstOrDefault());
                        
                    } catch (Exception) {}

                    // Example: 37 items with no header become page 1 of 1, page size 37, total 37.
                    if (pagination == null)
                    {
                        // we got back the entire list instead of a page
                        pagination = new ListPaginationMetadata
                        {
                            PageNumber = 1,
                            TotalPages = 1,
                            PageSize = items.Count,
                            TotalCount = items.Count
                        };
                    }

                    return new PagedList<TItem>(items, pagination.TotalCount, pagination.PageNumber, pagination.PageSize);
                }

                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    GoToLogin();
                }
            }
            catch (Exception)
            {
            }
            
            // Null means the request failed; an empty page is still returned as a PagedList.
            return null;
        }
        
        /// <summary>
        /// Update and entity
        /// </summary>
        /// <param name="id">Id of the entity to update</param>
        /// <param name="data">Data to update</param>
        /// <returns>True if successful</returns>
        public async Task<bool> Update(int id, T data)
        {
            // A null entity is rejected before any request is made.
            if (data == null)
            {
                return false;
            }

            var success = false;
            var uri = Endpoints.GetUrl(typeof(T), id.ToString());

            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(data, _dateFormat), Encoding.UTF8, "application/json");
            
                var response = await _client.PutAsync(uri, content);
                success = response.IsSuccessStatusCode;
                
                if (!success && response.StatusCode == HttpStatusCode.Unauthorized)
                {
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
