/*
 * Category given to a company list item by CompanyListItemModel. Other is the zero default when no
 * icon rule matches.
 */
namespace Calvavik.Tiltak.Mobile.Models
{
    public enum CompanyFilterType
    {
        Other = 0,
        IsMine = 1,
        HasExternallyPlacedActor = 2
    }
}
