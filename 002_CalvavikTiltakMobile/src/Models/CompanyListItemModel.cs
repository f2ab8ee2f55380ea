/*
 * Wraps an ActorDto for a company list, deriving display strings for phone, mobile and a from–to
 * range, and optionally an icon, colour and filter category. SetRelevantIcon first checks whether
 * the stored current actor is responsible for the company, and only then checks for active
 * external placements. An owned company therefore shows the heart even when it also has active
 * placements. The current actor id is read from ApplicationStore on each call.
 */
using System.Linq;
using System.Text;
using Calvavik.Tiltak.Entities.Dto;
using Calvavik.Tiltak.Mobile.Helpers;

namespace Calvavik.Tiltak.Mobile.Models
{
    public class CompanyListItemModel
    {
        public ActorDto Actor { get; set; }
        /// <summary>
        /// Safe when Actor is null, unlike ContactDetails, which dereferences Actor directly.
        /// </summary>
        public string Details => string.IsNullOrWhiteSpace(Actor?.Phone) ? null : "Telefon: " + Actor.Phone;
        public string ContactDetails
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                bool phoneExists = !string.IsNullOrEmpty(Actor.Phone);
                bool mobileExists = !string.IsNullOrEmpty(Actor.Mobile);

                if (phoneExists)
                {
                    sb.Append("Telefon: " + Actor.Phone);
                }

                // With phone "1" and mobile "2" this gives "Telefon: 1, Mobil: 2". With neither,
                // it returns an empty string, not null as Details would.
                if (mobileExists)
                {
                    if (phoneExists)
                    {
                        sb.Append(", ");
                    }
                    sb.Append("Mobil: " + Actor.Mobile);
                }

                return sb.ToString();
            }
        }
        public string FromDateString { get; set; }
        public string ToDateString { get; set; }
        /// <summary>
        /// Both dates must be present. If one is missing the range is null rather than half-filled.
        /// </summary>
        public string FromToDateString => !string.IsNullOrEmpty(FromDateString) && !string.IsNullOrEmpty(ToDateString) ? FromDateString + " - " + ToDateString : null;
        public bool HasIcon => !string.IsNullOrEmpty(Icon);
        public string Icon { get; set; }
        public string IconColor { get; set; }
        public CompanyFilterType FilterType { get; set; }
        /// <summary>
        /// Icon setup is opt-in. Without it, HasIcon stays false and FilterType stays Other until
        /// SetRelevantIcon is called.
        /// </summary>
        public CompanyListItemModel(ActorDto actor, bool tryGetRelevantIcon = false)
        {
            Actor = actor;

            if (tryGetRelevantIcon)
            {
                SetRelevantIcon();
            }
        }

        public void SetRelevantIcon()
        {
            // Actors of any other type keep no icon and FilterType Other.
            if (Actor.SystemActorTypeId == Constants.PatEnumsSystemActorType.Company)
            {
                // Check if it's my company:
                int? currentActorId = ApplicationStore.CurrentActorId;
                // A missing current actor id never matches, so the check falls through to the
                // placement test.
                if (currentActorId != null && Actor.ResponsibleActor == currentActorId)
                {
                    FilterType = CompanyFilterType.IsMine;
                    Icon = FontAwesomeIcon.FAHeart;
                    IconColor = "#FD2828";
                    return;
                }
                // Check if has placed actor:
                if (Actor.ProgramExternalPlacingPlacedAtActor != null && Actor.ProgramExternalPlacingPlacedAtActor.Any(e => e.CcActiveNow))
                {
                    FilterType = CompanyFilterType.HasExternallyPlacedActor;
                    Icon = FontAwesomeIcon.FASUsers;
                    IconColor = "#00a1de";
                }
            }
        }

        public static int ICON_TEST = 1;
    }

}
