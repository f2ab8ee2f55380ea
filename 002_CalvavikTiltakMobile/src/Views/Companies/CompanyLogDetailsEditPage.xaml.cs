/*
 * Edit page for a company log entry, bound to the CompanyLogDetailsViewModel it is given. On open
 * it clears the view model's change flag. When the base page enables the back-button override,
 * leaving asks for confirmation only if there are unsaved changes. The hardware back button is
 * routed through NavigationService.ConfirmBack.
 */
using System;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.ViewModels;
using Calvavik.Tiltak.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Companies
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyLogDetailsEditPage : BaseContentPage
    {
        CompanyLogDetailsViewModel _vm;

        public CompanyLogDetailsEditPage(CompanyLogDetailsViewModel vm)
        {
            InitializeComponent();

            BindingContext = _vm = vm;

            // Clearing HasChanges here means only edits made after the page opens trigger the
            // lose-changes prompt.
            _vm.HasChanges = false;

            if (EnableBackButtonOverride)
            {
                CustomBackButtonAction = async () =>
                {
                    // With no changes the page pops at once; with changes it pops only if the user
                    // answers yes.
                    if (_vm.HasChanges)
                    {
                        var confirm = await DisplayAlert(null, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION, Constants.YES, Constants.NO);
                        if (confirm)
                        {
                            await Navigation.PopAsync(true);
                        }
                    }
                    else
                    {
                        await Navigation.PopAsync(true);
                    }
                };
            }
        }

        async void UserSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            // SelectedIndex is -1 when nothing is selected, so this guards the ItemsSource lookup.
            if (selectedIndex != -1)
            {
                var selectedItem = picker.ItemsSource[selectedIndex];
            }
        }

        async void LogType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            if (selectedIndex != -1)
            {
                var selectedItem = picker.ItemsSource[selectedIndex];
            }
        }

        protected override bool OnBackButtonPressed()
        {
            new NavigationService(Navigation).ConfirmBack(this, string.Empty, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION);

            // Returning true marks the press as handled, so Xamarin.Forms does not pop the page
            // itself.
            return true;
        }
    }
}
