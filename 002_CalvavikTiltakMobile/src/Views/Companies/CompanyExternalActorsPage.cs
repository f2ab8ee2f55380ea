/*
 * Lists a company's external actors and opens a details page for the one tapped. The constructor
 * binds a view model that shares this page's navigation, then starts loading. The selection
 * handler uses the view model's busy flag to ignore taps while navigating.
 */
namespace Calvavik.Tiltak.Mobile.Views.Companies
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyExternalActorsPage : Xamarin.Forms.ContentPage
    {
        private Mobile.ViewModels.CompanyExternalActorsViewModel _vm;

        public CompanyExternalActorsPage(int companyId)
        {
            InitializeComponent();
            _vm = new Mobile.ViewModels.CompanyExternalActorsViewModel(Navigation);
            BindingContext = _vm;

            _vm.LoadData(companyId);
        }

        private async void ActorListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (_vm.IsBusy)
                return;

            _vm.IsBusy = true;

            var actor = (Mobile.Models.ActorListItemModel)e.SelectedItem;
            await Navigation.PushAsync(new ActorDetailsPage(actor.Actor, false, "Ekstern", false, null));

            var lv = sender as ListView;
            // Clearing the selection raises this handler again with a null item, but IsBusy is
            // still true here, so that call returns before the cast.
            lv.SelectedItem = null;

            _vm.IsBusy = false;
        }
    }
}
