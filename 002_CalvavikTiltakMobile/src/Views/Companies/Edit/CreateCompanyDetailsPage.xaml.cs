/*
 * Steps of a form numbered from 1, so default(FormState) is 0 and matches no named step.
 */
namespace Calvavik.Tiltak.Mobile.Views.Companies.Edit
{
    public enum FormState
    {
        First = 1,
        Second,
        Final
    }
}
