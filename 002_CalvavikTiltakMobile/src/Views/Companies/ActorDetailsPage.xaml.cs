/*
 * Shows an actor's details through an ActorDetailsViewModel and wraps the given edit command so
 * that running it marks the page dirty. The next time the page appears, the view model reloads its
 * data once. With no edit command, the toolbar items are cleared.
 */
using System.Windows.Input;

using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Companies
{
    /// <summary>
    ///     Actors details content page
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActorDetailsPage : ContentPage
    {
        private readonly ActorDetailsViewModel _vm;
        private bool _isDirty;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ActorDetailsPage" /> class.
        /// </summary>
        public ActorDetailsPage(ActorActor actor, bool extendedDetails, string pageTitlePrefix, bool showPicture, ICommand editCommand)
        {
            InitializeComponent();

            // The wrapper still sets the flag when editCommand is null, but then the toolbar is
            // cleared.
            var cmd = new Command<ActorActor>(act =>
            {
                editCommand?.Execute(act);
                _isDirty = true;
            });
            if(editCommand == null)
                ToolbarItems.Clear();
            BindingContext = _vm = new ActorDetailsViewModel(actor, extendedDetails, pageTitlePrefix, showPicture, cmd, Navigation);
        }

        /// <inheritdoc />
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The flag is reset after reloading, so later appearances without an edit skip
            // LoadData.
            if (_isDirty)
            {
                _vm.LoadData();
                _isDirty = false;
            }
        }
    }
}
