/*
 * Shows one company's work offers through a view model that the page also keeps for itself. The
 * edit button opens an edit page and hands it a command that reloads this list for the same
 * company id.
 */
using System;
using Calvavik.Tiltak.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Companies
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyWorkOffersPage : ContentPage
    {
        private CompanyWorkOffersViewModel _vm;
        private int _companyId;

        public CompanyWorkOffersPage(int companyId)
        {
            InitializeComponent();
            // Because the binding context and _vm are one instance, reloading through _vm
            // refreshes what this page displays.
            BindingContext = _vm = new CompanyWorkOffersViewModel(companyId, Navigation);
            _companyId = companyId;
        }

        public async void EditButton_OnClicked(object sender, EventArgs e)
        {
            // Invoking the passed command runs ForceUpdate.
            await Navigation.PushAsync(new CompanyWorkOffersEditPage(_companyId, new Command(ForceUpdate)));
        }

        private void ForceUpdate()
        {
            _vm.LoadData(_companyId);
        }

        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            ((ListView) sender).SelectedItem = null;
        }
    }
}
