/*
 * Pairs one position with one competence type, which gives a many-to-many link between the two.
 */
namespace Calvavik.Tiltak.Entities.Entities
{
    public class PositionPositionCompetenceType
    {
        public int CompetenceTypeId { get; set; }
        public int PositionId { get; set; }

        public CompetenceCompetenceType CompetenceType { get; set; }
        public PositionPosition Position { get; set; }
    }
}
