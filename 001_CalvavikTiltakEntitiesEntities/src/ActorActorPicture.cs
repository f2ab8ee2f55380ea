using System;

namespace Calvavik.Tiltak.Entities.Entities
{
    /// <summary>
    /// Picture of an actor, stored as raw bytes with its file extension.
    /// </summary>
    public class ActorActorPicture
    {
        public int ActorPictureId { get; set; }
        public byte[] Picture { get; set; }
        public string FileExtension { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ChangedDate { get; set; }
    }
}
