/*
 * Persists session values in the Settings plugin's store, which is read through
 * CrossSettings.Current on every access, so nothing is cached in memory. It offers generic string
 * access by key plus typed properties for the token, a token-validity flag, the API endpoint and
 * the current actor. The current actor is kept twice: as JSON under CURRENT_ACTOR and as its id
 * under CURRENT_ACTOR + "Id". Setting the actor writes the id before the JSON.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Calvavik.Tiltak.Entities.Entities;
using Newtonsoft.Json;
using System;

namespace Calvavik.Tiltak.Mobile.Helpers
{
    public class ApplicationStore
    {
        #region Settings provider

        private static ISettings AppSettings => CrossSettings.Current;

        public static string Get(string key)
        {
            // A missing key returns null here, whereas Token and Endpoint fall back to the empty
            // string.
            return AppSettings.GetValueOrDefault(key, (string)null);
        }

        public static void Set(string key, string val)
        {
            AppSettings.AddOrUpdateValue(key, val);
        }

        public static bool ContainsKey(string key)
        {
            return AppSettings.Contains(key);
        }
        #endregion

        #region Session parameters

        public static string Token
        {
            get
            {
                return AppSettings.GetValueOrDefault(Constants.TOKEN_IDENTIFIER, string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(Constants.TOKEN_IDENTIFIER, value);
            }
        }

        public static bool HasCheckedTokenValidity
        {
            get
            {
                // A flag that was never written reads as false.
                if (!ContainsKey(Constants.TOKEN_VALID_CHECK)) return false;
                return AppSettings.GetValueOrDefault(Constants.TOKEN_VALID_CHECK, false);
            }
            set
            {
                AppSettings.AddOrUpdateValue(Constants.TOKEN_VALID_CHECK, value);
            }
        }

        public static string Endpoint
        {
            get
            {
                return AppSettings.GetValueOrDefault(Constants.API_ENDPOINT_IDENTIFIER, string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(Constants.API_ENDPOINT_IDENTIFIER, value);
            }
        }

        public static int? CurrentActorId
        {
            get
            {
                // The id is stored as text. For example, "42" returns 42, while an absent, empty
                // or non-numeric value fails the parse and yields null.
                if(int.TryParse(AppSettings.GetValueOrDefault(Constants.CURRENT_ACTOR + "Id", string.Empty), out int res))
                {
                    return res;
                }
                return null;
            }
            set
            {
                // A null id is passed on as a null string instead of removing the key.
                AppSettings.AddOrUpdateValue(Constants.CURRENT_ACTOR+ "Id", value != null ? value.Value.ToString() : null);
            }
        }

        public static ActorActor CurrentActor
        {
            get
            {
                var asString = AppSettings.GetValueOrDefault(Constants.CURRENT_ACTOR, string.Empty);
                if (!string.IsNullOrEmpty(asString))
                {
                    // Text that fails to deserialize is swallowed by the empty catch, and the
                    // getter falls through to return null.
                    try
                    {
                        return JsonConvert.DeserializeObject<ActorActor>(asString);
                    }
                    catch(Exception)
                    {
                    }
                }
                    
                return null;
            }
            set
            {
                // Setting null writes a null string under CURRENT_ACTOR but does not touch the
                // stored id, so CurrentActorId can still return the previous actor's id.
                string asString = null;
                if (value != null)
                {
                    asString = JsonConvert.SerializeObject(value);
                    CurrentActorId = value.ActorId;
                }
                AppSettings.AddOrUpdateValue(Constants.CURRENT_ACTOR, asString);
            }
        }

        #endregion
    }
}
