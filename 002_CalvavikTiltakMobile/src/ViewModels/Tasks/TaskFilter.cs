/*
 * Task list filter choices, with All as the zero default, followed by the current and the next
 * week.
 */
namespace Calvavik.Tiltak.Mobile.ViewModels.Tasks
{
    public enum TaskFilter
    {
        All = 0,
        CurrentWeek = 1,
        NextWeek = 2,
    }
}
