/*
 * Presents one actor as a menu of pages: details with edit, program order, hours, absence and
 * journal. Each tap command pushes its page through OnTappedNavigate, which uses IsBusy to ignore
 * further taps until the push completes. The constructor starts LoadData without awaiting it, so
 * the actor is refreshed after the view model is already in use.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.Views;
using Calvavik.Tiltak.Mobile.Views.Companies;
using Calvavik.Tiltak.Mobile.Views.Participant;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    public class ParticipantPortalViewModel : BaseViewModel
    {
        private ActorActor _actor;
        public ActorActor Actor
        {
            get => _actor;
            set
            {
                _actor = value;
                // An empty property name signals that every property changed, so all bindings on
                // the actor refresh.
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// A new Command is created each time the property is read.
        /// </summary>
        public ICommand OnPersonaliaTapped => new Command(() =>
        {
            // The edit command passed to the details page opens the edit page for the same actor.
            // That push is not awaited, so IsBusy is set back to false immediately.
            OnTappedNavigate(new ActorDetailsPage(Actor, true, null, true, editCommand: new Command(()=>
            {
                IsBusy = true;
                Navigation.PushAsync(new ActorEditPage(Actor, extendedView: true, showPicture: true));
                IsBusy = false;
            })));
        });

        public ICommand OnProgramOrderTapped => new Command(() =>
        {
            OnTappedNavigate(new ParticipantProgramOrderPage(Actor));
        });

        public ICommand OnHoursTapped => new Command(() =>
        {
            OnTappedNavigate(new ParticipantHoursListPage(Actor));
        });

        public ICommand OnAbsenceTapped => new Command(() =>
        {
            OnTappedNavigate(new ParticipantAbsenceListPage(Actor));
        });

        public ICommand OnJournalTapped => new Command(() =>
        {
            OnTappedNavigate(new ParticipantJournalListPage(Actor));
        });

        private async void OnTappedNavigate(Page p)
        {
            // Drops the tap while a push or LoadData is running. This stops the same page from
            // being pushed twice.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            await Navigation.PushAsync(p);
            IsBusy = false;
        }

        public ParticipantPortalViewModel(ActorActor actor, INavigation nav) : base(nav)
        {
            Actor = actor;
            // Taken from the actor passed in. The refresh in LoadData does not update it.
            PageTitle = Actor.Name;

            LoadData();
        }

        /// <summary>
        /// Replaces Actor with the fetched copy; a failed request keeps the actor passed in.
        /// </summary>
        public async void LoadData()
        {
            IsBusy = true;
            var serv = new ActorService(Navigation);
            var q = new Query().AddInclude("ActorPicture");
            try
            {
                // A null result also keeps the current actor, because of the fallback after "??".
                Actor = await serv.Get(Actor.ActorId, q) ?? Actor;
            }
            catch (Exception)
            {
            }
            IsBusy = false;
        }
    }
}
