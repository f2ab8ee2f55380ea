/*
 * Builds request URLs for the REST API. The base comes from ApplicationStore.Endpoint, and a
 * controller name is looked up from an entity type's simple name. GetUrl then appends an optional
 * id path segment and optional query parameters. Paging metadata and filters are serialized to
 * JSON with Newtonsoft and escaped as single query values, followed by any extra key/value pairs.
 * The type-based GetUrl overload resolves the controller and delegates to the string-based one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Calvavik.Tiltak.Entities.Entities;
using Newtonsoft.Json;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Entities.Dto;

namespace Calvavik.Tiltak.Mobile.Helpers
{
    public static class Endpoints
    {
        //API endpoints
        public static string API_VALIDATE = "/account/validate";
        public static string API_LOGIN = "/account/login";
        public static string TOKEN_IS_ALIVE = "/account/isalive";
        public static string API_AVAILABLE = "/account/available";

        /// <summary>
        /// Read from the store on every access, so a changed endpoint takes effect on the next URL
        /// built.
        /// </summary>
        public static string API_BASE
        {
            get
            {
                return ApplicationStore.Endpoint;
            }
        }

        /// <summary>
        /// Keys are simple type names, taken by creating one instance of each entity when the class
        /// initializes. Several types may share a controller, as the actor entity and ActorDto both
        /// map to "Actor". Adding an entry whose type name already appears throws during
        /// initialization, which makes every member of Endpoints unusable.
        /// </summary>
        public static Dictionary<string, string> ControllerTypeMapping = new Dictionary<string, string>()
        {
            {new ActorInteractionLog().GetType().Name, "InteractionLog" },
            {new JobJobOffer().GetType().Name, "JobOffer" },
            {new JobJob().GetType().Name, "Job" },
            {new ActorInteractionLogType().GetType().Name, "InteractionLogType" },
            {new ActorActor().GetType().Name, "Actor" },
            {new ActorDto().GetType().Name, "Actor" },
            {new ActorIndustry().GetType().Name, "ActorIndustry" },
            {new ProgramEmployedIn().GetType().Name, "CompanyCategory" },
            {new ActorDeploymentStatus().GetType().Name, "DeploymentStatus" },
            {new HoursHours().GetType().Name, "Hours" },
            {new HoursHoursType().GetType().Name, "HoursType" },
            {new AbsenceAbsence().GetType().Name, "Absence" },
            {new AbsenceAbsenceType().GetType().Name, "AbsenceType" },
            {new JournalJournal().GetType().Name, "Journal" },
            {new JournalJournalType().GetType().Name, "JournalType" },
            {new JournalChapter().GetType().Name, "JournalChapter" },
            {new ProgramExternalPlacing().GetType().Name, "ExternalPlacing" },
            {new ProgramInternalPlacing().GetType().Name, "InternalPlacing" },
            {new AuthorizationUser().GetType().Name, "Account" },
            {new ToDoToDo().GetType().Name, "todo" },
            {new TaskActorDto().GetType().Name, "TaskActor" },
            {new TaskTaskActor().GetType().Name, "TaskActor" },
            {new ProgramProgramOrder().GetType().Name, "ProgramOrder" }
        };

        /// <summary>
        /// The lookup uses only the simple name, so the namespace plays no part. An unmapped type
        /// throws NotImplementedException naming the type.
        /// </summary>
        public static string GetControllerNameForClass(Type t)
        {
            if (ControllerTypeMapping.ContainsKey(t.Name))
            {
                return ControllerTypeMapping[t.Name];
            }
            throw new NotImplementedException("Missing controller mapping for type: " + t.Name);
        }

        public static string GetUrl(string controller, string id = null, ListPaginationMetadata paginatedParameters = null, Query filters = null, Dictionary<string, string> urlParams = null)
        {
            StringBuilder result = new StringBuilder();
            // An empty stored endpoint still yields "/" followed by the controller.
            result.Append(API_BASE +"/"+ controller);

            // A null or empty id adds no path segment.
            if (!String.IsNullOrEmpty(id))
            {
                result.Append("/" + id);
            }

            // Records whether a '?' has been written. With paging and filters, controller "Job"
            // and id "5", the result reads base/Job/5?paginatedParameters=…&filters=….
            bool appendedParams = false;

            if (paginatedParameters != null)
            {
                // Paging and filters are serialized to JSON and appended as escaped query values.
                result.Append("?paginatedParameters=" + Uri.EscapeDataString(JsonConvert.SerializeObject(paginatedParameters)));
                appendedParams = true;
            }

            if (filters != null)
            {
                // Filters are joined with '&' only when paging already opened the query string.
                result.Append($"{(appendedParams ? '&' : '?')}filters=" + Uri.EscapeDataString(JsonConvert.SerializeObject(filters)));
                appendedParams = true;
            }

            if (urlParams != null && urlParams.Count > 0)
            {
                // When urlParams come first, the output starts "?&". For example, controller "Job"
                // with {a=1} gives ".../Job?&a=1". Keys and values are escaped.
                if (!appendedParams)
                {
                    result.Append("?");
                    appendedParams = true;
                }

                foreach (var param in urlParams)
                {
                    // A null key or value makes Uri.EscapeDataString throw, so every pair must be
                    // fully set.
                    result.Append("&" + Uri.EscapeDataString(param.Key) + "=" + Uri.EscapeDataString(param.Value));
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Throws before any URL is built when the type has no controller mapping.
        /// </summary>
        public static string GetUrl(Type t, string id = null, ListPaginationMetadata paginatedParameters = null, Query filters = null, Dictionary<string, string> urlParams = null)
        {
            return GetUrl(GetControllerNameForClass(t), id, paginatedParameters, filters, urlParams);
        }
    }
}
