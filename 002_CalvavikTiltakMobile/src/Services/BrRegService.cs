/*
 * Looks up organisation units in a register web API, either one unit by its number or a list by
 * name, and turns the JSON bodies into BrRegUnit objects. Both methods share one HttpClient that
 * asks for JSON. Search turns every failure into null, while GetByOrgNo returns null only on a
 * non-success status and lets exceptions from the request reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Calvavik.Tiltak.Mobile.Dto;

namespace Calvavik.Tiltak.Mobile.Services
{
    public class BrRegService : IBrRegService
    {
        /// <summary>
        /// Read once when the type is first used; the environment variable overrides the built-in
        /// base address.
        /// </summary>
        private static readonly string API_ENDPOINT = Environment.GetEnvironmentVariable("CALVAVIK_BRREG_API") ?? "https://data.brreg.no/enhetsregisteret/api";
        private const string API_UNIT_PARTIAL = "/enheter";

        protected readonly HttpClient _client;

        public BrRegService()
        {
            _client = new HttpClient();
            _client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Get one single OrgNo
        /// </summary>
        /// <param name="orgNo">Organisation Number</param>
        /// <returns>The BrRegUnit we're looking for</returns>
        public async Task<BrRegUnit> GetByOrgNo(string orgNo)
        {
            // The number goes into the path as given, without escaping.
            var url = $"{API_ENDPOINT}{API_UNIT_PARTIAL}/{orgNo}";

            var response = await _client.GetAsync(url);

            return !response.IsSuccessStatusCode ? null : JsonConvert.DeserializeObject<BrRegUnit>(await response.Content.ReadAsStringAsync());
        }

        public async Task<List<BrRegUnit>> Search(string search)
        {
            try
            {
                // The name is escaped for the query string and null becomes an empty string, so "a
                // b" is sent as "a%20b".
                var url = $"{API_ENDPOINT}{API_UNIT_PARTIAL}?navn={Uri.EscapeDataString(search ?? string.Empty)}";

                var response = await _client.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    var data = JsonConvert.DeserializeObject<BrRegResponse>(await response.Content.ReadAsStringAsync());
                    // An empty list of units is treated like no result, so callers get null rather
                    // than an empty list.
                    if (data?._embedded?.Enheter != null && data._embedded.Enheter.Any())
                    {
                        return data._embedded.Enheter;
                    }
                }
            }
            catch (Exception) { }

            // Null stands for a non-success status, no matches, or any exception.
            return null;
        }
    }
}
