/*
 * Binds the page to a view model for one company's work offers and clears list selection after
 * each tap. When the page disappears, it asks the view model to save and runs the caller's command
 * only when saving returns true.
 */
using Calvavik.Tiltak.Mobile.ViewModels;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Companies
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyWorkOffersEditPage : ContentPage
    {
        private readonly CompanyWorkOffersEditViewModel _vm;
        /// <summary>
        /// May be null; it is checked before it is run.
        /// </summary>
        private readonly ICommand _onSavedChanges;
        public CompanyWorkOffersEditPage(int companyId, ICommand onSavedChanges)
        {
            InitializeComponent();
            BindingContext = _vm = new CompanyWorkOffersEditViewModel(companyId, Navigation);
            _onSavedChanges = onSavedChanges;
        }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            ((ListView)sender).SelectedItem = null;
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();

            // Saving runs on every disappearance, and the command gets a null parameter.
            if(await _vm.SaveChanges() && _onSavedChanges != null)
            {
                _onSavedChanges.Execute(null);
            }
        }
    }
}
