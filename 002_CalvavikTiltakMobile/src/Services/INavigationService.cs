/*
 * Contract for a back action on a page that asks for confirmation with the given title and
 * message.
 */
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Services
{
    public interface INavigationService
    {
        void ConfirmBack(Page p, string title, string message);
    }
}
