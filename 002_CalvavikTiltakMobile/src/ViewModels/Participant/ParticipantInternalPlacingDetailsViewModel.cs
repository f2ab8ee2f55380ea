/*
 * Shows the details of one internal placing, first from the object passed in and then from a
 * fuller copy fetched with its department, field of work and both involved employees. Every
 * assignment to Model recomputes the page title and raises a change notification for all
 * properties, so bindings re-read each derived display string from the new model. Missing related
 * data falls back to the not-available or unknown constants.
 */
using Xamarin.Forms;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.Helpers;
using System.Threading.Tasks;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    public class ParticipantInternalPlacingDetailsViewModel : BaseViewModel
    {
        private ProgramInternalPlacing _model;
        public ProgramInternalPlacing Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
                PageTitle = GenerateTitle();
                // An empty property name tells bindings that every property may have changed. This
                // covers all the computed strings, which have no setters of their own.
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Comparing to true treats both a null model and a null flag as inactive.
        /// </summary>
        public string StatusText => Model?.CcActiveNow == true ? "Aktiv" : "Ikke aktiv";
        public string StatusColor => Model?.CcActiveNow == true ? "Green" : "Red";
        public string DepartmentString => Model?.Department != null ? Model.Department.DepartmentCode : Constants.NOT_AVAILABLE;
        public string Responsible1String => Model?.InvolvedEmployee1 != null ? Model.InvolvedEmployee1.Name : Constants.NOT_AVAILABLE;
        public string Responsible2String => Model?.InvolvedEmployee2 != null ? Model.InvolvedEmployee2.Name : Constants.NOT_AVAILABLE;
        public string FieldOfWorkString => Model?.FieldOfWork != null ? Model.FieldOfWork.FieldOfWork : Constants.UNKNOWN;
        public string StartDateString => Model.StartDate.ParseDateString(true);
        public string EndDateString => Model.EndDate.ParseDateString(true);
        public string PositionFractionString => Model?.PositionFraction != null ? $"{Model.PositionFraction}%" : Constants.NOT_AVAILABLE;
        public string DurationDaysString => Model == null ? Constants.NOT_AVAILABLE : Model.CcDurationDays.ToString();
        /// <summary>
        /// Formatted with two decimal places in the current culture, so 3.5 weeks shows as 3.50 or
        /// 3,50.
        /// </summary>
        public string DurationWeeksString => Model?.CcDurationWeeks == null ? Constants.NOT_AVAILABLE : Model.CcDurationWeeks.Value.ToString("f2");
        public string Duration2DaysString => Model == null ? Constants.NOT_AVAILABLE : Model.CcStartToEndDurationDays.ToString();
        public string Duration2WeeksString => Model?.CcStartToEndDurationWeeks == null ? Constants.NOT_AVAILABLE : Model.CcStartToEndDurationWeeks.Value.ToString("f2");

        public ParticipantInternalPlacingDetailsViewModel(ProgramInternalPlacing placing, INavigation nav)
            : base(nav)
        {
            Model = placing;
            PageTitle = GenerateTitle();
            // Query the resource for more data.
            Initialize();
        }

        public async Task Initialize()
        {
            IsBusy = true;

            try
            {
                // Only InternalPlacingId is taken from the current model. The includes load the
                // related entities that the display strings read.
                var res = await new GenericRestService<ProgramInternalPlacing>(Navigation).Get(Model.InternalPlacingId,
                    new Query()
                        .AddInclude(nameof(ProgramInternalPlacing.Department))
                        .AddInclude(nameof(ProgramInternalPlacing.FieldOfWork))
                        .AddInclude(nameof(ProgramInternalPlacing.InvolvedEmployee1))
                        .AddInclude(nameof(ProgramInternalPlacing.InvolvedEmployee2)));

                // A null result keeps the placing that is already shown.
                if (res != null)
                {
                    Model = res;
                }
            }
            catch
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        private string GenerateTitle()
        {
            // Uses the department code once the department is loaded, and a generic
            // internal-placing label otherwise.
            return Model?.Department != null ? Model.Department.DepartmentCode : "Intern plassering";
        }
    }
}
