/*
 * Shows an edit page for an actor record whose state lives in a view model built from the
 * constructor arguments and the page's Navigation. The view model is initialized only on the
 * page's first appearance. Leaving the page asks for confirmation when the view model reports
 * unsaved changes, and then pops the page.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Extended;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Controls;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.ViewModels;
using Calvavik.Tiltak.Mobile.Behaviors;

namespace Calvavik.Tiltak.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActorEditPage : BaseContentPage
    {
        /// <summary>
        /// Same instance as BindingContext, kept typed so HasChanges and Initialize need no cast.
        /// </summary>
        private readonly ActorEditViewModel _vm;

        public ActorEditPage(ActorActor actor, int? systemActorType = null, int? contactForActorId = null, bool extendedView = false, bool showPicture = false, ICommand onChangeCommand = null) 
        {
            InitializeComponent();

            BindingContext = _vm = new ActorEditViewModel(actor, systemActorType, contactForActorId, extendedView, showPicture, onChangeCommand, Navigation);

            // When the override is off, no custom action is set here.
            if (EnableBackButtonOverride)
            {
                CustomBackButtonAction = async () =>
                {
                    // Starts true, so without changes the page pops without a prompt; otherwise
                    // DisplayAlert returns true only for Yes.
                    var revokeChanges = true;
                    if (_vm.HasChanges)
                    {
                        revokeChanges = await DisplayAlert(null, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION, Constants.YES,
                            Constants.NO);
                    }

                    if (revokeChanges)
                    {
                        await Navigation.PopAsync();
                    }
                };
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // OnAppearing fires again when returning from a pushed page, and this flag stops a
            // second Initialize.
            if (!IsInitialized)
            {
                _vm.Initialize();
                IsInitialized = true;
            }
        }

        private async void OnBackButtonClicked()
        { 
            // Same confirm-then-pop steps as the custom back action.
            var revokeChanges = true;
            if (_vm.HasChanges)
            {
                revokeChanges = await DisplayAlert(null, Constants.CONFIRM_BACK_LOSE_CHANGES_QUESTION, Constants.YES,
                    Constants.NO);
            }

            if (revokeChanges)
            {
                await Navigation.PopAsync();
            }
        }
    }
}
