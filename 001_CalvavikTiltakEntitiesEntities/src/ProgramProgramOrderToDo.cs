namespace Calvavik.Tiltak.Entities.Entities
{
    public partial class ProgramProgramOrderToDo
    {
        /// <summary>
        /// This is a join row; the pair of ids identifies the link.
        /// </summary>
        public int ProgramOrderId { get; set; }
        public int ToDoId { get; set; }

        public ProgramProgramOrder ProgramOrder { get; set; }
        public ToDoToDo ToDo { get; set; }
    }
}
