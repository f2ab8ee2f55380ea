/*
 * Links one task collection to one program type by the pair of ids, with a reference to each side.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class TaskTaskCollectionProgramType
    {
        public int TaskCollectionId { get; set; }
        public int ProgramTypeId { get; set; }

        public ProgramProgramType ProgramType { get; set; }
        public TaskTaskCollection TaskCollection { get; set; }
    }
}
