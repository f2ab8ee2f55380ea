using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }

        protected override void OnStart()
        {
            // Reset on every launch so the saved login counts as not yet checked, even if an
            // earlier run checked it.
            ApplicationStore.HasCheckedTokenValidity = false;
            MainPage = GetInitialPage();
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }

        /// <summary>
        /// Endpoint is tested before token, so a saved token without a server address still opens
        /// setup. Null and empty strings both count as missing.
        /// </summary>
        private Page GetInitialPage()
        {
            // Check if url is present
            if (!string.IsNullOrEmpty(ApplicationStore.Endpoint))
            {
                // Check if login token is present
                if (!string.IsNullOrEmpty(ApplicationStore.Token))
                {
                    return new NavigationPage(new MainPage());
                }

                // Go to login
                return new NavigationPage(new LoginPage());
            }

            // Go to setup 
            return new NavigationPage(new SetupPage(true));
        }

        private void ClearDataTest()
        {
            ApplicationStore.Endpoint = null;
            ApplicationStore.Token = null;
        }
    }
}
