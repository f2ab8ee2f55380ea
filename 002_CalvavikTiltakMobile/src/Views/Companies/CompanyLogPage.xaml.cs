/*
 * Shows a company's interaction log. Tapping an entry opens a details page for it with the company
 * id and contact list. The add button opens an edit page whose view model calls back into this
 * page to refresh the list.
 */
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.ViewModels;
using Calvavik.Tiltak.Entities.Entities;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Companies
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyLogPage : ContentPage
    {
        /// <summary>
        /// Kept so OnListDirtyFlagged refreshes the same view model bound to the page.
        /// </summary>
        private CompanyLogViewModel _vm;

        private List<ActorActor> _Contacts;
        private int _companyId;

        public CompanyLogPage(int companyId, List<ActorActor> contacts)
        {
            InitializeComponent();
            BindingContext = _vm = new CompanyLogViewModel(companyId, Navigation);
            _Contacts = contacts;
            _companyId = companyId;
        }

        protected async void LogListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Ignores taps while a navigation push is still running.
            if (IsBusy == true)
                return;

            IsBusy = true;
            try
            {
                var selectedItem = (ActorInteractionLog)e.SelectedItem;
                await Navigation.PushAsync(new CompanyLogDetailsPage(_companyId, selectedItem, _Contacts));
            }
            catch (Exception)
            {

            }
            finally
            {
                (sender as ListView).SelectedItem = null;
                // Reset in finally so later taps still work if the push throws.
                IsBusy = false;
            }
        }

        protected void AddButton_Clicked(object sender, EventArgs e)
        {
            async void addButtonClickedAction()
            {
                // A null log starts a new entry, and UpdateCommand lets the edit page refresh this
                // list after saving.
                var vm = new CompanyLogDetailsViewModel(_companyId, null, _Contacts, Navigation) { UpdateCommand = new Command(OnListDirtyFlagged) };
                await Navigation.PushAsync(new CompanyLogDetailsEditPage(vm));
            }

            addButtonClickedAction();
        }

        private void OnListDirtyFlagged()
        {
            // Reloads the list after the edit page reports a change.
            _vm.Refresh();
        }
    }
}
