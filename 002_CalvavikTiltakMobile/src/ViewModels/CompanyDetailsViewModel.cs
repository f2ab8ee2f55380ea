/*
 * Loads one company actor by id, together with its related records, and turns chosen fields into
 * two lists of display rows. Each row carries an icon, text and a label style. The constructor
 * reads two label styles from the application resources. LoadDataAsync fetches the company with
 * the query built by CreateQuery, sets the title, the status text and the agreement text, and then
 * rebuilds both row lists from Company. The row builders read the related records that CreateQuery
 * includes, so they must run after Company has been loaded.
 */
using System.Threading.Tasks;
using System.Linq;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.Helpers;

namespace Calvavik.Tiltak.Mobile.ViewModels
{
    public class CompanyDetailsViewModel: BaseViewModel
    {
        #region properties

        private readonly Style _fasLabel;

        private readonly Style _farLabel;

        private ObservableCollection<GridRow> _infoGridRows;

        public ObservableCollection<GridRow> InfoGridRows
        {
            get
            {
                // Returns an empty collection until data is loaded, so bindings never receive
                // null.
                if (_infoGridRows == null)
                    _infoGridRows = new ObservableCollection<GridRow>();

                return _infoGridRows;
            }
            set
            {
                // CreateInfoGridRows replaces the whole collection through this setter, so the
                // view rebinds once and then sees each added row through collection notifications.
                _infoGridRows = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<GridRow> _addressGridRows;

        public ObservableCollection<GridRow> AddressGridRows
        {
            get
            {
                if (_addressGridRows == null)
                    _addressGridRows = new ObservableCollection<GridRow>();

                return _addressGridRows;
            }
            set
            {
                _addressGridRows = value;
                OnPropertyChanged();
            }
        }

        private string _deploymentStatus;

        public string DeploymentStatus
        {
            get => _deploymentStatus;
            set
            {
                _deploymentStatus = value;
                OnPropertyChanged();
            }
        }

        private string _rivAgreement;

        public string RIVAgreement
        {
            get => _rivAgreement;
            set
            {
                _rivAgreement = value;
                OnPropertyChanged();
            }
        }

        ActorActor _company;

        public ActorActor Company
        {
            get => _company;
            set
            {
                _company = value;
                OnPropertyChanged();
            }
        }

        #endregion


        public CompanyDetailsViewModel(INavigation nav) : base(nav)
        {
            PageTitle = "";

            // Both style keys are looked up once here, so they must exist in the application
            // resources before the view model is constructed.
            _fasLabel = (Style)Application.Current.Resources["FASLabel"];
            _farLabel = (Style)Application.Current.Resources["FARLabel"];
        }

        /// <summary>
        /// load company data
        /// </summary>
        /// <param name="id">company id</param>
        public async Task LoadDataAsync(int id)
        {
            // The IsBusy guard ignores a second load started while one is still running.
            if (IsBusy)
                return;

            IsBusy = true;

            var service = new ActorService(Navigation);
            // The query includes the related records that the row builders read below.
            Company = await service.Get(id, CreateQuery());

            PageTitle = Company.Name;
            // Falls back to "-" when no deployment status is loaded; RivAgreement is shown as "Ja"
            // or "Nei".
            DeploymentStatus = Company.DeploymentStatus?.DeploymentStatus ?? "-";
            RIVAgreement = Company.RivAgreement ? "Ja" : "Nei";

            // Rows are rebuilt only after Company has been replaced, since both builders read it.
            CreateInfoGridRows();
            CreateAddressGridRows();

            IsBusy = false;
        }

        /// <summary>
        /// create query for include and filtering 
        /// </summary>
        public Query CreateQuery()
        {
            // Each include names a navigation property that a row builder or LoadDataAsync reads,
            // and the where clause asks only for records whose Suspended is false.
            var query = new Query()
                .AddInclude(nameof(Company.Industry))
                .AddInclude(nameof(Company.CompanyType))
                .AddInclude(nameof(Company.InverseContactForActor))
                .AddInclude(nameof(Company.ResponsibleActorNavigation))
                .AddInclude(nameof(Company.Country))
                .AddInclude(nameof(Company.DeploymentStatus))
                .AddInclude(nameof(Company.JobJobOffer))
                .AddWhere(nameof(Company.Suspended), false);
            return query;
        }

        /// <summary>
        /// merge additional info together and populates company info grid rows
        /// </summary>
        public void CreateInfoGridRows()
        {
            // Rows are added in a fixed order: phone, email, web address, industry, company type,
            // main contact, then responsible staff member; any missing value is skipped.
            var rows = InfoGridRows = new ObservableCollection<GridRow>();
            if (!string.IsNullOrEmpty(Company.Phone))
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FASPhone, Text = Company.Phone, Style = _fasLabel
                });

            if (!string.IsNullOrEmpty(Company.Email))
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FAEnvelope, Text = Company.Email, Style = _farLabel
                });

            if (!string.IsNullOrEmpty(Company.WebAddress))
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FASGlobe, Text = Company.WebAddress, Style = _fasLabel
                });

            if (Company.Industry != null)
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FABuilding, Text = Company.Industry.IndustryName, Style = _fasLabel
                });

            if (Company.CompanyType != null)
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FABuilding, Text = Company.CompanyType.Name, Style = _farLabel
                });

            // Requires InverseContactForActor to be loaded; when several contacts are flagged as
            // main contact, only the first one is shown.
            if (Company.InverseContactForActor.Any(e => e.MainContact == true))
            {
                var mainContact = Company.InverseContactForActor.FirstOrDefault(e => e.MainContact == true);
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FAUser, Text = $"{mainContact.FirstName} {mainContact.LastName} (hovedkontakt)", Style = _fasLabel
                });
            }

            if (Company.ResponsibleActorNavigation != null)
            {
                // Shows the responsible staff member's name with a suffix that marks the role.
                var staff = Company.ResponsibleActorNavigation;
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FAUser, Text = $"{staff.FirstName} {staff.LastName} (ansvarlig medarb.)", Style = _farLabel
                });
            }
        }

        /// <summary>
        /// populate address grid
        /// </summary>
        public void CreateAddressGridRows()
        {
            // Address lines come first, then the combined postal line, then the country.
            var rows = AddressGridRows = new ObservableCollection<GridRow>();

            if (!string.IsNullOrEmpty(Company.Address1))
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FASHome, Text = Company.Address1, Style = _fasLabel
                });

            if (!string.IsNullOrEmpty(Company.Address2))
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FASHome, Text = Company.Address2, Style = _fasLabel
                });

            if (!string.IsNullOrEmpty(Company.Address3))
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FASHome, Text = Company.Address3, Style = _fasLabel
                });

            if (!string.IsNullOrEmpty(Company.Address4))
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FASHome, Text = Company.Address4, Style = _fasLabel
                });

            // The postal row appears when either part has text.
            if (!string.IsNullOrEmpty(Company.PostalCode) || !string.IsNullOrEmpty(Company.PostalPlace))
            {
                // "0150" and "Oslo" give "0150 Oslo"; when only one part is present, that part is
                // shown alone.
                var text = !string.IsNullOrEmpty(Company.PostalCode) && !string.IsNullOrEmpty(Company.PostalPlace) 
                    ? $"{Company.PostalCode} {Company.PostalPlace}" 
                    : !string.IsNullOrEmpty(Company.PostalCode) ? Company.PostalCode : Company.PostalPlace;
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FASMapMarkerAlt, Text = text , Style = _fasLabel
                });
            }

            // The null-conditional covers a company with no country loaded.
            if (!string.IsNullOrEmpty(Company.Country?.Name))
                rows.Add(new GridRow
                {
                    Icon = FontAwesomeIcon.FASGlobe, Text = Company.Country.Name, Style = _fasLabel
                });
        }
    }

    /// <summary>
    /// holds the rows populated to grid with formatting and info
    /// </summary>
    public class GridRow
    {
        /// <summary>
        /// Icon holds a glyph value from FontAwesomeIcon, and Style is one of the two label styles
        /// read in the constructor.
        /// </summary>
        public string Icon { get; set; }

        public string Text { get; set; }

        public Style Style { get; set; }
    }
}
