/*
 * Links one program order to one addition by their two ids, with a reference to each and no audit
 * fields.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramProgramOrderAddition
    {
        public int ProgramOrderId { get; set; }
        public int AdditionId { get; set; }

        public ProgramAddition Addition { get; set; }
        public ProgramProgramOrder ProgramOrder { get; set; }
    }
}
