/*
 * Links one task to one task collection by the pair of ids, with a reference to each side.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class TaskTaskCollectionTask
    {
        public int TaskId { get; set; }
        public int TaskCollectionId { get; set; }

        public TaskTask Task { get; set; }
        public TaskTaskCollection TaskCollection { get; set; }
    }
}
