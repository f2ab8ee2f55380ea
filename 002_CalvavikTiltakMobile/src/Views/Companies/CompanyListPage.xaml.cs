/*
 * Shows a list of companies bound to a view model that gets the page's navigation; tapping a row
 * opens that company's details, and the add button opens the edit page with a callback to refresh
 * the list.
 */
using System;
using Calvavik.Tiltak.Mobile.Views.Companies.Edit;
using Calvavik.Tiltak.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Companies
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyListPage : ContentPage
    {
        private readonly CompanyListViewModel _vm;

        public CompanyListPage()
        {
            InitializeComponent();
            BindingContext = _vm = new CompanyListViewModel(Navigation);
            // Lets the view model focus the search bar without holding the control; this relies on
            // InitializeComponent having created SearchBar.
            _vm.FocusSearchBarOnToggle = new Command(async () =>
            {
                SearchBar.Focus();
            });
        }

        private void CompanyView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selectedItem = (Models.CompanyListItemModel)e.SelectedItem;
            // Clearing the selection below re-raises this handler with a null item, which this
            // check skips; clearing also lets the same row be tapped again.
            if (selectedItem != null)
            {
                Navigation.PushAsync(new CompanyDetailsPage(selectedItem.Actor.Id.Value));
            }
            (sender as ListView).SelectedItem = null;
        }

        private async void AddButton_OnClicked(object sender, EventArgs e)
        {
            // The edit page receives _vm.Refresh as a command so it can reload this list.
            await Navigation.PushAsync(new CompanyEditPage(null,
                new Command(_vm.Refresh)));
        }
    }
}
