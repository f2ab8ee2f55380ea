/*
 * Backs a page that creates or edits one company record. The constructor seeds an empty company
 * model. When given an id, it starts loading that company while the industry, category and
 * deployment-status lists load alongside. The view binds to wrapper properties that read and write
 * the shared Model, and the Selected* properties match the model against the loaded lists. Saving
 * runs HandleChangesAsync, which creates or updates a DTO, then runs the caller's callback and
 * leaves the page. A search looks companies up through BrRegService and copies the chosen one into
 * the same wrappers. IsBusy is set during metadata loading, saving and searching, and it makes
 * save and search return at once.
 */
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Calvavik.Tiltak.Mobile.Models;
using Calvavik.Tiltak.Mobile.Helpers;
using Calvavik.Tiltak.Mobile.Dto;
using Calvavik.Tiltak.Mobile.Views.Companies.Edit;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class CompanyEditViewModel : BaseViewModel
    {
        private readonly GenericRestService<ActorActor> _actorServ;
        private readonly GenericRestService<ActorDto> _actorCrudServ;
        private readonly GenericRestService<ActorIndustry> _industryServ;
        private readonly GenericRestService<ProgramEmployedIn> _catServ;
        private readonly GenericRestService<ActorDeploymentStatus> _deploymentServ;
        private ActorActor _model;
        /// <summary>
        /// Callback supplied by the caller and executed after a successful save; distinct from the
        /// OnSaveCommand property, which the view binds to start the save.
        /// </summary>
        private ICommand _onSaveCommand;
        private bool _searchVisible;

        /// <summary>
        /// These lists start empty and are swapped whole by LoadRequiredMetadata, so the setters
        /// raise the change; while a list is empty the matching Selected* getter falls back to the
        /// model's own navigation object.
        /// </summary>
        private ObservableCollection<ActorIndustry> _industries { get; set; } = new ObservableCollection<ActorIndustry>();
        public ObservableCollection<ActorIndustry> Industries
        {
            get
            {
                return _industries;
            }
            set
            {
                _industries = value;
                OnPropertyChanged(nameof(Industries));
            }
        }

        private ObservableCollection<ProgramEmployedIn> _categories { get; set; } = new ObservableCollection<ProgramEmployedIn>();
        public ObservableCollection<ProgramEmployedIn> Categories
        {
            get
            {
                return _categories;
            }
            set
            {
                _categories = value;
                OnPropertyChanged(nameof(Categories));
            }
        }

        private ObservableCollection<ActorDeploymentStatus> _deploymentStatuses { get; set; } = new ObservableCollection<ActorDeploymentStatus>();
        public ObservableCollection<ActorDeploymentStatus> DeploymentStatuses
        {
            get
            {
                return _deploymentStatuses;
            }
            set
            {
                _deploymentStatuses = value;
                OnPropertyChanged(nameof(DeploymentStatuses));
            }
        }

        public ActorActor Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
                // An empty property name is the INotifyPropertyChanged signal that every property
                // changed, so all wrapper properties reread the new model at once.
                OnPropertyChanged(string.Empty);
            }
        }
        public ICommand OnSaveCommand { get; private set; }

        public string Name
        {
            get
            {
                // A null name is replaced in the model itself by an empty string, so a read
                // through this property leaves no null behind; the other text wrappers below
                // follow the same pattern.
                if(string.IsNullOrEmpty(Model.Name))
                {
                    Model.Name = string.Empty;
                    return Model.Name;
                }
                return Model.Name;
            }
            set
            {
                Model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        private string _searchString = string.Empty;
        public ActorIndustry SelectedIndustry
        {
            // With the list loaded, returns the list item whose id matches the model, so the
            // picker gets an object from its own item source; before that, returns the model's
            // loaded navigation object. An id whose item was filtered out as suspended yields
            // null.
            get { return Industries.Any() ? Industries.FirstOrDefault(e => e.IndustryId == Model.IndustryId) : Model?.Industry; }
            // The setter stores only the chosen object on the model and raises no change
            // notification; the two other Selected* setters do the same.
            set { Model.Industry = value; }
        }               
        public ProgramEmployedIn SelectedCategory
        {
            get { return Categories.Any() ? Categories.FirstOrDefault(e => e.EmployedInId == Model.EmployedIn) : Model?.EmployedInNavigation; }
            set { Model.EmployedInNavigation = value; }
        }
        public ActorDeploymentStatus SelectedDeploymentStatus
        {
            get { return DeploymentStatuses.Any() ? DeploymentStatuses.FirstOrDefault(e => e.DeploymentStatusId == Model.DeploymentStatusId) : Model?.DeploymentStatus; }
            set { Model.DeploymentStatus = value; }
        }
        public bool RivAgreement
        {
            get { return Model.RivAgreement; }
            set { Model.RivAgreement = value; }
        }

        public string Email
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Email))
                {
                    Model.Email = string.Empty;
                    return Model.Email;
                }
                return Model.Email;
            }
            set
            {
                Model.Email = value;
                OnPropertyChanged(nameof(Email));
            }
        }
        public string Phone
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Phone))
                {
                    Model.Phone = string.Empty;
                    return Model.Phone;
                }
                return Model.Phone;
            }
            set
            {
                Model.Phone = value;
                OnPropertyChanged(nameof(Phone));
            }
        }
        public string WebAddress
        {
            get
            {
                if (string.IsNullOrEmpty(Model.WebAddress))
                {
                    Model.WebAddress = string.Empty;
                    return Model.WebAddress;
                }
                return Model.WebAddress;
            }
            set
            {
                Model.WebAddress = value;
                OnPropertyChanged(nameof(WebAddress));
            }
        }
        public string Address1
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Address1))
                {
                    Model.Address1 = string.Empty;
                    return Model.Address1;
                }
                return Model.Address1;
            }
            set
            {
                Model.Address1 = value;
                OnPropertyChanged(nameof(Address1));
            }
        }
        public string Address2
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Address2))
                {
                    Model.Address2 = string.Empty;
                    return Model.Address2;
                }
                return Model.Address2;
            }
            set
            {
                Model.Address2 = value;
                OnPropertyChanged(nameof(Address2));
            }
        }
        public string Address3
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Address3))
                {
                    Model.Address3 = string.Empty;
                    return Model.Address3;
                }
                return Model.Address3;
            }
            set
            {
                Model.Address3 = value;
                OnPropertyChanged(nameof(Address3));
            }
        }
        public string PostalCode
        {
            get
            {
                if (string.IsNullOrEmpty(Model.PostalCode))
                {
                    Model.PostalCode = string.Empty;
                    return Model.PostalCode;
                }
                return Model.PostalCode;
            }
            set
            {
                Model.PostalCode = value;
                OnPropertyChanged(nameof(PostalCode));
            }
        }
        public string PostalPlace
        {
            get
            {
                if (string.IsNullOrEmpty(Model.PostalPlace))
                {
                    Model.PostalPlace = string.Empty;
                    return Model.PostalPlace;
                }
                return Model.PostalPlace;
            }
            set
            {
                Model.PostalPlace = value;
                OnPropertyChanged(nameof(PostalPlace));
            }
        }

        public string SearchString
        {
            get
            {
                return _searchString;
            }
            set
            {
                _searchString = value;
                OnPropertyChanged(nameof(SearchString));
            }
        }

        /// <summary>
        /// A new Command is built on each read; it flips SearchVisible whichever way it stands.
        /// </summary>
        public ICommand ToggleSearch => new Command(() =>
        {
            SearchVisible = !SearchVisible;
        });
        
        public bool SearchVisible
        {
            get
            {
                return _searchVisible;
            }
            set
            {
                _searchVisible = value;
                OnPropertyChanged(nameof(SearchVisible));
            }
        }

        public ICommand OnSearch => new Command(GetCompanyFromBrReg);
                
        /// <summary>
        /// The title and the method OnSaveCommand runs depend on whether an id was given: an id
        /// means edit and update, none means create.
        /// </summary>
        public CompanyEditViewModel(int? companyId, ICommand onSaveCommand, INavigation nav) : base(nav)
        {
            _actorServ = new GenericRestService<ActorActor>(nav);
            _actorCrudServ = new GenericRestService<ActorDto>(nav);
            _industryServ = new GenericRestService<ActorIndustry>(nav);
            _catServ = new GenericRestService<ProgramEmployedIn>(nav);
            _deploymentServ = new GenericRestService<ActorDeploymentStatus>(nav);
            _onSaveCommand = onSaveCommand;
            
            // The empty model must exist before any load starts, because the wrapper properties
            // dereference Model and LoadCompany falls back to it on failure.
            Model = new ActorActor()
            {
                SystemActorTypeId = Constants.PatEnumsSystemActorType.Company
            };

            if (companyId.HasValue)
            {
                PageTitle = "Endre";
                // Not awaited: the company request and the metadata load below run at the same
                // time and may finish in either order.
                LoadCompany(companyId.Value);
                OnSaveCommand = new Command(UpdateCompany);
            }
            else
            {
                PageTitle = "Ny bedrift";
                OnSaveCommand = new Command(CreateCompany);
            }

            LoadRequiredMetadata();
        }

        /// <summary>
        /// Includes the industry, category and deployment-status navigations, which lets the
        /// Selected* getters show values before the lists arrive; a company named Nord gives the
        /// title "Endre - Nord".
        /// </summary>
        public async void LoadCompany(int companyId)
        {
            // A failed request keeps the empty model instead of leaving none.
            Model = await _actorServ.Get(companyId, new Query()
                .AddInclude("Industry")
                .AddInclude("EmployedInNavigation")
                .AddInclude("DeploymentStatus")) ?? Model;
            PageTitle += $" - {Model.Name}";
            // The loaded company is no change of the user's, whichever load ends last.
            HasChanges = false;
        }

        /// <summary>
        /// Fetches the three choice lists, keeps only entries not marked Suspended and publishes
        /// them; any failure leaves the page.
        /// </summary>
        public async void LoadRequiredMetadata()
        {
            IsBusy = true;
            try
            {
                // All three requests are started before any await, so they run concurrently.
                var industry = _industryServ.Get(new Entities.Helpers.ListPaginationMetadata() { PageSize = 1000 });
                var cat = _catServ.Get(new Entities.Helpers.ListPaginationMetadata() { PageSize = 1000 });
                var depl = _deploymentServ.Get(new Entities.Helpers.ListPaginationMetadata() { PageSize = 1000 });
                // Once WhenAll completes, reading Result does not block; if any request fails,
                // WhenAll throws and the catch runs.
                await Task.WhenAll(industry, cat, depl);
                Industries = new ObservableCollection<ActorIndustry>(industry.Result.Where(e => !e.Suspended));
                Categories = new ObservableCollection<ProgramEmployedIn>(cat.Result.Where(e => !e.Suspended));
                DeploymentStatuses = new ObservableCollection<ActorDeploymentStatus>(depl.Result.Where(e => !e.Suspended));
                // A company loaded before the lists gets its selections shown now.
                OnPropertyChanged(nameof(SelectedIndustry), true);
                OnPropertyChanged(nameof(SelectedCategory), true);
                OnPropertyChanged(nameof(SelectedDeploymentStatus), true);

            }
            catch (Exception ex)
            {
                // A failed list load closes the editor instead of showing it with empty pickers.
                await Navigation.PopAsync();
            }
            finally
            {
                IsBusy = false;
            }
            // Runs on both paths, so list loading never leaves the form marked as changed.
            HasChanges = false;
        }

        /// <summary>
        /// Parameterless entry points for the two Commands; each starts HandleChangesAsync without
        /// awaiting it.
        /// </summary>
        public async void CreateCompany()
        {
            HandleChangesAsync(false);
        }

        public async void UpdateCompany()
        {
            HandleChangesAsync(true);
        }

        public async void HandleChangesAsync(bool isEdit)
        {
            // Drops the request while a metadata load, another save or a search is running, which
            // also stops repeated taps from saving twice.
            if (IsBusy) return;
            IsBusy = true;
            // Stays false unless the service reports success, so a thrown exception, swallowed
            // below, keeps the user on the page.
            bool success=false;
            try
            {
                var dto = new ActorDto(Model);
                if (isEdit)
                {
                    success = await _actorCrudServ.Update(Model.ActorId, dto);
                }
                else
                {
                    success = await _actorCrudServ.Create(new ActorDto(Model));
                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                IsBusy = false;
                if (success)
                {
                    // Runs only after a successful save, and the editor is popped afterwards; a
                    // failed save does neither.
                    _onSaveCommand?.Execute(null);
                    await Navigation.PopAsync();
                }
            }
        }

        /// <summary>
        /// Checks only the fields required for one step of the form; on errors it shows them in an
        /// alert and returns false, otherwise true.
        /// </summary>
        public bool ValidatePartial(FormState state)
        {
            var errors = FieldValidator.ValidateInputs(this, GetValidationFields(state));
            var e = errors.Any();
            if (e)
            {
                DisplayErrorAlert(errors);
            }
            return !e;
        }

        private List<ValidationField> GetValidationFields(FormState state)
        {
            switch (state)
            {
                // The first step requires Name to be non-empty; "navn" is the label shown in the
                // error message.
                case FormState.First:
                    {
                        return new List<ValidationField>
                        {
                            new ValidationField(nameof(Name), "navn", ValidationField.ValidationType.NotNullOrEmptyString),
                        };
                    }
                // Every other step has no rules, so ValidatePartial always returns true for it.
                default:
                    {
                        return new List<ValidationField>();
                    }
            }
        }

        private async void DisplayErrorAlert(List<string> errors)
        {
            // Returning early also keeps the trimming below from cutting the colon off an
            // error-free header.
            if (!errors.Any()) return;
            var sb = new StringBuilder("Feil i felter:");
            // Each error gets a leading space and trailing comma: errors navn and epost give "Feil
            // i felter: navn, epost," before the last comma is cut.
            errors.ForEach(e => sb.Append($" {e},"));
            var message = sb.ToString();
            message = message.Substring(0, message.Length - 1); //Remove trailing comma
            await Application.Current.MainPage.DisplayAlert("Feil i utfylling", message, "Ok");
        }

        /// <summary>
        /// Looks a company up through BrRegService and, when one is found or picked, fills the form
        /// from it; a no-hits alert appears only when the lookup itself returned nothing.
        /// </summary>
        private async void GetCompanyFromBrReg()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            BrRegUnit selected = null;
            bool notFound = false;
            try
            {
                var services = new BrRegService();
                // Text that parses as an Int32 is treated as an organization number: "12345" goes
                // to GetByOrgNo, while "Nord AS", "123 456" or a number beyond Int32.MaxValue go
                // to the name search.
                if (Int32.TryParse(SearchString, out int _))
                {
                    var company = await services.GetByOrgNo(SearchString);
                    if (company != null)
                    {
                        selected = company;
                    }
                    else
                    {
                        notFound = true;
                    }
                }
                else
                {
                    var companies = await services.Search(SearchString);
                    var choices = new List<string>();
                    if (companies != null && companies.Any())
                    {
                        foreach (var item in companies)
                        {
                            choices.Add(item.Navn);
                        }
                        // Cancelling returns text that matches no hit, so selected stays null with
                        // notFound false and nothing more is shown.
                        var selectedName = await Application.Current.MainPage.DisplayActionSheet("Velg firma", "Avbryt", null, choices.ToArray());
                        // Hits with identical names resolve to the first of them.
                        selected = companies.FirstOrDefault(e => e.Navn == selectedName);
                    }
                    else
                    {
                        notFound = true;
                    }

                }
            }
            catch (Exception)
            {
              
            }
            finally
            {
                // Results are applied here, so an exception, which leaves selected null and
                // notFound false, ends the search without an alert; IsBusy is cleared only after
                // any alert is dismissed.
                if(selected != null)
                {
                    SetValuesBasedOnBrRegUnit(selected);
                }
                else if (notFound)
                {
                    await Application.Current.MainPage.DisplayAlert("Ingen funn", $"Ingen funn på \"{SearchString}\"", "Ok");
                }
                IsBusy = false;
            }
        }

        /// <summary>
        /// Copies the register data through the wrapper properties so each change is announced to
        /// the view.
        /// </summary>
        private void SetValuesBasedOnBrRegUnit(BrRegUnit company)
        {
            if (company != null)
            {
                Name = company.Navn;
                // Name and web address are overwritten even when the result has none; a null then
                // reads back as an empty string through the wrappers.
                WebAddress = company.Hjemmeside;
                if (company.ForretningsAdresse != null)
                {
                    if (company.ForretningsAdresse.Adresse != null)
                    {
                        var addr = company.ForretningsAdresse.Adresse;
                        // Only the lines present are copied: an address of two lines sets Address1
                        // and Address2 and keeps the current Address3.
                        Address1 = addr.Length >= 1 ? addr[0] : Address1;
                        Address2 = addr.Length >= 2 ? addr[1] : Address2;
                        Address3 = addr.Length >= 3 ? addr[2] : Address3;
                    }
                    // Missing postal data keeps what the form already had.
                    PostalPlace = company.ForretningsAdresse.Poststed ?? PostalPlace;
                    PostalCode = company.ForretningsAdresse.Postnummer ?? PostalCode;
                    // The organization number is set straight on the model, and only when a
                    // business address came back.
                    Model.OrganizationNumber = company.Organisasjonsnummer;
                }
                // Flips SearchVisible through ToggleSearch, which hides the search when it was
                // visible as the search ran.
                DisableSearchAfterCompleted();
            }
        }

        private void DisableSearchAfterCompleted()
        {
            ToggleSearch.Execute(null);
        }
    }
}
