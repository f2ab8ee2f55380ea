/*
 * Shows one company's details on a page whose BindingContext is a CompanyDetailsViewModel. The
 * constructor starts an async load by company id, and once it finishes the view model's info and
 * address row lists are drawn as labels into two grids. Each button pushes a subpage for the
 * loaded company's ActorId. The edit page also gets a command that reloads the data and redraws
 * both grids. Pushes go through one IsBusy guard, so rapid taps open at most one page at a time.
 */
using System;
using System.Linq;
using Calvavik.Tiltak.Mobile.ViewModels;
using Calvavik.Tiltak.Mobile.Views.Companies.Edit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Companies
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyDetailsPage : ContentPage
    {
        /// <summary>
        /// Serves as the BindingContext and as the source of the Company and of the grid rows; it
        /// is the same instance for the page's lifetime.
        /// </summary>
        private readonly CompanyDetailsViewModel _vm;
        private bool _initialLoad;

        public CompanyDetailsPage(int companyId)
        {
            _initialLoad = true;

            InitializeComponent();

            BindingContext = _vm = new CompanyDetailsViewModel(Navigation);

            // InitGrids is async void and not awaited, so the constructor returns before the data
            // arrives and the grids fill in later.
            InitGrids(companyId);
        }

        private void EditButton_OnClicked(object sender, EventArgs e)
        {
            // Any exception from reading Company or building the target page is swallowed here, so
            // the tap simply does nothing.
            try
            {
                // ReloadData is wrapped in a Command so the edit page can make this page reload
                // and redraw its grids.
                NavigateTo(new CompanyEditPage(_vm.Company.ActorId, new Command(ReloadData)));
            }
            catch (Exception)
            {
            }
        }

        private void Contacts_OnClicked(object sender, EventArgs e)
        {
            try
            {
                NavigateTo(new CompanyContactListPage(_vm.Company.ActorId));
            }
            catch (Exception)
            {
            }
        }

        private void External_OnClicked(object sender, EventArgs e)
        {
            try
            {
                NavigateTo(new CompanyExternalActorsPage(_vm.Company.ActorId));
            }
            catch (Exception)
            {
            }
        }

        private void Work_OnClicked(object sender, EventArgs e)
        {
            try
            {
                NavigateTo(new CompanyWorkOffersPage(_vm.Company.ActorId));
            }
            catch (Exception)
            {
            }
        }

        private async void NavigateTo(ContentPage page)
        {
            // While a push is in progress, further taps return here without pushing a second page;
            // IsBusy clears once PushAsync completes.
            if (IsBusy)
                return;

            IsBusy = true;
            await Navigation.PushAsync(page);
            IsBusy = false;
        }

        private void Log_OnClicked(object sender, EventArgs e)
        {
            try
            {
                // Only contacts whose Suspended flag is false are copied into the list handed to
                // the log page.
                NavigateTo(new CompanyLogPage(_vm.Company.ActorId, _vm.Company.InverseContactForActor.Where(o => !o.Suspended).ToList()));
            }
            catch (Exception)
            {
            }
        }

        private async void InitGrids(int actorId)
        {
            InfoGrid.ColumnSpacing = 10;
            InfoGrid.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = new GridLength(0.07, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(100, GridUnitType.Auto) },
            };

            AddressGrid.ColumnSpacing = 10;
            AddressGrid.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = new GridLength(0.07, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(100, GridUnitType.Auto) },
            };

            // Rendering waits for the load because both row lists come from the view model.
            await _vm.LoadDataAsync(actorId);

            RenderInfoRows();
            RenderAddressRows();
        }

        private void RenderInfoRows()
        {
            // Clearing first makes a reload replace the labels instead of appending to them: 3
            // rows loaded twice would otherwise leave 12 labels.
            InfoGrid.Children.Clear();

            for (var i = 0; i < _vm.InfoGridRows.Count; i++)
            {
                var row = _vm.InfoGridRows[i];

                // Row i holds its icon in column 0, styled by that row's Style.
                InfoGrid.Children.Add(new Label
                {
                    Text = row.Icon,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = row.Style
                }, 0, i);

                // The row's text goes in column 2 and is truncated at the end if too long.
                InfoGrid.Children.Add(new Label
                {
                    Text = row.Text,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation
                }, 2, i);
            }
        }

        private void RenderAddressRows()
        {
            // Cleared for the same reason as the info grid, so each reload starts from an empty
            // grid.
            AddressGrid.Children.Clear();

            for (var i = 0; i < _vm.AddressGridRows.Count; i++)
            {
                var row = _vm.AddressGridRows[i];

                AddressGrid.Children.Add(new Label
                {
                    Text = row.Icon,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = row.Style
                }, 0, i);

                AddressGrid.Children.Add(new Label
                {
                    Text = row.Text,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation
                }, 2, i);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _initialLoad = false;
        }

        private async void ReloadData()
        {
            // Reloads by the ActorId of the company already loaded, so this runs only after the
            // first load has set Company.
            await _vm.LoadDataAsync(_vm.Company.ActorId);

            RenderInfoRows();
            RenderAddressRows();
        }
    }
}
