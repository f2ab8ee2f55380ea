/*
 * Binds a participant list view model, built with this page's Navigation, and loads it on first
 * appearance; filter changes reload it, and tapping a row opens a participant portal.
 */
using System;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels;
using Calvavik.Tiltak.Mobile.ViewModels.Participant;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Participant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantListPage : ContentPage
    {
        private readonly ParticipantListViewModel _vm;
    
        public ParticipantListPage()
        {
            InitializeComponent();
     
            BindingContext = _vm = new ParticipantListViewModel(Navigation);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Returning to this page from a pushed page does not reload the list.
            if (!_vm.IsInitialized)
            {
                _vm.Initialize();
            }
        }
        
        protected void OnFilterSelectedIndexChanged(object sender, EventArgs e)
        {
            // Filter changes before the first load are ignored, so the first load comes from
            // OnAppearing.
            if (!_vm.IsInitialized)
                return;
            
            var selectedIndex= (sender as Picker).SelectedIndex;
            // An index of -1 means no filter is selected, so nothing reloads.
            if (selectedIndex != -1)
            {
                _vm.Initialize();
            }
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selectedRow = (ParticipantListViewModel.ActorListRow)e.SelectedItem;
            // Clearing the selection below lets the same row be tapped again. It also raises this
            // handler with a null item, which this check skips.
            if (selectedRow != null)
            {
                Navigation.PushAsync(new ParticipantPortalPage(new ActorActor()
                {
                    ActorId = selectedRow.Actor.ActorId.Value,
                    Name = selectedRow.Actor?.Name ?? ""
                }));
            }

            (sender as ListView).SelectedItem = null;
        }
    }
}
