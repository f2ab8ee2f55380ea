/*
 * Shows a list of task rows bound to a TaskListViewModel, reloading it each time the page appears
 * and when the filter picker changes, and opening a details page for a tapped row.
 */
using Calvavik.Tiltak.Entities;
using Calvavik.Tiltak.Mobile.ViewModels.Tasks;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Tasks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaskListPage : ContentPage
    {
        private readonly TaskListViewModel _vm;

        public TaskListPage()
        {
            InitializeComponent();
            BindingContext = _vm = new TaskListViewModel(Navigation);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so returning from a details page reloads the list.
            _vm.Init();
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var localtask = (TaskRow)e.SelectedItem;
            var item = (TaskRow)e.SelectedItem;

            // Clearing SelectedItem below raises this event again with null, which this check
            // ignores.
            if (item != null)
                Navigation.PushAsync(new TaskDetailsPage(localtask.Task));

            // Manually deselect item
            ((ListView)sender).SelectedItem = null;
        }

        protected async void OnFilterSelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is picked, so no reload happens.
            if (((Picker)sender).SelectedIndex != -1)
            {
                _vm.Init();
            }
        }
    }
}
