/*
 * Lets the user choose which jobs a company offers. LoadData fetches every job and the company's
 * current job offers, keeps the offered job ids as a baseline in _offerState, and builds one
 * WorkOfferRow per job, marked selected when offered. SaveChanges compares the selected rows with
 * that baseline. Only when they differ does it send the company with its job offers replaced by
 * the selected set, so it depends on LoadData having finished.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Helpers;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Services;
using Xamarin.Forms;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class CompanyWorkOffersEditViewModel : BaseViewModel
    {
        private int _companyId;

        private readonly GenericRestService<ActorActor> _actorService;
        private readonly GenericRestService<ActorDto> _actorCrudService;
        private readonly GenericRestService<JobJob> _jobService;

        private ActorActor _company;
        private ObservableCollection<WorkOfferRow> _workOffers;

        public ObservableCollection<WorkOfferRow> WorkOffers
        {
            get => _workOffers;
            set
            {
                _workOffers = value;
                OnPropertyChanged("WorkOffers");
            }
        }

        /// <summary>
        /// Job ids the company offered when loaded. SaveChanges compares against these and never
        /// changes them.
        /// </summary>
        private List<int> _offerState;

        public CompanyWorkOffersEditViewModel(int companyId, INavigation nav) : base(nav)
        {
            _companyId = companyId;

            _actorService = new GenericRestService<ActorActor>(nav);
            _actorCrudService = new GenericRestService<ActorDto>(nav);
            _jobService = new GenericRestService<JobJob>(nav);

            PageTitle = "Endre jobbtilbud";

            LoadData();
        }

        public async Task<bool> LoadData()
        {
            if (IsBusy)
            {
                return false;
            }

            bool success = false;

            IsBusy = true;

            try
            {
                // One page of up to 1000 jobs serves as the full list.
                var allJobs = await _jobService.Get(new ListPaginationMetadata()
                {
                    PageNumber = 1,
                    PageSize = 1000
                });

                _company = await _actorService.Get(_companyId, new Query().AddInclude("JobJobOffer"));

                _offerState = _company.JobJobOffer.Select(e => e.JobId)?.ToList() ?? new List<int>();

                WorkOffers = new ObservableCollection<WorkOfferRow>();

                // Rows are ordered by job name, and IsSelected reflects the loaded offers.
                foreach (var job in allJobs.OrderBy(e => e.Job))
                {
                    WorkOffers.Add(new WorkOfferRow
                    {
                        JobId = job.JobId,
                        JobName = job.Job,
                        IsSelected = _offerState.Contains(job.JobId)
                    });
                }

                success = true;
            }
            catch
                (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }

            return success;
        }

        public async Task<bool> SaveChanges()
        {
            bool success = false;

            // Nothing to save while the jobs are not loaded, as when the load failed or the page is
            // left before it ends.
            if (WorkOffers == null) return success;

            // This block does 2 things: Spot the rows that are currently set to 'isSelected' but aren't in the _offerState meaning we need to add those.
            // It spot jobIds which are in _offerState but not is part of the selectedRows as well, meaning we need to remove those.
            // It both of those criteria are false, there's no change.
            var selectedRows = WorkOffers.Where(e => e.IsSelected == true);

            // Equal counts plus a union no larger than the baseline mean the same set of ids. For
            // example, baseline {1,2} and selection {2,3} give counts of 2 and 2 but a union of 3,
            // so the offers are saved; selection {2,1} gives a union of 2 and sends no request.
            if (!(_offerState.Count == selectedRows.Count() && (_offerState.Count == _offerState.Union(selectedRows.Select(e => e.JobId)).Count())))
            {
                // Builds a DTO from the loaded company with a fresh offer list. The update
                // therefore replaces all offers with the selected ones, and an empty selection
                // removes them all.
                var newCompany = new ActorDto(_company)
                {
                    JobJobOffer = new List<JobJobOffer>()
                };

                foreach (var row in selectedRows)
                {
                    newCompany.JobJobOffer.Add(new JobJobOffer()
                    {
                        ActorId = _company.ActorId,
                        JobId = row.JobId
                    });
                }

                success = await _actorCrudService.Update(_companyId, newCompany);
            }


            // Returns false both when nothing changed and when the update failed.
            return success;
        }


    }

    /// <summary>
    /// One job in the list. SaveChanges reads IsSelected and JobId.
    /// </summary>
    public class WorkOfferRow
    {
        public string JobName { get; set; }

        public bool IsSelected { get; set; }
        public int JobId { get; set; }
    }
}
