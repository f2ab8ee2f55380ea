/*
 * Carries one activity log entry as nullable ids plus two text fields, so any id can be left
 * unset.
 */
namespace Calvavik.Tiltak.Entities.Dto
{
    public class ActivityLogDto
    {
        public int? ActivityLogId { get; set; }
        public int? UserId { get; set; }
        public int? RelatedActorId { get; set; }
        public int? ViewedTableId { get; set; }
        public string Description { get; set; }
        public string EntityName { get; set; }
    }
}
