/*
 * Asks the user to confirm leaving a page and pops the navigation stack only when they answer yes.
 */
using System;
using Calvavik.Tiltak.Mobile.Helpers;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.Services
{
    public class NavigationService : INavigationService
    {
        private readonly INavigation _nav;

        public NavigationService(INavigation nav)
        {
            _nav = nav;
        }

        public void ConfirmBack(Page p, string title, string message)
        {
            // Runs on the main thread without awaiting it, so ConfirmBack returns before the user
            // answers.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await p.DisplayAlert(title, message, Constants.YES, Constants.NO))
                {
                    await _nav.PopAsync();
                }
            });
        }
    }
}
