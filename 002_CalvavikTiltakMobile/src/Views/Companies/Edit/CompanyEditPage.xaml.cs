/*
 * Runs a three-step company edit form whose CompanyEditViewModel is the binding context. Each Next
 * click validates the current step in the view model before advancing State, then
 * EvaluateVisibility shows one content section. An overridden back button asks for confirmation
 * when there are unsaved changes.
 */
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.ViewModels;
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Companies.Edit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyEditPage : BaseContentPage
    {
        private readonly CompanyEditViewModel _vm;
        private FormState State = FormState.First;

        public CompanyEditPage(int? companyId, ICommand onSavedCommand)
        {
            InitializeComponent();

            // The view model receives this page's Navigation, and _vm is kept for HasChanges and
            // step validation.
            BindingContext = _vm = new CompanyEditViewModel(companyId, onSavedCommand, Navigation);

            if (this.EnableBackButtonOverride)
            {
                this.CustomBackButtonAction = async () =>
                {
                    // Pops immediately when nothing changed; otherwise pops only if the user
                    // answers yes.
                    if (!_vm.HasChanges || await DisplayAlert(null, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION, Constants.YES, Constants.NO))
                    {
                        await Navigation.PopAsync(true);
                    }
                };
            }
        }

        public void OnNextClicked()
        {
            // The step being left is validated, so State advances only when it passes; a failed
            // check still refreshes visibility.
            if (State <= FormState.Final && _vm.ValidatePartial(State)) State += 1;
            EvaluateVisibility();
        }

        private void EvaluateVisibility()
        {
            if (State == FormState.First)
            {
                Content1.IsVisible = true;
                Content2.IsVisible = false;
                Content3.IsVisible = false;
            }
            else if (State == FormState.Second)
            {
                Content1.IsVisible = false;
                Content2.IsVisible = true;
                Content3.IsVisible = false;
            }
            else
            {
                // Any state other than First or Second shows the third section.
                Content1.IsVisible = false;
                Content2.IsVisible = false;
                Content3.IsVisible = true;
            }
        }

        /// <summary>
        /// The XAML event handler forwards to the public overload.
        /// </summary>
        private void OnNextClicked(object sender, EventArgs e)
        {
            OnNextClicked();
        }
    }
}
