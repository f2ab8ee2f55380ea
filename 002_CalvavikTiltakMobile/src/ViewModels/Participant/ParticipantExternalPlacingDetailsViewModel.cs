/*
 * Shows the details of one external placing, as text and colour strings for display. The
 * constructor sets the placing it receives and starts Initialize without awaiting it. Initialize
 * fetches the same placing again by ExternalPlacingId, this time with its employees, type, actor
 * and contacts included. Each time Model is set, the page title is rebuilt and a change for all
 * properties is raised, so every display getter is read again. Most getters fall back to
 * Constants.NOT_AVAILABLE when the model or the related entity is missing.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Calvavik.Tiltak.Entities.Entities;
using Calvavik.Tiltak.Mobile.Services;
using Calvavik.Tiltak.Mobile.Helpers;

namespace Calvavik.Tiltak.Mobile.ViewModels.Participant
{
    public class ParticipantExternalPlacingDetailsViewModel : BaseViewModel
    {
        private ProgramExternalPlacing _model;

        /// <summary>
        /// Hides the base Model with this typed one; code that reaches this view model through a
        /// BaseViewModel reference reads the base member instead.
        /// </summary>
        public new ProgramExternalPlacing Model
        {
            get { return _model; }
            set
            {
                _model = value;
                PageTitle = GenerateTitle();
                OnPropertyChanged(string.Empty);
            }
        }
        
        public string StatusText
        {
            get
            {
                // A null Model or a null CcActiveNow counts as not active: the null-conditional
                // gives null, and ?? true sends that case to the inactive branch.
                if (!Model?.CcActiveNow ?? true)
                    return "Ikke aktiv";

                return "Aktiv";
            }
        }

        public string StatusColor
        {
            get
            {
                // Uses the same test as StatusText, so the colour always matches the text.
                if (!Model?.CcActiveNow ?? true)
                    return "Red";

                return "Green";
            }
        }

        public string PlacementTypeString
        {
            get
            {
                if (Model?.PlacingType != null)
                    return Model.PlacingType.Name;

                return Constants.NOT_AVAILABLE;
            }
        }

        public string PlacedAtString
        {
            get
            {
                if (Model?.PlacedAtActor != null)
                    return Model.PlacedAtActor.Name;

                return Constants.NOT_AVAILABLE;
            }
        }

        public string Contact1String
        {
            get
            {
                if (Model?.PlacedAtContact1 != null)
                    return Model.PlacedAtContact1.Name;

                return Constants.NOT_AVAILABLE;
            }
        }

        public string Contact2String
        {
            get
            {
                if (Model?.PlacedAtContact2 != null)
                    return Model.PlacedAtContact2.Name;

                return Constants.NOT_AVAILABLE;
            }
        }

        public string Responsible1String
        {
            get
            {
                if (Model?.InvolvedEmployee1 != null)
                    return Model.InvolvedEmployee1.Name;

                return Constants.NOT_AVAILABLE;
            }
        }

        public string Responsible2String
        {
            get
            {
                if (Model?.InvolvedEmployee2 != null)
                    return Model.InvolvedEmployee2.Name;

                return Constants.NOT_AVAILABLE;
            }
        }

        public string StartDateString
        {
            get
            {
                // The text comes from the ParseDateString extension called with true;
                // EndDateString formats the end date the same way.
                return Model.StartDate.ParseDateString(true);
            }
        }

        public string EndDateString
        {
            get
            {
                return Model.EndDate.ParseDateString(true);
            }
        }

        public string PositionFractionString
        {
            get
            {
                // Adds a percent sign to the stored value, so 50 gives "50%".
                if (Model?.PositionFraction != null)
                    return $"{Model.PositionFraction}%";

                return Constants.NOT_AVAILABLE;
            }
        }

        public string DurationDaysString
        {
            get
            {
                // Only a missing Model gives NOT_AVAILABLE here; otherwise the day count is
                // printed as it is.
                if (Model == null)
                    return Constants.NOT_AVAILABLE;

                return Model.CcDurationDays.ToString();
            }
        }

        public string DurationWeeksString
        {
            get
            {
                if (Model?.CcDurationWeeks == null)
                    return Constants.NOT_AVAILABLE;

                // Prints two decimals in the current culture, so 2.5 gives "2.50" or "2,50"
                // depending on the culture.
                return Model.CcDurationWeeks.Value.ToString("f2");
            }
        }

        /// <summary>
        /// This pair reads the start-to-end counts, while the pair above reads CcDurationDays and
        /// CcDurationWeeks.
        /// </summary>
        public string Duration2DaysString
        {
            get
            {
                if (Model == null)
                    return Constants.NOT_AVAILABLE;

                return Model.CcStartToEndDurationDays.ToString();
            }
        }

        public string Duration2WeeksString
        {
            get
            {
                if (Model?.CcStartToEndDurationWeeks == null)
                    return Constants.NOT_AVAILABLE;

                return Model.CcStartToEndDurationWeeks.Value.ToString("f2");
            }
        }

        public string DaysToPlacingStart
        {
            get
            {
                if (Model?.CcDaysToExternalPlacingStart != null)
                    return Model.CcDaysToExternalPlacingStart.Value.ToString();

                return Constants.NOT_AVAILABLE;
            }
        }

        public string FirstOfPlacingType
        {
            get
            {
                // A missing value shows "Nei", as false does.
                if (Model?.CcFirstOfPlacingType != true)
                    return "Nei";

                return "Ja";
            }
        }
        
        public ParticipantExternalPlacingDetailsViewModel(ProgramExternalPlacing placing, INavigation nav) : base(nav)
        {
            Model = placing;
            PageTitle = GenerateTitle();

            // Not awaited, so the constructor returns at once and the fetched placing replaces
            // Model later, which raises change notifications; any failure is swallowed inside
            // Initialize.
            Initialize();
        }

        private async Task Initialize()
        {
            // The finally block resets IsBusy whether the fetch succeeds or fails.
            IsBusy = true;

            try
            {
                var srv = new GenericRestService<ProgramExternalPlacing>(Navigation);
                // The record is picked by the current Model's ExternalPlacingId, so Model must be
                // set first; the includes load the related entities whose names the getters show.
                var placing = await srv.Get(Model.ExternalPlacingId, new Query()
                    .AddInclude("InvolvedEmployee1")
                    .AddInclude("InvolvedEmployee2")
                    .AddInclude("PlacingType")
                    .AddInclude("PlacedAtActor")
                    .AddInclude("PlacedAtContact1")
                    .AddInclude("PlacedAtContact2"));

                // A null result keeps the placing that was passed in.
                if (placing != null)
                    Model = placing;
            }
            catch (Exception) { }
            finally { IsBusy = false; }
        }

        /// <summary>
        /// Uses the placing type name once the type is loaded, and the generic "Utplassering" until
        /// then.
        /// </summary>
        private string GenerateTitle()
        {
            if (Model?.PlacingType != null)
                return Model.PlacingType.Name;

            return "Utplassering";
        }
    }
}
