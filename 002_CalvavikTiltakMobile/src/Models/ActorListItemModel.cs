using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Entities.Entities;

namespace Calvavik.Tiltak.Mobile.Models
{
    /// <summary>
    /// A contact or participant row: CompanyListItemModel's contact details and dates over an
    /// ActorActor.
    /// </summary>
    public class ActorListItemModel : CompanyListItemModel
    {
        public new ActorActor Actor { get; }

        public ActorListItemModel(ActorActor actor) : base(new ActorDto(actor))
        {
            Actor = actor;
        }
    }
}
