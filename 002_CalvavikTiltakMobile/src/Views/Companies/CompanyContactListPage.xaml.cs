/*
 * Shows the contacts of one company, identified by the id given to the constructor, and loads them
 * through ActorService with the company's InverseContactForActor relations included. Suspended
 * relations are skipped. Choosing a contact opens a details page, which gets a callback that can
 * open the edit page. The add and edit pages get a command that sets _listIsDirty, so OnAppearing
 * reloads the list when the user comes back. HasContacts and HasNoContacts are kept opposite for
 * the bindings.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Models;
using Calvavik.Tiltak.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calvavik.Tiltak.Mobile.Views.Companies
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyContactListPage : ContentPage, INotifyPropertyChanged
    {
        bool _hasContacts;
        bool _hasNoContacts;

        int _companyId;
        /// <summary>
        /// Set to true by the commands handed to ActorEditPage. OnAppearing reloads only while it
        /// is true.
        /// </summary>
        bool _listIsDirty;

        public bool HasContacts
        {
            get { return _hasContacts; }
            set
            {
                _hasContacts = value;
                OnPropertyChanged(nameof(HasContacts));
            }
        }

        public bool HasNoContacts
        {
            get { return _hasNoContacts; }
            set
            {
                _hasNoContacts = value;
                OnPropertyChanged(nameof(HasNoContacts));
            }
        }

        public ObservableCollection<ActorListItemModel> _contacts = new ObservableCollection<ActorListItemModel>();

        public ObservableCollection<ActorListItemModel> Contacts
        {
            get { return _contacts; }
            set
            {
                _contacts = value;
                OnPropertyChanged(nameof(Contacts));
            }
        }

        public CompanyContactListPage(int companyId)
        {
            InitializeComponent();
            BindingContext = this;
            HasContacts = false;
            // The page starts in the no-contacts state until LoadData fills the list.
            HasNoContacts = !HasContacts;
            _companyId = companyId;

            LoadData();
        }

        private async void CompanyListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Stops a second tap from pushing another page while one push is still running.
            if (IsBusy) return;
            IsBusy = true;

            var selectedContact = (ActorListItemModel)e.SelectedItem;

            await Navigation.PushAsync(new ActorDetailsPage(selectedContact.Actor, false, "Kontakt", false, new Command<ActorActor>(EditButton_Clicked)));
            (sender as ListView).SelectedItem = null;
            IsBusy = false;
        }

        private async void EditButton_Clicked(ActorActor actor)
        {
            IsBusy = true;
            await Navigation.PushAsync(new ActorEditPage(actor, null, null, false,
                true, new Command(() => _listIsDirty = true)));
            IsBusy = false;
        }

        private async void AddButton_Clicked(object sender, EventArgs e)
        {
            IsBusy = true;
            // No actor is passed but the company id is, so the edit page works on a contact linked
            // to this company.
            await Navigation.PushAsync(new ActorEditPage(null, 5, _companyId, false,
                true, new Command(() => _listIsDirty = true)));
            IsBusy = false;
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_listIsDirty)
                LoadData();
        }

        private async void LoadData()
        {
            try
            {
                IsBusy = true;

                var actorService = new ActorService(Navigation);
                var query = new Helpers.Query().AddInclude("InverseContactForActor");
                var actor = await actorService.Get(_companyId, query);

                // If the company is null or has no relations, Contacts keeps its old items and
                // _listIsDirty stays as it was.
                if (actor?.InverseContactForActor?.Count > 0)
                {
                    // The list is swapped for a new instance, and the setter raises Contacts so
                    // the binding picks it up.
                    Contacts = new ObservableCollection<ActorListItemModel>();

                    foreach (var actorRelation in actor.InverseContactForActor.Where(o => !o.Suspended)) //Legg til de som er ikke er deaktiverte
                    {
                        Contacts.Add(new ActorListItemModel(actorRelation));
                    }
                    // The flag is reset only after a successful rebuild.
                    _listIsDirty = false;
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                // This runs in finally, so the flags follow Contacts even when the service call
                // threw.
                HasContacts = Contacts.Count > 0;
                HasNoContacts = !HasContacts;

                IsBusy = false;
            }
        }


        public System.Windows.Input.ICommand GoHome
        {
            get
            {
                // Each read builds a new command that pops the stack back to the root page.
                return new Command(async () => await Navigation.PopToRootAsync());
            }
        }


    }
}
