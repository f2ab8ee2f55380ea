/*
 * Date ranges for filtering hours: current month, previous month or current year. Current month is
 * the zero default.
 */
namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    public enum HoursDateFilterType
    {
        CurrentMonth = 0,
        LastMonth = 1,
        CurrentYear = 2
    }
}
