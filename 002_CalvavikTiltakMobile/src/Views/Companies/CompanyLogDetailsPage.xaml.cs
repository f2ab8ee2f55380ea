/*
 * Shows one company interaction log entry by binding a view model built from the company id, entry
 * and contacts; the edit handler passes that same view model to the edit page.
 */
using System;
using System.Collections.Generic;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Companies
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyLogDetailsPage : ContentPage
    {
        private CompanyLogDetailsViewModel _vm;

        public CompanyLogDetailsPage(int companyId, ActorInteractionLog item, List<ActorActor> contacts)
        {
            InitializeComponent();

            BindingContext = _vm = new CompanyLogDetailsViewModel(companyId, item, contacts, Navigation);
        }
        
        private async void Edit_OnClicked(object sender, EventArgs e)
        {
            // Blocks repeated taps from pushing a second edit page while the first push is
            // awaited.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            await Navigation.PushAsync(new CompanyLogDetailsEditPage(_vm));

            IsBusy = false;
        }
    }
}
