/*
 * Lists the actors placed externally at one given actor, each with the dates of its current
 * placement there. LoadData fetches them through ActorService, wraps each in a list item and sets
 * HasData and HasNoData for the view.
 */
using System;
using Xamarin.Forms;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Entities.Helpers;
using System.Collections.ObjectModel;
using Calvavik.Tiltak.Mobile.Models;
using System.Linq;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class CompanyExternalActorsViewModel : BaseViewModel
    {
        private readonly ActorService _service;

        public CompanyExternalActorsViewModel(INavigation nav) : base(nav)
        {
            _service = new ActorService(nav);

            Actors = new ObservableCollection<ActorListItemModel>();
            PageTitle = "Utplassert";
        }

        private ObservableCollection<ActorListItemModel> _actors; 
        public ObservableCollection<ActorListItemModel> Actors
        {
            get { return _actors; }
            set { _actors = value; OnPropertyChanged(nameof(Actors)); }
        }

        /// <summary>
        /// Items are appended to the existing collection; an exception is swallowed, and the
        /// finally still sets the data flags from whatever was added.
        /// </summary>
        public async void LoadData(int actorId)
        {
            if (IsBusy)
            {
                return;
            }
            try
            {
                IsBusy = true;
                var actors = await _service.GetExternallyPlacedActorsForActor(actorId);

                if (actors != null && actors.Any())
                {
                    foreach (var actor in actors)
                    {
                        var model = new ActorListItemModel(actor);
                        // Among all placements of the actor's orders, keeps those active now and
                        // placed at this actor, sorted by EndDate, and takes the last, so with two
                        // matches the one with the later EndDate supplies the dates.
                        var extPlacing = actor.ProgramProgramOrderActor.SelectMany(e => e.ProgramExternalPlacing).OrderBy(e => e.EndDate).LastOrDefault(e => e.CcActiveNow && e.PlacedAtActorId == actorId);
                        
                        // Without such a placement the item is still listed, just without dates.
                        if (extPlacing != null)
                        {
                            model.FromDateString = extPlacing.StartDate.ParseDateString();
                            model.ToDateString = extPlacing.EndDate.ParseDateString();
                        }
                        Actors.Add(model);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                HasData = Actors.Any();
                HasNoData = !HasData;
                IsBusy = false;
            }
        }

    }
}
