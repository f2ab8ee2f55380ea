using System.Collections.Generic;
using System.Threading.Tasks;
using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Services
{
    /// <summary>
    /// The generic actor service plus the actor routes that are not plain lists of ActorActor.
    /// </summary>
    public class ActorService : GenericRestService<ActorActor>
    {
        private const string CONTROLLER = "Actor";

        public ActorService(INavigation nav) : base(nav) { }

        /// <summary>
        /// The signed-in user's own actor, or null.
        /// </summary>
        public async Task<ActorActor> GetCurrentActor()
        {
            return await GetItem<ActorActor>(Endpoints.GetUrl(CONTROLLER, "current"));
        }

        /// <summary>
        /// A page of participants; onlyMine limits them to those the signed-in user is responsible for.
        /// </summary>
        public async Task<PagedList<ParticipantDto>> GetParticipants(ListPaginationMetadata paginatedParameters, Query filters, bool onlyMine)
        {
            var urlParams = new Dictionary<string, string> { { "mine", onlyMine ? "true" : "false" } };
            return await GetPage<ParticipantDto>(Endpoints.GetUrl(CONTROLLER, "participants", paginatedParameters, filters, urlParams));
        }

        /// <summary>
        /// The participants placed at the company now, with their program orders and external placings.
        /// </summary>
        public async Task<List<ActorActor>> GetExternallyPlacedActorsForActor(int actorId)
        {
            return await GetPage<ActorActor>(Endpoints.GetUrl(CONTROLLER, actorId + "/externallyplaced"));
        }
    }
}
