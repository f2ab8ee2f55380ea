/*
 * Loads the job offers linked to one company and exposes their jobs as a bindable list. The
 * constructor starts LoadData straight away. LoadData fetches up to 1000 offers in a single page,
 * filtered on the company id and with each offer's job included. It then drops suspended jobs,
 * sorts the rest by their job text, refills Offers and sets HasData and HasNoData from the result.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class CompanyWorkOffersViewModel : BaseViewModel
    {
        private readonly GenericRestService<JobJobOffer> _service;

        private ObservableCollection<JobJob> _offers;
        public ObservableCollection<JobJob> Offers 
        {
            get { return _offers; }
            set 
            { 
                _offers = value;
                OnPropertyChanged(nameof(Offers));
            }
        }

        public CompanyWorkOffersViewModel(int companyId, INavigation nav): base(nav)
        {
            _service = new GenericRestService<JobJobOffer>(nav);
            Offers = new ObservableCollection<JobJob>();
            PageTitle = "Jobbtilbud";
            this.LoadData(companyId);
        }

        /// <summary>
        /// A call made while IsBusy is set returns without doing anything. Any exception is caught
        /// and ignored. The finally block still sets HasData and HasNoData from whatever Offers
        /// then holds, so a failure after Clear shows as no data.
        /// </summary>
        public async void LoadData(int companyId)
        {
            if(IsBusy)
            {
                return;
            }
            IsBusy = true;
            try
            {
                PagedList<JobJobOffer> list = await _service.Get(
                    new ListPaginationMetadata { PageNumber = 1, PageSize = 1000 },
                    GetQuery(companyId)
                );
                Offers.Clear();
                if(list != null && list.Any())
                {
                    // Reads e.Job on every entry; the include added in GetQuery is what asks the
                    // server to fill it.
                    foreach(JobJobOffer entry in list.Where(e => !e.Job.Suspended).OrderBy(e => e.Job.Job))
                    {
                        Offers.Add(entry.Job);
                    }
                }
            }
            catch(Exception)
            {
            }
            finally
            {
                HasData = Offers.Any();
                HasNoData = !HasData;
                IsBusy = false;
            }
        }

        /// <summary>
        /// The server filter matches offers whose ActorId equals the company id and loads the
        /// related Job with each one.
        /// </summary>
        private Query GetQuery(int companyId)
        {
            Query query = new Query();
            query.AddWhere("ActorId", companyId);
            query.AddInclude(nameof(JobJobOffer.Job));
            return query;
        }
    }
}
